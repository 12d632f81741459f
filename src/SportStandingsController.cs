/*
 * Fills the standings board for one sport. It fetches player names and that sport's results from
 * TournamentHelper, shows or hides the next-player prompt, and writes a ranked name column beside
 * a matching result column. A negative result marks a player who has not competed yet; such
 * players are listed with ??? and the first of them is named as next. While building the list it
 * also records the sport's win achievement when the row listed first is a human player in a
 * single-player tournament.
 */
using UnityEngine;

/**
 * script for prefab
 */
public class SportStandingsController : MonoBehaviour {

    public GameObject buttonNextPlayer;

    public GameObject textNamesList;
    public GameObject textResultsList;
    public GameObject textNextPlayer;

    /**
     * setup labels with current results
     */
    public void UpdateSportStandingsGraphics(TournamentData tournamentData, Sport sport)
    {
        /*
         * collect graphics informations
         */
        string[] playersNames = TournamentHelper.GetAllPlayersNames(tournamentData);
        bool haveNextPlayers;
        float[] playersResults;
        // sortUp and decimal places depend on the sport: archery and club throw pass sortUp true,
        // archery prints whole numbers, and the others print two decimals.
        bool sortUp = false;
        int numberBehindComma = 2;
        if (sport == Sport.ARCHERY)
        {
            haveNextPlayers = !TournamentHelper.IsSportArcheryFinished(tournamentData);
            playersResults = TournamentHelper.GetSportArcheryResults(tournamentData);
            sortUp = true;
            numberBehindComma = 0;
        }
        else if (sport == Sport.CYCLING)
        {
            haveNextPlayers = !TournamentHelper.IsSportCyclingFinished(tournamentData);
            playersResults = TournamentHelper.GetSportCyclingResults(tournamentData);
        }
        else if (sport == Sport.SPRINT)
        {
            haveNextPlayers = !TournamentHelper.IsSportSprintFinished(tournamentData);
            playersResults = TournamentHelper.GetSportSprintResults(tournamentData);
        }
        else if (sport == Sport.SWIMMING)
        {
            haveNextPlayers = !TournamentHelper.IsSportSwimmingFinished(tournamentData);
            playersResults = TournamentHelper.GetSportSwimmingResults(tournamentData);
        }
        else // Sport.CLUBTHROW
        {
            // Any sport value not matched above is handled as club throw.
            haveNextPlayers = !TournamentHelper.IsSportClubThrowFinished(tournamentData);
            playersResults = TournamentHelper.GetSportClubThrowResults(tournamentData);
            sortUp = true;
        }
        /*
         * update graphics - next player
         */
        if (!haveNextPlayers)
        {
            buttonNextPlayer.SetActive(false);
            textNextPlayer.SetActive(false);
        }
        else
        {
            buttonNextPlayer.SetActive(true);
            textNextPlayer.SetActive(true);
            // print next player name
            int nextPlayerResultIndex = 0;
            // The first negative result marks the player still to compete; if none is negative,
            // the first player's name is used.
            for (int i = 0; i < playersResults.Length; i++)
            {
                if (playersResults[i] < 0)
                {
                    nextPlayerResultIndex = i;
                    break;
                }
            }
            textNextPlayer.GetComponent<TextMesh>().text = "NEXT PLAYER:  " + playersNames[nextPlayerResultIndex];
        }
        /*
         * update graphics - standings
         */
        int[] resultsOrder = TournamentHelper.GetResultsOrder(playersResults, sortUp);
        // Example with ordered results 12.50, 12.50, 13.00: the rows read 1. A, then an indented B
        // sharing the place, then 3. C, because the number shown is always the row position.
        string strNames = string.Empty;
        string strResults = string.Empty;
        float previousResult = -1f;
        for (int i = 0; i < resultsOrder.Length; i++)
        {
            if (i > 0)
            {
                strNames += "\n";
                strResults += "\n";
            }
            string playerName = playersNames[resultsOrder[i]];
            float playerResult = playersResults[resultsOrder[i]];
            // Players without a result always get their own number and ??? in place of a value.
            if (playerResult < 0)
            {
                strNames += (i + 1) + ". " + playerName;
                strResults += "???";
            }
            else
            {
                // Exact float equality with the row above counts as a tie, so the name is indented
                // with no place number.
                if (playerResult == previousResult)
                {
                    strNames += "     " + playerName;
                }
                else
                {
                    strNames += (i + 1) + ". " + playerName;
                }
                strResults += playerResult.ToString("F" + numberBehindComma);
            }
            // Also stored for rows without a result; their negative value never equals a real
            // result in the tie check.
            previousResult = playerResult;
            /*
             * if zero place is human player and game mode is single player, count achievement - win the local tournament
             */
            if ((i == 0) && TournamentHelper.IsPlayerHuman(tournamentData, playerName) && 
                (tournamentData.GetConfigNumberOfPlayers() == 1))
            {
                // Uses the same sport mapping as above, with club throw as the fallback.
                if (sport == Sport.ARCHERY)
                {
                    GooglePlayTools.SaveAchievementWinArchery();
                }
                else if (sport == Sport.CYCLING)
                {
                    GooglePlayTools.SaveAchievementWinCycling();
                }
                else if (sport == Sport.SPRINT)
                {
                    GooglePlayTools.SaveAchievementWinSprint();
                }
                else if (sport == Sport.SWIMMING)
                {
                    GooglePlayTools.SaveAchievementWinSwimming();
                }
                else
                {
                    GooglePlayTools.SaveAchievementWinClubThrow();
                }
            }
        }
        // Both columns are joined with newlines row by row, so names and results line up.
        textNamesList.GetComponent<TextMesh>().text = strNames;
        textResultsList.GetComponent<TextMesh>().text = strResults;
    }

}
