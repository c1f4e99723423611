using UnifiedNetwork;

/// <summary>
/// Reconnect request (op 9) on a new connection: the player's id and the reconnect key the
/// login gave, taken from the logged-in profile.
/// </summary>
public class ReconnectOutbound : Outbound
{
	public long userId;
	public byte[] reconnectKey;

	public ReconnectOutbound()
	{
		userId = GameManager.instance.data.profile.userId;
		reconnectKey = GameManager.instance.data.profile.reconnectKey;
	}

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutLong(userId);
		int length = reconnectKey == null ? 0 : reconnectKey.Length;
		buffer.PutByte((byte)length);
		if (length > 0)
		{
			buffer.PutByteArray(reconnectKey);
		}
	}
}
