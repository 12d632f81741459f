using System;
using UnityEngine;

/// <summary>
/// Player slots: computer opponents occupy the low indices, configured humans the last ones.
/// </summary>
public class TournamentHelper
{
	/// <summary>
	/// Nine slots; defaultNames has eight names, so at least one configured player is required.
	/// </summary>
	public const int COUNT_OF_PLAYERS = 9;
	/// <summary>
	/// Any level other than 2 or 3 is treated as easy.
	/// </summary>
	public const int MEDIUM_LEVEL = 2;
	public const int HARD_LEVEL = 3;

	/// <summary>
	/// Every name ends in " AI", which MedalData.IsHumanPlayer relies on.
	/// </summary>
	private static string[] defaultNames = new string[] {"JOHN AI", "EMMA AI", "PAUL AI", "JANE AI", "BILL AI", "SARA AI", "MIKE AI", "ZOEY AI"};
	
	public static TournamentData CreateNewTournamentData(int numberOfPlayers, int opponentsLevel)
	{
		TournamentData tournamentData = new TournamentData();
		
		tournamentData.SetConfigNumberOfPlayers(numberOfPlayers);
		tournamentData.SetConfigOpponentsLevel(opponentsLevel);
		
		return tournamentData;
	}
	
	public static TournamentData ParseTournamentData(String data)
	{
		// JsonUtility maps public fields by name, so renaming a field breaks stored data.
		return JsonUtility.FromJson<TournamentData>(data);
	}
	
	/**
	 * Converts tournament data to json string, so it can be displayed or saved to the file.
	 */
	public static String StringifyTournamentData(TournamentData data)
	{
		return JsonUtility.ToJson(data);
	}

	/**
	 * Converts high score data string.
	 */
	public static ScoreData ParseScoreData(String data)
	{
		return JsonUtility.FromJson<ScoreData>(data);
	}
	
	/**
	 * Converts high score data to json string, so it can be displayed or saved to the high scores in PlayerPrefs.
	 */
	public static String StringifyScoreData(ScoreData data)
	{
		return JsonUtility.ToJson(data);
	}
	
	/**
	 * Returns array of all ordered names of players in the tournament.
	 * First places represent names of computer opponents, last places names of configured players.
	 */
	public static string[] GetAllPlayersNames(TournamentData tournamentData)
	{
		String[] allNames = new String[COUNT_OF_PLAYERS];
		
		String[] configPlayers = tournamentData.GetConfigPlayersNames();
		// configPlayers must be set via SetConfigNumberOfPlayers first; with 2 players, slots 0-6
		// are JOHN AI to MIKE AI and 7-8 the humans.
		int numberOfConfigPlayers = configPlayers.Length;
		int numberOfComputerPlayers = allNames.Length - numberOfConfigPlayers;
		
		for (int i = 0; i < allNames.Length; i++)
		{
			if (i >= numberOfComputerPlayers)
			{
				allNames[i] = configPlayers[i - numberOfComputerPlayers];
			}
			else
			{
				allNames[i] = defaultNames[i];
			}
		}
		
		return allNames;
	}

	/** Archery sport is always first in the tournament*/
	public static bool IsSportArcheryEnabled(TournamentData tournamentData)
	{
		return true;
	}

	/** Cycling sport is always last in the tournament */
	public static bool IsSportCyclingEnabled(TournamentData tournamentData)
	{
		// Order is archery, sprint, swimming, club throw, cycling; each opens once the previous is
		// finished.
		return IsSportClubThrowFinished(tournamentData);
	}
	/** Sprint sport is always second in the tournament */
	public static bool IsSportSprintEnabled(TournamentData tournamentData)
	{
		return IsSportArcheryFinished(tournamentData);
	}
	
	/** Swimming sport is always third in the tournament */
	public static bool IsSportSwimmingEnabled(TournamentData tournamentData)
	{
		return IsSportSprintFinished(tournamentData);
	}
	
	/** Club throw sport is always fourth in the tournament */
	public static bool IsSportClubThrowEnabled(TournamentData tournamentData)
	{
		return IsSportSwimmingFinished(tournamentData);
	}

	/** Have all players played archary sport? */
	public static bool IsSportArcheryFinished(TournamentData tournamentData)
	{
		// Slots fill in order, so a non-negative last slot means every player has a result.
		return tournamentData.sportResultsArchery[tournamentData.sportResultsArchery.Length-1] >= 0;
	}
	
	/** Have all players played cycling sport? */
	public static bool IsSportCyclingFinished(TournamentData tournamentData)
	{
		return tournamentData.sportResultsCycling[tournamentData.sportResultsCycling.Length-1] >= 0;
	}
	
	/** Have all players played sprint sport? */
	public static bool IsSportSprintFinished(TournamentData tournamentData)
	{
		return tournamentData.sportResultsSprint[tournamentData.sportResultsSprint.Length-1] >= 0;
	}
	
	/** Have all players played swimming sport? */
	public static bool IsSportSwimmingFinished(TournamentData tournamentData)
	{
		return tournamentData.sportResultsSwimming[tournamentData.sportResultsSwimming.Length-1] >= 0;
	}
	
	/** Have all players played club throw sport? */
	public static bool IsSportClubThrowFinished(TournamentData tournamentData)
	{
		return tournamentData.sportResultsClubThrow[tournamentData.sportResultsClubThrow.Length-1] >= 0;
	}
	
	/** Ends only when players do sports, until last one is cycling */
	public static bool IsTournamentFinished(TournamentData tournamentData)
	{
		return IsSportCyclingFinished(tournamentData);
	}
	
	/**
	 * Return array of archery results.
	 */
	public static float[] GetSportArcheryResults(TournamentData tournamentData)
	{
		// Returns the stored array itself; SaveSportResult writes through this reference.
		return tournamentData.sportResultsArchery;
	}
	
	/**
	 * Return array of cycling results.
	 */
	public static float[] GetSportCyclingResults(TournamentData tournamentData)
	{
		return tournamentData.sportResultsCycling;
	}
	
	/**
	 * Return array of sprint results.
	 */
	public static float[] GetSportSprintResults(TournamentData tournamentData)
	{
		return tournamentData.sportResultsSprint;
	}
	
	/**
	 * Return array of swimming results.
	 */
	public static float[] GetSportSwimmingResults(TournamentData tournamentData)
	{
		return tournamentData.sportResultsSwimming;
	}
	
	/**
	 * Return array of club throw results.
	 */
	public static float[] GetSportClubThrowResults(TournamentData tournamentData)
	{
		return tournamentData.sportResultsClubThrow;
	}
	
	/// <summary>
	/// Returns player indices best first; ascending puts the lowest result first. Negative entries
	/// keep their own index and are skipped in comparisons.
	/// </summary>
	public static int[] GetResultsOrder(float[] results, bool orderDescending)
	{
		int[] newOrder = new int[results.Length];
		
		for (int i = 0; i < results.Length; i++)
		{
			if (results[i] < 0)
			{	// Player with index "i" did not play this sport
				newOrder[i] = i;
			}
			else
			{
				int order = 0;
				int additionalOrder = 0;
				
				for (int j = 0; j < results.Length; j++)
				{	// Count how many results are better than result "i" and put index "i" to order in new array according in the new order
					if (i == j || results[j] < 0)
					{
						continue;
					}
					
					if (orderDescending)
					{
						if (results[i] < results[j])
						{
							order += 1;
						}
					}
					else
					{
						if (results[i] > results[j])
						{
							order += 1;
						}
					}
					
					if (i > j && results[i] == results[j])
					{	// Condition for equal place for two or more players
						additionalOrder += 1;
					}
				}
				
				// Ties go in index order: descending [5, 8, 5] gives [1, 0, 2].
				newOrder[order + additionalOrder] = i;
			}
		}
		
		return newOrder;
	}
	
	/**
	  * Save sport result from current player.
	  */
	public static void SaveSportResult(TournamentData tournamentData, Sport sport, float sportResult)
	{
		float[] sportResults;
		
		if (sport == Sport.ARCHERY)
		{
			sportResults = TournamentHelper.GetSportArcheryResults(tournamentData);
		}
		else if (sport == Sport.CYCLING)
		{
			sportResults = TournamentHelper.GetSportCyclingResults(tournamentData);
		}
		else if (sport == Sport.SPRINT)
		{
			sportResults = TournamentHelper.GetSportSprintResults(tournamentData);
		}
		else if (sport == Sport.SWIMMING)
		{
			sportResults = TournamentHelper.GetSportSwimmingResults(tournamentData);
		}
		else
		{	// CLUBTHROW
			sportResults = TournamentHelper.GetSportClubThrowResults(tournamentData);
		}
		
		// Appends to the first empty slot; if every slot is filled, the result is dropped.
		for (int i = 0; i < sportResults.Length; i++)
		{	// Add result to the first empty field in the array of sport results
			if (sportResults[i] < 0)
			{
				sportResults[i] = sportResult;
				break;
			}
		}
	}

	/**
	  * Save sport result and player name to highscores.
	  */
	public static void SaveSportResultToHighscores(TournamentData tournamentData, Sport sport, float sportResult)
	{
		// Must run before SaveSportResult for the same result, since the first empty slot
		// identifies the player; with no empty slot the name lookup throws.
		ScoreData highscore;
		float[] sportResults;
		bool orderDescending = false;
		
		if (sport == Sport.ARCHERY)
		{
			highscore = PlayerPrefsManager.GetScoreDataArchery();
			sportResults = TournamentHelper.GetSportArcheryResults(tournamentData);
			orderDescending = true;
			
			// Google Play receives every score here, whether or not the local table changes.
			GooglePlayTools.SaveScoreArchery(sportResult);
		}
		else if (sport == Sport.CYCLING)
		{
			highscore = PlayerPrefsManager.GetScoreDataCycling();
			sportResults = TournamentHelper.GetSportCyclingResults(tournamentData);

			GooglePlayTools.SaveScoreCycling(sportResult);
		}
		else if (sport == Sport.SPRINT)
		{
			highscore = PlayerPrefsManager.GetScoreDataSprint();
			sportResults = TournamentHelper.GetSportSprintResults(tournamentData);

			GooglePlayTools.SaveScoreSprint(sportResult);
		}
		else if (sport == Sport.SWIMMING)
		{
			highscore = PlayerPrefsManager.GetScoreDataSwimming();
			sportResults = TournamentHelper.GetSportSwimmingResults(tournamentData);

			GooglePlayTools.SaveScoreSwimming(sportResult);
		}
		else
		{	// CLUBTHROW
			highscore = PlayerPrefsManager.GetScoreDataClubThrow();
			sportResults = TournamentHelper.GetSportClubThrowResults(tournamentData);
			orderDescending = true;

			GooglePlayTools.SaveScoreClubThrow(sportResult);
		}

		// Find the index of the actual result
		int playerIndex = -1;

		for (int i = 0; i < sportResults.Length; i++)
		{	// The first empty field in the array of sport results belongs to the current player
			if (sportResults[i] < 0)
			{
				playerIndex = i;
				break;
			}
		}

		// Get the name for the index
		string[] playerNames = TournamentHelper.GetAllPlayersNames(tournamentData);
		string playerName = playerNames[playerIndex];

		// Save to highscores
		bool changed = highscore.SaveResult(playerName, sportResult, orderDescending);
		
		// PlayerPrefs are rewritten only when SaveResult reports a change.
		if (changed)
		{
			if (sport == Sport.ARCHERY)
			{
				PlayerPrefsManager.SetScoreDataArchery(highscore);
			}
			else if (sport == Sport.CYCLING)
			{
				PlayerPrefsManager.SetScoreDataCycling(highscore);
			}
			else if (sport == Sport.SPRINT)
			{
				PlayerPrefsManager.SetScoreDataSprint(highscore);
			}
			else if (sport == Sport.SWIMMING)
			{
				PlayerPrefsManager.SetScoreDataSwimming(highscore);
			}
			else
			{	// CLUBTHROW
				PlayerPrefsManager.SetScoreDataClubThrow(highscore);
			}
		}
	}

	/**
	  * Calculate computer sport result from current player using buffered configuration data.
	  */
	public static float CalculateComputerSportResult(TournamentData tournamentData, Sport sport, DefaultsData defaultsData)
	{
		// sportDefaults order is 0 archery, 1 sprint, 2 swimming, 3 club throw, 4 cycling; it
		// needs five entries.
		int levelOfDifficulty = tournamentData.GetConfigOpponentsLevel();
		float minimumResult;
		float maximumResult;
		
		bool roundToFullNumber = false;
		bool orderDescending = false;

		if (sport == Sport.ARCHERY)
		{
			orderDescending = true;
			roundToFullNumber = true;
			
			if (levelOfDifficulty == HARD_LEVEL)
			{
				minimumResult = defaultsData.sportDefaults[0].hardMinimum;
				maximumResult = defaultsData.sportDefaults[0].hardMaximum;
			}
			else if (levelOfDifficulty == MEDIUM_LEVEL)
			{
				minimumResult = defaultsData.sportDefaults[0].mediumMinimum;
				maximumResult = defaultsData.sportDefaults[0].mediumMaximum;
			}
			else
			{	// EASY_LEVEL
				minimumResult = defaultsData.sportDefaults[0].easyMinimum;
				maximumResult = defaultsData.sportDefaults[0].easyMaximum;
			}
		}
		else if (sport == Sport.CYCLING)
		{
			if (levelOfDifficulty == HARD_LEVEL)
			{
				minimumResult = defaultsData.sportDefaults[4].hardMinimum;
				maximumResult = defaultsData.sportDefaults[4].hardMaximum;
			}
			else if (levelOfDifficulty == MEDIUM_LEVEL)
			{
				minimumResult = defaultsData.sportDefaults[4].mediumMinimum;
				maximumResult = defaultsData.sportDefaults[4].mediumMaximum;
			}
			else
			{	// EASY_LEVEL
				minimumResult = defaultsData.sportDefaults[4].easyMinimum;
				maximumResult = defaultsData.sportDefaults[4].easyMaximum;
			}
		}
		else if (sport == Sport.SPRINT)
		{
			if (levelOfDifficulty == HARD_LEVEL)
			{
				minimumResult = defaultsData.sportDefaults[1].hardMinimum;
				maximumResult = defaultsData.sportDefaults[1].hardMaximum;
			}
			else if (levelOfDifficulty == MEDIUM_LEVEL)
			{
				minimumResult = defaultsData.sportDefaults[1].mediumMinimum;
				maximumResult = defaultsData.sportDefaults[1].mediumMaximum;
			}
			else
			{	// EASY_LEVEL
				minimumResult = defaultsData.sportDefaults[1].easyMinimum;
				maximumResult = defaultsData.sportDefaults[1].easyMaximum;
			}
		}
		else if (sport == Sport.SWIMMING)
		{
			if (levelOfDifficulty == HARD_LEVEL)
			{
				minimumResult = defaultsData.sportDefaults[2].hardMinimum;
				maximumResult = defaultsData.sportDefaults[2].hardMaximum;
			}
			else if (levelOfDifficulty == MEDIUM_LEVEL)
			{
				minimumResult = defaultsData.sportDefaults[2].mediumMinimum;
				maximumResult = defaultsData.sportDefaults[2].mediumMaximum;
			}
			else
			{	// EASY_LEVEL
				minimumResult = defaultsData.sportDefaults[2].easyMinimum;
				maximumResult = defaultsData.sportDefaults[2].easyMaximum;
			}
		}
		else
		{	// CLUBTHROW
			orderDescending = true;
			roundToFullNumber = true;
			
			if (levelOfDifficulty == HARD_LEVEL)
			{
				minimumResult = defaultsData.sportDefaults[3].hardMinimum;
				maximumResult = defaultsData.sportDefaults[3].hardMaximum;
			}
			else if (levelOfDifficulty == MEDIUM_LEVEL)
			{
				minimumResult = defaultsData.sportDefaults[3].mediumMinimum;
				maximumResult = defaultsData.sportDefaults[3].mediumMaximum;
			}
			else
			{	// EASY_LEVEL
				minimumResult = defaultsData.sportDefaults[3].easyMinimum;
				maximumResult = defaultsData.sportDefaults[3].easyMaximum;
			}
		}
		
		// Get the position of the player in the tournament
		int currentPlayerId = GetCurrentPlayerNumber(tournamentData, sport);
		
		// Random result in the lower half of the range between minimum and maximum
		float center = (maximumResult - minimumResult)/2;
		// Random.value includes both 0 and 1, so the upper bound of the half can be hit.
		float result = UnityEngine.Random.value * center + minimumResult;
		
		// && binds before ||. Slots 0-3 get the upper half in descending sports and the lower half
		// in ascending ones, so they are always the stronger opponents.
		if (currentPlayerId <= 3 && orderDescending || currentPlayerId > 3 && !orderDescending)
		{	// Move result to the upper half of the range
			result += center;
		}
		
		if (roundToFullNumber)
		{	// Round numbers for archery and club throw
			// Floors rather than rounds: 27.9 becomes 27.
			result = Mathf.Floor(result);
		}
		
		return result;
	}
	
	/**
	  * Get player index in current tournament, which is the index of the first empty result of the sport.
	  */
	public static int GetCurrentPlayerNumber(TournamentData tournamentData, Sport sport)
	{
		float[] sportResults;
		
		if (sport == Sport.ARCHERY)
		{
			sportResults = GetSportArcheryResults(tournamentData);
		}
		else if (sport == Sport.CYCLING)
		{
			sportResults = GetSportCyclingResults(tournamentData);
		}
		else if (sport == Sport.SPRINT)
		{
			sportResults = GetSportSprintResults(tournamentData);
		}
		else if (sport == Sport.SWIMMING)
		{
			sportResults = GetSportSwimmingResults(tournamentData);
		}
		else
		{	// CLUBTHROW
			sportResults = GetSportClubThrowResults(tournamentData);
		}
		
		// Stays -1 when every slot is filled.
		int playerId = -1;

		for (int i = 0; i < sportResults.Length; i++)
		{
			if (sportResults[i] < 0)
			{	// Search for first negative value
				playerId = i;
				break;
			}
		}
		
		return playerId;
	}
	
	public static bool IsNextPlayerComputer(TournamentData tournamentData, Sport sport)
	{
		float[] sportResults;
		
		if (sport == Sport.ARCHERY)
		{
			sportResults = GetSportArcheryResults(tournamentData);
		}
		else if (sport == Sport.CYCLING)
		{
			sportResults = GetSportCyclingResults(tournamentData);
		}
		else if (sport == Sport.SPRINT)
		{
			sportResults = GetSportSprintResults(tournamentData);
		}
		else if (sport == Sport.SWIMMING)
		{
			sportResults = GetSportSwimmingResults(tournamentData);
		}
		else
		{	// CLUBTHROW
			sportResults = GetSportClubThrowResults(tournamentData);
		}
		
		int playerId = -1;
		
		for (int i = 0; i < sportResults.Length; i++)
		{
			if (sportResults[i] < 0)
			{	// Search for first negative value
				playerId = i;
				break;
			}
		}
		
		int numberOfHumanPlayers = tournamentData.configNumberOfPlayers;
		int indexOfFirstHumanPlayer = sportResults.Length - numberOfHumanPlayers;
		
		// With two humans the first human slot is 7; when every slot is filled playerId stays -1
		// and the result is true.
		if (playerId >= indexOfFirstHumanPlayer)
		{	// If the player index is greater than the last computer opponent index
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Exact match against configured names, unlike MedalData.IsHumanPlayer, which tests for " AI".
	/// </summary>
	public static bool IsPlayerHuman(TournamentData tournamentData, string playerName)
	{
		bool contains = false;
		string[] players = tournamentData.GetConfigPlayersNames();

		for (int i = 0; i < players.Length; i++)
		{
			if (playerName == players[i])
			{
				contains = true;
				break;
			}
		}
		
		return contains;
	}
}
