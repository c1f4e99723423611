// Stand-in for the Vungle ads plugin: an ad is playable after init and, when played, is watched to the end; events come on the frame loop. Not the real library.
using System;
using UnityEngine;

public class AdFinishedEventArgs
{
	public bool WasCallToActionClicked { get; set; }
	public bool IsCompletedView { get; set; }
}

public static class Vungle
{
	public static event Action onAdStartedEvent;
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
	public static event Action<bool> adPlayableEvent;
	public static event Action<string> onLogEvent;

	public static void init(string androidAppId, string iosAppId, string winAppId)
	{
		// One process starts phone after phone (the tests): the listeners of an earlier phone's destroyed objects go.
		onAdStartedEvent = Live(onAdStartedEvent);
		onAdFinishedEvent = Live(onAdFinishedEvent);
		adPlayableEvent = Live(adPlayableEvent);
		EngineHost.Post(() =>
		{
			if (adPlayableEvent != null)
			{
				adPlayableEvent(true);
			}
		});
	}

	public static void onPause()
	{
	}

	public static void onResume()
	{
	}

	public static void playAd(bool incentivized, string user, int orientation)
	{
		Debug.Log("Vungle: playing an ad");
		EngineHost.Post(() =>
		{
			if (onAdStartedEvent != null)
			{
				onAdStartedEvent();
			}
			if (onAdFinishedEvent != null)
			{
				onAdFinishedEvent(new AdFinishedEventArgs { IsCompletedView = true });
			}
			if (adPlayableEvent != null)
			{
				adPlayableEvent(true);
			}
		});
	}

	static T Live<T>(T handlers) where T : Delegate
	{
		return handlers == null ? null : (T)Delegate.Combine(Array.FindAll(handlers.GetInvocationList(), d => !(d.Target is UnityEngine.Object o) || o != null));
	}
}
