/*
 * Links the game to Google Play: it opens the store page for rating and, when the Play Games
 * setting is on, activates Play Games and signs the user in. Achievement and score reports go
 * through two private helpers that ignore the result. These helpers send nothing unless the
 * setting is on and sign-in has succeeded.
 */
using GooglePlayGames;
using UnityEngine;

public class GooglePlayTools
{
	private static string googlePlayUrl = "market://details?id=";
	private static string packageId = "com.example.paralympicGames";
	private static bool isGooglePlayActive = false;

	public GooglePlayTools()
	{		
	}
	
	public static void RateOnGooglePlay()
    {
		Application.OpenURL(googlePlayUrl + packageId);		
	}

	public static void InitializeGooglePlayGames()
	{
		if (PlayerPrefsManager.GetSettingsGooglePlayGames())
		{
			// Sign-in finishes later in the callback, so reports made before it succeeds are
			// dropped. After a failed sign-in the flag stays false, and the next call activates
			// and tries again.
			if (!isGooglePlayActive)
			{
				PlayGamesPlatform.DebugLogEnabled = false;
				// Activate the Google Play Games platform
				PlayGamesPlatform.Activate();
				Social.localUser.Authenticate((bool success) => {
					isGooglePlayActive = success;
				});
			}
		}		
		else
		{
			// Turning the setting off clears the flag, so re-enabling it triggers a fresh sign-in.
			isGooglePlayActive = false;
		}
	}

	public static void SaveAchievementStartTournament()
	{
		UnlockAchievement("YOUR_ACHIEVEMENT_ID_START_TOURNAMENT");
	}
	
	public static void SaveAchievementFinishMultiplayerTournament()
	{
		UnlockAchievement("YOUR_ACHIEVEMENT_ID_FINISH_MULTIPLAYER_TOURNAMENT");
	}
		
	public static void SaveAchievementWinArchery()
	{
		UnlockAchievement("YOUR_ACHIEVEMENT_ID_WIN_ARCHERY");
	}
	
	public static void SaveAchievementWinSprint()
	{
		UnlockAchievement("YOUR_ACHIEVEMENT_ID_WIN_SPRINT");
	}
	
	public static void SaveAchievementWinSwimming()
	{
		UnlockAchievement("YOUR_ACHIEVEMENT_ID_WIN_SWIMMING");
	}
	
	public static void SaveAchievementWinClubThrow()
	{
		UnlockAchievement("YOUR_ACHIEVEMENT_ID_WIN_CLUB_THROW");
	}
	
	public static void SaveAchievementWinCycling()
	{
		UnlockAchievement("YOUR_ACHIEVEMENT_ID_WIN_CYCLING");
	}
	
	public static void SaveAchievementWinTournament()
	{
		UnlockAchievement("YOUR_ACHIEVEMENT_ID_WIN_TOURNAMENT");
	}
	
	public static void SaveAchievementMasterOfParalympicGames()
	{
		UnlockAchievement("YOUR_ACHIEVEMENT_ID_MASTER_OF_PARALYMPIC_GAMES");
	}
	
	public static void SaveScoreArchery(float result)
	{
		SaveScore("YOUR_LEADERBOARD_ID_ARCHERY", Mathf.RoundToInt(result));
	}
	
	public static void SaveScoreSprint(float result)
	{
		// Unlike archery, which is only rounded, this and the following sports keep two decimals
		// by scaling by 100; e.g. 11.234 becomes 1123.
		SaveScore("YOUR_LEADERBOARD_ID_SPRINT", Mathf.RoundToInt(result * 100));
	}
	
	public static void SaveScoreSwimming(float result)
	{
		SaveScore("YOUR_LEADERBOARD_ID_SWIMMING", Mathf.RoundToInt(result * 100));
	}	
	
	public static void SaveScoreClubThrow(float result)
	{
		SaveScore("YOUR_LEADERBOARD_ID_CLUB_THROW", Mathf.RoundToInt(result * 100));
	}
	
	public static void SaveScoreCycling(float result)
	{
		SaveScore("YOUR_LEADERBOARD_ID_CYCLING", Mathf.RoundToInt(result * 100));
	}
	
	private static void UnlockAchievement(string achievementId)
    {
		if (PlayerPrefsManager.GetSettingsGooglePlayGames() && isGooglePlayActive)
		{		
			// Progress 100 marks the achievement as fully unlocked.
			Social.ReportProgress(achievementId, 100.0, (bool success) => {
			});
		}
	}
	
	private static void SaveScore(string boardId, long result)
    {
		if (PlayerPrefsManager.GetSettingsGooglePlayGames() && isGooglePlayActive)
		{		
			Social.ReportScore(result, boardId, (bool success) => {
			});
		}
	}
}
