// Stand-in for Firebase Analytics: does nothing. Not the real library.
namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void SetCurrentScreen(string screenName, string screenClass)
		{
		}

		public static void LogEvent(string name)
		{
		}
	}
}
