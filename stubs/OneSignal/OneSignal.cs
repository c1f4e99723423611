// Stand-in for the OneSignal push SDK: does nothing and reports no ids. Not the real library.
public static class OneSignal
{
	public enum LOG_LEVEL
	{
		NONE,
		FATAL,
		ERROR,
		WARN,
		INFO,
		DEBUG,
		VERBOSE
	}

	public enum OSInFocusDisplayOption
	{
		None,
		InAppAlert,
		Notification
	}

	public delegate void IdsAvailableCallback(string playerID, string pushToken);

	public class UnityBuilder
	{
		public UnityBuilder InFocusDisplaying(OSInFocusDisplayOption display)
		{
			return this;
		}

		public void EndInit()
		{
		}
	}

	public static void SetLogLevel(LOG_LEVEL logLevel, LOG_LEVEL visualLevel)
	{
	}

	public static UnityBuilder StartInit(string appID)
	{
		return new UnityBuilder();
	}

	public static void IdsAvailable(IdsAvailableCallback inIdsAvailableDelegate)
	{
	}
}
