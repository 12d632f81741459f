/*
 * Runs a name-entry screen that collects one name per tournament player through an on-screen
 * keyboard. Update turns each left click into a raycast and sends keyboard hits to the input
 * handler and the next button to the step handler. InitializeScreen has to run first, because it
 * supplies the TournamentData and starts at player 0. Each accepted name is written into that data
 * and also saved as a default, and after the last player the data goes back to MenuController.
 */
using UnityEngine;

public class PlayerNameInputController : MonoBehaviour 
{
    public GameObject menuController;

    public GameObject textTextPlayerName;
    public GameObject textValuePlayerName;

    private TournamentData tournamentData;
    private int currentPlayer;
    private string currentInput = string.Empty;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject.tag.Equals("OtherButton"))
            {
                // The key is the object name without its prefix, so "Button_A" yields "A" and
                // "Button_DEL" yields "DEL".
                string key = hit.collider.gameObject.name.Replace("Button_", string.Empty);

                ProceedKayboardButtonPressed(key);

            } else if (Physics.Raycast(ray, out hit) && hit.collider.gameObject.tag.Equals("Button"))
            {
                if (hit.collider.gameObject.name == "ButtonNext")
                {
                    ProceedNextButtonPressed();
                }
            }
        }
    }

    public void InitializeScreen(TournamentData tournamentData)
    {
        this.tournamentData = tournamentData;

        currentInput = string.Empty;
        currentPlayer = 0;

        PreparePlayerNameInput();
    }

    void ProceedKayboardButtonPressed(string key)
    {
        if (key == "DEL")
        {
            if (currentInput.Length > 0)
            {
                currentInput = currentInput.Substring(0, currentInput.Length - 1);
            }

        } else 
        {
            // A key is added only while the input is under 10 characters, so single-character keys
            // cap a name at 10.
            if (currentInput.Length < 10)
            {
                currentInput = currentInput + key;
            }
        }

        // Click effects and the redraw run even when nothing changed, for example DEL on empty
        // input or a key refused by the length cap.
        menuController.GetComponent<MenuController>().OnButtonClickEffects();

        UpdateCurrentInputGraphics();
    }

    void ProceedNextButtonPressed()
    {
        if (currentInput.Length == 0)
        {
            return;
        }

        // Saving must come before the increment, because currentPlayer is the index being written.
        // With 2 players, saving index 1 makes currentPlayer 2, which meets the count and finishes
        // configuration.
        SaveCurrentPlayerName();

        currentPlayer++;

        if (currentPlayer >= tournamentData.GetConfigNumberOfPlayers())
        {
            menuController.GetComponent<MenuController>().OnTournamentConfigurationFinished(tournamentData);

        } else 
        {
            PreparePlayerNameInput();
        }
    }

    void SaveCurrentPlayerName()
    {
        tournamentData.GetConfigPlayersNames() [currentPlayer] = currentInput;
        PlayerPrefsManager.SetPlayerDefaultName(currentPlayer, currentInput);
    }

    void PreparePlayerNameInput()
    {
        // The field starts from the last name stored for this player number, or empty if none is
        // stored.
        currentInput = PlayerPrefsManager.GetPlayerDefaultName(currentPlayer);
        UpdateCurrentPlayerGraphics();
    }

    void UpdateCurrentInputGraphics()
    {
        string display = currentInput;

        // Pads to 10 characters with underscores, so "BOB" shows as "BOB_______"; longer text is
        // shown unchanged.
        while (display.Length < 10)
        {
            display = display + "_";
        }

        textValuePlayerName.GetComponent<TextMesh>().text = display;
    }

    void UpdateCurrentPlayerGraphics()
    {
        // The label uses the 1-based number, so index 0 reads "PLAYER  1  NAME:".
        textTextPlayerName.GetComponent<TextMesh>().text = "PLAYER  " + (currentPlayer + 1) + "  NAME:";
        UpdateCurrentInputGraphics();
    }
}
