// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialized; Show reports the ad watched to the end (Finished) on the frame loop. Not the real engine.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public enum DebugLevel
		{
			None = 0,
			Error = 1,
			Warning = 2,
			Info = 4,
			Debug = 8
		}

		public static DebugLevel debugLevel { get; set; }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Unity Ads: showing " + placementId);
			EngineHost.Post(() =>
			{
				if (showOptions != null && showOptions.resultCallback != null)
				{
					showOptions.resultCallback(ShowResult.Finished);
				}
			});
		}
	}
}
