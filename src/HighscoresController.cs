/*
 * Shows a five-sport highscore table on two TextMesh columns, one for names and one for results.
 * InitializeHighscoreScreen starts on sport 0, and ChangeSport switches sport. Both lead into
 * UpdateHighscoresGraphics, which highlights the chosen sport's button material, dims the other
 * four, loads that sport's ScoreData from PlayerPrefsManager and rebuilds both columns line by
 * line. sportNumber is the only state kept between calls and decides which sport each redraw uses.
 */
using UnityEngine;

public class HighscoresController : MonoBehaviour
{
    public GameObject buttonHighscoresArchery, buttonHighscoresCycling, buttonHighscoresSprint, buttonHighscoresSwimming, buttonHighscoresClubThrow;
    public GameObject textNamesList, textResultsList;
    public Material materialIconArchery, materialIconSprint, materialIconSwimming, materialIconClubThrow, materialIconCycling;
    public Material materialIconArcheryDisabled, materialIconSprintDisabled, materialIconSwimmingDisabled, materialIconClubThrowDisabled, materialIconCyclingDisabled;

    /// <summary>
    /// Selected sport: 0 archery, 1 sprint, 2 swimming, 3 club throw; any other value falls through
    /// to cycling.
    /// </summary>
    private int sportNumber;
    /// <summary>
    /// Score table of the current sport, replaced on every redraw.
    /// </summary>
    private ScoreData highscoresData;

    public void InitializeHighscoreScreen()
    {
        sportNumber = 0;
        UpdateHighscoresGraphics();
    }

    /// <summary>
    /// Redraws only when the sport actually changes and reports whether it did, so selecting the
    /// current sport again returns false and leaves the screen untouched.
    /// </summary>
    public bool ChangeSport(int newSportNumber)
    {
        if (newSportNumber != sportNumber)
        {
            sportNumber = newSportNumber;
            UpdateHighscoresGraphics();
            return true;
        }
        return false;
    }
   
    private void UpdateHighscoresGraphics()
    {
        // Results print with two decimals except archery, which uses none; for example 12.5 shows
        // as "12.50" in sprint and 87 shows as "87" in archery.
        int decimals = 2;

        if (sportNumber == 0)
        {
            buttonHighscoresArchery.GetComponent<MeshRenderer>().material = materialIconArchery;
            buttonHighscoresSprint.GetComponent<MeshRenderer>().material = materialIconSprintDisabled;
            buttonHighscoresSwimming.GetComponent<MeshRenderer>().material = materialIconSwimmingDisabled;
            buttonHighscoresClubThrow.GetComponent<MeshRenderer>().material = materialIconClubThrowDisabled;
            buttonHighscoresCycling.GetComponent<MeshRenderer>().material = materialIconCyclingDisabled;
            highscoresData = PlayerPrefsManager.GetScoreDataArchery();
            decimals = 0;
        }
        else if (sportNumber == 1)
        {
            buttonHighscoresArchery.GetComponent<MeshRenderer>().material = materialIconArcheryDisabled;
            buttonHighscoresSprint.GetComponent<MeshRenderer>().material = materialIconSprint;
            buttonHighscoresSwimming.GetComponent<MeshRenderer>().material = materialIconSwimmingDisabled;
            buttonHighscoresClubThrow.GetComponent<MeshRenderer>().material = materialIconClubThrowDisabled;
            buttonHighscoresCycling.GetComponent<MeshRenderer>().material = materialIconCyclingDisabled;
            highscoresData = PlayerPrefsManager.GetScoreDataSprint();
        }
        else if (sportNumber == 2)
        {
            buttonHighscoresArchery.GetComponent<MeshRenderer>().material = materialIconArcheryDisabled;
            buttonHighscoresSprint.GetComponent<MeshRenderer>().material = materialIconSprintDisabled;
            buttonHighscoresSwimming.GetComponent<MeshRenderer>().material = materialIconSwimming;
            buttonHighscoresClubThrow.GetComponent<MeshRenderer>().material = materialIconClubThrowDisabled;
            buttonHighscoresCycling.GetComponent<MeshRenderer>().material = materialIconCyclingDisabled;
            highscoresData = PlayerPrefsManager.GetScoreDataSwimming();
        }
        else if (sportNumber == 3)
        {
            buttonHighscoresArchery.GetComponent<MeshRenderer>().material = materialIconArcheryDisabled;
            buttonHighscoresSprint.GetComponent<MeshRenderer>().material = materialIconSprintDisabled;
            buttonHighscoresSwimming.GetComponent<MeshRenderer>().material = materialIconSwimmingDisabled;
            buttonHighscoresClubThrow.GetComponent<MeshRenderer>().material = materialIconClubThrow;
            buttonHighscoresCycling.GetComponent<MeshRenderer>().material = materialIconCyclingDisabled;
            highscoresData = PlayerPrefsManager.GetScoreDataClubThrow();
        }
        else
        {
            buttonHighscoresArchery.GetComponent<MeshRenderer>().material = materialIconArcheryDisabled;
            buttonHighscoresSprint.GetComponent<MeshRenderer>().material = materialIconSprintDisabled;
            buttonHighscoresSwimming.GetComponent<MeshRenderer>().material = materialIconSwimmingDisabled;
            buttonHighscoresClubThrow.GetComponent<MeshRenderer>().material = materialIconClubThrowDisabled;
            buttonHighscoresCycling.GetComponent<MeshRenderer>().material = materialIconCycling;
            highscoresData = PlayerPrefsManager.GetScoreDataCycling();
        }

        string namesList = string.Empty;
        string resultsList = string.Empty;
        // Names are read at the same index as results, so this array must be at least as long as
        // the results array.
        string[] names = highscoresData.GetPlayerNames();
        float[] results = highscoresData.GetPlayerResults();

        // Starts below any shown result, since negative results are skipped as empty, so the first
        // real result is never treated as a tie.
        float previousResult = -1;
        bool recordFound = false;	
        // Fill highscores lists
        for (int i = 0; i < results.Length; i++)
        {
            string name =  names[i];		
            float result = results[i];

            // A negative result marks an empty slot: it still adds a line break so later rows keep
            // their line, but shows no name or value.
            if (result < 0f)
            {
                namesList += "\n";
                resultsList += "\n";
            }
            else
            {
                recordFound = true;
                // Each row except the first is preceded by a break, so row i sits on line i + 1 in
                // both columns and the two stay aligned.
                if (i > 0)
                {
                    namesList += "\n";
                    resultsList += "\n";
                }

                // Check if player sharing place with previous
                if (result == previousResult)
                {
                    namesList += "   " + name;
                }
                else
                {
                    namesList += (i + 1) + ". " + name;
                }
                resultsList += result.ToString("F" + decimals);
                previousResult = result;
            }
        }

        // When every slot is negative or there are no results, the names column shows a notice
        // instead, and the results column gets only its blank line breaks.
        if (recordFound)
        {
            textNamesList.GetComponent<TextMesh>().text = namesList;
            textResultsList.GetComponent<TextMesh>().text = resultsList;
        }
        else
        {
            textNamesList.GetComponent<TextMesh>().text = "No records found.\n\nOnly tournament\nresults are taken\ninto account.";
            textResultsList.GetComponent<TextMesh>().text = resultsList;
        }
    }
}
