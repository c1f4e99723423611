using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// More invitations to an open room (op 107): count, then the friends' ids.
/// </summary>
public class FriendInviteMoreOutbound : Outbound
{
	public int size;
	public List<long> listFriendId;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutByte((byte)size);
		for (int i = 0; i < size; i++)
		{
			buffer.PutLong(listFriendId[i]);
		}
	}
}
