using UnityEngine;

public class TournamentFinalResultsController : MonoBehaviour
{
	public GameObject textPlayers;
	public GameObject textMedalsGold;
	public GameObject textMedalsSilver;
	public GameObject textMedalsBronze;

	/** Number of gold medals needed for the master achievement */
	private const int collectGoldMedalForMaster = 5;

	/** True if a human player is in the first three places of the final standings */
	private bool isHumanPlayerInWinners;

	public class MedalData
	{
		public string playerName;
		public int goldMedals;
		public int silverMedals;
		public int bronzeMedals;

		public MedalData(string playerName)
		{
			this.playerName = playerName;
			this.goldMedals = 0;
			this.silverMedals = 0;
			this.bronzeMedals = 0;
		}
		
		public bool IsHumanPlayer()
		{
			// Any name containing " AI" counts as computer, including a human who typed it.
			return playerName.IndexOf(" AI") < 0;
		}
		
		public int GetMedalPoints()
		{
			int points = 0;
			// Gold 5, silver 3, bronze 1: one gold and two bronze give 7 points.
			points += this.goldMedals * 5;
			points += this.silverMedals * 3;
			points += this.bronzeMedals;
			return points;
		}
	}
	
	/**
	 * Set current standings for final results scene.
	 */
	public void InitializeFinalStandings(TournamentData tournamentData)
	{
		MedalData[] medalData = new MedalData[TournamentHelper.COUNT_OF_PLAYERS];
		string[] playersNames = TournamentHelper.GetAllPlayersNames(tournamentData);
		
		for (int i = 0; i < TournamentHelper.COUNT_OF_PLAYERS; i++)
		{
			medalData[i] = new MedalData(playersNames[i]);
		}

		// Archery results order is descending, so more points is better result and better place
		float[] sportResults = TournamentHelper.GetSportArcheryResults(tournamentData);
		int[] resultsOrder = TournamentHelper.GetResultsOrder(sportResults, true);
		AddMedalsToPlayers(sportResults, resultsOrder, medalData);
		
		sportResults = TournamentHelper.GetSportCyclingResults(tournamentData);
		// Cycling, swimming and sprint rank ascending, lower is better; club throw ranks
		// descending like archery.
		resultsOrder = TournamentHelper.GetResultsOrder(sportResults, false);
		AddMedalsToPlayers(sportResults, resultsOrder, medalData);

		sportResults = TournamentHelper.GetSportSwimmingResults(tournamentData);
		resultsOrder = TournamentHelper.GetResultsOrder(sportResults, false);
		AddMedalsToPlayers(sportResults, resultsOrder, medalData);

		sportResults = TournamentHelper.GetSportClubThrowResults(tournamentData);
		resultsOrder = TournamentHelper.GetResultsOrder(sportResults, true);
		AddMedalsToPlayers(sportResults, resultsOrder, medalData);

		sportResults = TournamentHelper.GetSportSprintResults(tournamentData);
		resultsOrder = TournamentHelper.GetResultsOrder(sportResults, false);
		AddMedalsToPlayers(sportResults, resultsOrder, medalData);
		
		// Calculate medals points
		MedalData[] playerFinalResults = new MedalData[TournamentHelper.COUNT_OF_PLAYERS];
		
		// Row = players with more points plus equal-point players at a higher index, so each row
		// is filled once; points [7, 10, 7] give player order 1, 2, 0.
		for (int i = 0; i < TournamentHelper.COUNT_OF_PLAYERS; i++)
		{
			int points = medalData[i].GetMedalPoints();
			int betterPoints = 0;
			int samePoints = 0;
			
			for (int j = 0; j < TournamentHelper.COUNT_OF_PLAYERS; j++)
			{
				if (i == j)
				{	// Do not compare place with itself
					continue;
				}
				
				int jPoints = medalData[j].GetMedalPoints();
				
				if (jPoints > points)
				{
					betterPoints += 1;
				}
				
				if (i < j && jPoints == points)
				{
					samePoints += 1;
				}
			}
			
			playerFinalResults[betterPoints + samePoints] = medalData[i];
		}
		
		// Create texts for setting final results
		string players = "\n";
		// Each column starts with a header line; players starts blank so the rows align.
		string gold = "G\n";
		string silver = "S\n";
		string bronze = "B\n";
		
		int lastMedalPoints = -1;
		MedalData playerData;
		
		for (int place = 0; place < playerFinalResults.Length; place++)
		{
			if (place > 0)
			{
				players += "\n";
				gold += "\n";
				silver += "\n";
				bronze += "\n";
			}
			
			playerData = playerFinalResults[place];
			string name = playerData.playerName;
			int points = playerData.GetMedalPoints();
			
			// A tie with the row above shows no number; only the name is indented.
			if (points == lastMedalPoints)
			{
				players += "     " + name;
			}
			else
			{
				players += (place + 1) + ". " + name;
			}
			
			gold += playerData.goldMedals;
			silver += playerData.silverMedals;
			bronze += playerData.bronzeMedals;

			lastMedalPoints = points;

			// Counts only rows 0 to 2, whatever rank numbers are shown.
			if (place < 3 && playerData.IsHumanPlayer())
			{
				isHumanPlayerInWinners = true;
			}

			// Master needs the top row, a single human, all five golds and hard level; it
			// replaces, not adds to, the win achievement.
			if (place == 0 && TournamentHelper.IsPlayerHuman(tournamentData, name) && tournamentData.GetConfigNumberOfPlayers() == 1 && playerData.goldMedals == collectGoldMedalForMaster && tournamentData.GetConfigOpponentsLevel() == TournamentHelper.HARD_LEVEL)
            {
                GooglePlayTools.SaveAchievementMasterOfParalympicGames();
            }
			else if (place == 0 && TournamentHelper.IsPlayerHuman(tournamentData, name) && tournamentData.GetConfigNumberOfPlayers() == 1)
			{
				GooglePlayTools.SaveAchievementWinTournament();
			}

		}
		
		// Set new final results
		textPlayers.GetComponent<TextMesh>().text = players;
		textMedalsGold.GetComponent<TextMesh>().text = gold;
		textMedalsSilver.GetComponent<TextMesh>().text = silver;
		textMedalsBronze.GetComponent<TextMesh>().text = bronze;
	}
	
	/**
	 * Get information about top three human players.
	 */
	public bool IsHumanPlayerInWinners()
	{
		return isHumanPlayerInWinners;
	}

	/**
	 * Add medals to the players of the first three places.
	 */
	private void AddMedalsToPlayers(float[] results, int[] resultsOrder, MedalData[] playersMedalData)
	{	// Order of players and their numbers can change in each sport, so each result needs players data
		// -1 starts lastResult so the first played result opens place 1.
		float lastResult = -1;
		int place = 0;
		
		for (int i = 0; i < TournamentHelper.COUNT_OF_PLAYERS; i++)
		{	// Represents numbers from 0 to COUNT_OF_PLAYERS-1
			int order = resultsOrder[i];
			float result = results[order];
			
			MedalData data = playersMedalData[order];
			
			if (result != lastResult)
			{
				// Ties share a place and the next result skips: 10, 10, 8 give places 1, 1, 3, so
				// two golds and a bronze.
				place = i+1;
			}
			
			lastResult = result;
			
			// Results arrive sorted, so once past third nothing later can medal.
			if (place > 3)
			{	// Collected only first three places medals
				break;
			}
			
			if (place == 1)
			{
				data.goldMedals += 1;
			}
			else if (place == 2)
			{
				data.silverMedals += 1;
			}
			else if (place == 3)
			{
				data.bronzeMedals += 1;
			}
		}
	}
}
