/*
 * Serializable tournament state holding the configured player count, opponent level and human
 * player names, plus one result array per sport sized to TournamentHelper.COUNT_OF_PLAYERS (9).
 */
using System;

/**
 * Saves whole current state of the tournament including tournament configuration like number of players, level of opponents, names of players.
 */
[Serializable]
public class TournamentData
{
	public int configNumberOfPlayers;
	public int configOpponentsLevel;
	/// <summary>
	/// Holds the human player names, which TournamentHelper places after the computer opponents.
	/// </summary>
	public string[] configPlayerNames;
	
	public float[] sportResultsArchery;
	public float[] sportResultsCycling;
	public float[] sportResultsSprint;
	public float[] sportResultsSwimming;
	public float[] sportResultsClubThrow;
	
	public TournamentData()
	{
		sportResultsArchery = new float[TournamentHelper.COUNT_OF_PLAYERS];
		sportResultsCycling = new float[TournamentHelper.COUNT_OF_PLAYERS];
		sportResultsSprint = new float[TournamentHelper.COUNT_OF_PLAYERS];
		sportResultsSwimming = new float[TournamentHelper.COUNT_OF_PLAYERS];
		sportResultsClubThrow = new float[TournamentHelper.COUNT_OF_PLAYERS];
		
		// Every slot starts at -1 because TournamentHelper treats any negative result as not yet
		// played.
		for (int i = 0; i < TournamentHelper.COUNT_OF_PLAYERS; i++)
		{
			sportResultsArchery[i] = -1;
			sportResultsCycling[i] = -1;
			sportResultsSprint[i] = -1;
			sportResultsSwimming[i] = -1;
			sportResultsClubThrow[i] = -1;
		}
	}
	
	public int GetConfigNumberOfPlayers()
	{
		return configNumberOfPlayers;
	}
	
	public int GetConfigOpponentsLevel()
	{
		return configOpponentsLevel;
	}
	
	public string[] GetConfigPlayersNames()
	{
		return configPlayerNames;
	}
	
	public void SetConfigNumberOfPlayers(int value)
	{
		configNumberOfPlayers = value;
		// Replaces the names array with a new one of that length, so any earlier names are lost;
		// set the count before filling in names.
		configPlayerNames = new string[value];
	}
	
	public void SetConfigOpponentsLevel(int value)
	{
		configOpponentsLevel = value;
	}
}
