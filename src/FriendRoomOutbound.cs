using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Create a friend room (op 103): mode, capacity, the invited friends' ids, the host's loadout.
/// </summary>
public class FriendRoomOutbound : Outbound
{
	public int mode;
	public int capacity;
	public List<long> guests;
	public PVPEquipped pvpEquipped;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutByte((byte)mode);
		buffer.PutByte((byte)capacity);
		buffer.PutByte((byte)guests.Count);
		for (int i = 0; i < guests.Count; i++)
		{
			buffer.PutLong(guests[i]);
		}
		pvpEquipped.Serialize(buffer);
	}
}
