using UnifiedNetwork;

/// <summary>
/// A friend's ids. FriendProtocol sends one of them as a loose value; as a whole it is written
/// userId, facebookId.
/// </summary>
public class FriendOutbound : Outbound
{
	public long facebookId;
	public long userId;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutLong(userId);
		buffer.PutLong(facebookId);
	}
}
