// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: the local user stays signed out; Authenticate and reports call back false on the frame loop. Not the real engine.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private static readonly ILocalUser user = new SignedOutUser();

		public static ILocalUser localUser
		{
			get { return user; }
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Answer(callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Answer(callback);
		}

		public static void ShowAchievementsUI()
		{
		}

		public static void ShowLeaderboardUI()
		{
		}

		private static void Answer(Action<bool> callback)
		{
			if (callback != null)
			{
				EngineHost.Post(() => callback(false));
			}
		}

		private class SignedOutUser : ILocalUser
		{
			public bool authenticated
			{
				get { return false; }
			}

			public void Authenticate(Action<bool> callback)
			{
				Answer(callback);
			}
		}
	}
}
