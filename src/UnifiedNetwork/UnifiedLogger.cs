using UnityEngine;

namespace UnifiedNetwork
{
	/// <summary>
	/// The network layer's log: a line is written only when its level is within the mode set.
	/// </summary>
	public static class UnifiedLogger
	{
		private static LoggerMode mode = LoggerMode.ERROR;

		public static void SetMode(LoggerMode loggerMode)
		{
			mode = loggerMode;
		}

		public static void Log(LoggerMode level, string text)
		{
			if (level == LoggerMode.NONE || level > mode)
			{
				return;
			}
			if (level == LoggerMode.ERROR)
			{
				Debug.LogError("[UnifiedNetwork] " + text);
			}
			else
			{
				Debug.Log("[UnifiedNetwork] " + text);
			}
		}
	}
}
