// The game's own MsgIdGenerator (missing from the first commit): an id for each match result message, so that a
// resend after a reconnect can be told from a new result.
using System;

public static class MsgIdGenerator
{
	static int last = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() % 1000000) * 1000;

	public static int GetMsgId()
	{
		return ++last;
	}
}
