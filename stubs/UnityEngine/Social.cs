// Stand-in for the Unity engine's social API (Social and UnityEngine.SocialPlatforms) and scene
// manager: the calls go to the active platform, which the game-services plugin makes active.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportProgress(string achievementID, double progress, Action<bool> callback);

		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/** The scene loads in the background and replaces the current one once loaded */
		public static void LoadSceneAsync(int sceneBuildIndex)
		{
			Engine.LoadSceneInBackground(sceneBuildIndex);
		}
	}
}
