// Stand-in for the game-services plugin (GooglePlayGames): activating it makes it the active
// social platform; sign-in succeeds, and achievements and scores are printed and answer true.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = instance;
			return instance;
		}

		public ILocalUser localUser { get; } = new BasicApi.PlayGamesLocalUser();

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("[game services] achievement " + achievementID + " " + progress);
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("[game services] score " + board + " " + score);
			callback(true);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesLocalUser : ILocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			Console.WriteLine("[game services] signed in");
			callback(true);
		}
	}
}
