using System;

/// <summary>
/// Ids for the completion messages, so the server can tell a resend after a reconnect from a new
/// result. They grow with the clock, so a restarted game does not reuse an earlier id.
/// </summary>
public static class MsgIdGenerator
{
	private static int lastId;

	public static int GetMsgId()
	{
		lastId = Math.Max(lastId + 1, (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		return lastId;
	}
}
