/*
 * Sets up the exit menu: once the game is rated on Google Play it shows only the exit text;
 * otherwise it shows the escape button and the rate prompt.
 */
using UnityEngine;

public class ExitController : MonoBehaviour
{
	public GameObject buttonEscape;
	public GameObject textRate;
	public GameObject textExit;

	public ExitController ()
	{				
	}
	
	public void InitializeExitMenu ()
	{
		if (PlayerPrefsManager.IsGooglePlayRated())
		{
			buttonEscape.SetActive(false);
			textRate.SetActive(false);
			textExit.SetActive(true);
		}
		else
		{
			buttonEscape.SetActive(true);
			textRate.SetActive(true);
			textExit.SetActive(false);
		}		
	}	
}
