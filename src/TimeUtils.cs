// The game's own TimeUtils: server times (UTC, from the epoch) as DateTime.
using System;

public static class TimeUtils
{
	static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static DateTime ToDateTimeFromMilisecond(long milliseconds)
	{
		return epoch.AddMilliseconds(milliseconds);
	}

	public static DateTime ToDateTimeFromSecond(long seconds)
	{
		return epoch.AddSeconds(seconds);
	}
}
