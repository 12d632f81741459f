using UnityEngine;

using GoogleMobileAds.Api;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

#if UNITY_5_3 || UNITY_5_3_OR_NEWER
using UnitySceneManagement = UnityEngine.SceneManagement.SceneManager;
#endif

public static class GPGSIds
{
	public const string achievement_win_archery_competition = "ACHIEVEMENT_WIN_ARCHERY_COMPETITION_ID";
	public const string achievement_win_club_throw_competition = "ACHIEVEMENT_WIN_CLUB_THROW_COMPETITION_ID";
	public const string achievement_win_cycling_competition = "ACHIEVEMENT_WIN_CYCLING_COMPETITION_ID";
	public const string achievement_win_sprint_competition = "ACHIEVEMENT_WIN_SPRINT_COMPETITION_ID";
	public const string achievement_win_swimming_competition = "ACHIEVEMENT_WIN_SWIMMING_COMPETITION_ID";

	public const string achievement_start_tournament = "ACHIEVEMENT_START_TOURNAMENT_ID";
	public const string achievement_finish_multiplayer_tournament = "ACHIEVEMENT_FINISH_MULTIPLAYER_TOURNAMENT_ID";
	public const string achievement_win_the_tournament = "ACHIEVEMENT_WIN_THE_TOURNAMENT_ID";
	public const string achievement_master_of_paralympic_games_ = "ACHIEVEMENT_MASTER_OF_PARALYMPIC_GAMES_ID";

	public const string leaderboard_archery_highscores = "LEADERBOARD_ARCHERY_HIGHSCORES_ID";
	public const string leaderboard_club_throw_highscores = "LEADERBOARD_CLUB_THROW_HIGHSCORES_ID";
	public const string leaderboard_cycling_highscores = "LEADERBOARD_CYCLING_HIGHSCORES_ID";
	public const string leaderboard_sprint_highscores = "LEADERBOARD_SPRINT_HIGHSCORES_ID";
	public const string leaderboard_swimming_highscores = "LEADERBOARD_SWIMMING_HIGHSCORES_ID";
}
