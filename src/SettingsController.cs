/*
 * Shows and toggles the vibration, sound and Google Play Games settings on a menu screen. A left
 * click is raycast from the main camera. Hitting a setting's label or its value text flips that
 * setting in PlayerPrefsManager, plays click effects through MenuController and redraws the
 * screen. The stored preferences are the source of truth: each toggle reads, inverts and writes
 * the stored value, and then InitializeSettings reloads all three into the fields and the text.
 */
using UnityEngine;

public class SettingsController : MonoBehaviour
{
    public GameObject menuContainer;

    public GameObject textValueVibrations;
    public GameObject textValueSounds;
    public GameObject textValueGpg;

    private bool settingsVibrations;
    private bool settingsSounds;
    private bool settingsGpg;

    private string textTrue = "ON";
    private string textFalse = "OFF";

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            RaycastHit hit;
            
            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject.tag.Equals("OtherButton"))
            {
                // The label and its value text toggle the same setting, so both objects need the
                // "OtherButton" tag and exactly these names.
                if (hit.collider.gameObject.name == "TextVibrations" || hit.collider.gameObject.name == "ValueVibrations")
                {
                    ProceedSwitchVibrations();

                } else if (hit.collider.gameObject.name == "TextSounds" || hit.collider.gameObject.name == "ValueSounds")
                {
                    ProceedSwitchSounds();

                } else if (hit.collider.gameObject.name == "TextGpg" || hit.collider.gameObject.name == "ValueGpg")
                {
                    ProceedSwitchGPG();
                }
            }
        }
    }

    /// <summary>
    /// Also serves as the redraw after each toggle, writing "ON" or "OFF" for each setting from the
    /// stored values.
    /// </summary>
    public void InitializeSettings()
    {
        settingsVibrations = PlayerPrefsManager.GetSettingsVibrations();
        settingsSounds = PlayerPrefsManager.GetSettingsSounds();
        settingsGpg = PlayerPrefsManager.GetSettingsGooglePlayGames();

        if (settingsVibrations)
        {
            textValueVibrations.GetComponent<TextMesh>().text = textTrue;
        } else 
        {
            textValueVibrations.GetComponent<TextMesh>().text = textFalse;
        }

        if (settingsSounds)
        {
            textValueSounds.GetComponent<TextMesh>().text = textTrue;
        } else 
        {
            textValueSounds.GetComponent<TextMesh>().text = textFalse;
        }

        if (settingsGpg)
        {
            textValueGpg.GetComponent<TextMesh>().text = textTrue;
        } else 
        {
            textValueGpg.GetComponent<TextMesh>().text = textFalse;
        }
    }

    void ProceedSwitchVibrations()
    {
        // Inverting the stored value rather than the field keeps the toggle correct even if the
        // field is out of date.
        PlayerPrefsManager.SetSettingsVibrations(!PlayerPrefsManager.GetSettingsVibrations());

        menuContainer.GetComponent<MenuController>().OnButtonClickEffects();

        InitializeSettings();
    }

    void ProceedSwitchSounds()
    {
        PlayerPrefsManager.SetSettingsSounds(!PlayerPrefsManager.GetSettingsSounds());

        menuContainer.GetComponent<MenuController>().OnButtonClickEffects();

        // StartMusic is called only after the new sound setting is stored, so the updated
        // preference is already in place.
        menuContainer.GetComponent<MenuController>().StartMusic();

        InitializeSettings();
    }

    void ProceedSwitchGPG()
    {
        PlayerPrefsManager.SetSettingsGooglePlayGames(!PlayerPrefsManager.GetSettingsGooglePlayGames());

        menuContainer.GetComponent<MenuController>().OnButtonClickEffects();

        // Google Play Games is initialised again after the new flag is written.
        GooglePlayTools.InitializeGooglePlayGames();

        InitializeSettings();
    }
}
