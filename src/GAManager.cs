// The game's own GAManager: the game's analytics calls, passed to the SDK's
// tracking service when one is registered.
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;

public static class GAManager
{
	/// <summary>
	/// Null when SdkManager.Instance is null or has no tracking manager. Each method below reads it
	/// once into a local and skips its call when it is null.
	/// </summary>
	static ITrackingManager Tracker
	{
		get { return SdkManager.Instance == null ? null : SdkManager.Instance.TrackingManager; }
	}

	public static void TrackEvent(string category, string action)
	{
		// The two-argument form sends an empty label.
		TrackEvent(category, action, string.Empty);
	}

	public static void TrackEvent(string category, string action, string label)
	{
		ITrackingManager tracker = Tracker;
		if (tracker != null)
		{
			// Every event is logged as ActivityType.OTHER, with category, action and label passed
			// through unchanged.
			tracker.LogEvent(ActivityType.OTHER, category, action, label);
		}
	}

	public static void TrackScreen(string screen)
	{
		ITrackingManager tracker = Tracker;
		if (tracker != null)
		{
			tracker.LogScreen(screen);
		}
	}

	public static void StartSession()
	{
		ITrackingManager tracker = Tracker;
		if (tracker != null)
		{
			tracker.StartSession();
		}
	}

	public static void Init(string accountName, long accountId)
	{
		ITrackingManager tracker = Tracker;
		if (tracker != null)
		{
			tracker.SetAccount(accountName, accountId);
		}
	}

	public static void LogLogin()
	{
		ITrackingManager tracker = Tracker;
		if (tracker != null)
		{
			// Logins are always reported with the SYSTEM provider and the fixed values "Login" and
			// "device".
			tracker.LogLoginEvent(AuthenticationProvider.SYSTEM, "Login", "device");
		}
	}

	public static void LogOpen()
	{
		ITrackingManager tracker = Tracker;
		if (tracker != null)
		{
			tracker.LogOpenAppEvent();
		}
	}
}
