using UnifiedNetwork;

/// <summary>
/// Reply to a friend add, delete or Facebook login (ops 123, 151, 153, 154): the return code.
/// </summary>
public class AddFriendInbound : Inbound
{
	public int returnCode;

	public void Deserialize(ByteBuf buffer)
	{
		returnCode = buffer.GetByte();
	}
}
