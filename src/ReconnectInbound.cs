using UnifiedNetwork;

/// <summary>
/// Reconnect reply (op 9): code, and on success whether the player is still in a room.
/// </summary>
public class ReconnectInbound : Inbound
{
	public int code;
	public bool isJoinedRoom;

	public void Deserialize(ByteBuf buffer)
	{
		code = buffer.GetByte();
		isJoinedRoom = false;
		if (code == 0)
		{
			isJoinedRoom = buffer.GetBool();
		}
	}
}
