using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// A friend list (ops 150 and 157): count, then each FriendInfo.
/// </summary>
public class FriendInbound : Inbound
{
	public List<FriendInfo> listFriend;

	public void Deserialize(ByteBuf buffer)
	{
		int length = buffer.GetByte();
		listFriend = new List<FriendInfo>(length);
		for (int i = 0; i < length; i++)
		{
			FriendInfo friend = new FriendInfo();
			friend.Deserialize(buffer);
			listFriend.Add(friend);
		}
	}
}
