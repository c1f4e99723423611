using UnifiedNetwork;

/// <summary>
/// Answer to a room invitation (op 104): room id, accept, and the loadout only when accepting.
/// </summary>
public class ReplyFriendInvitation : Outbound
{
	public int roomId;
	public bool isAccept;
	public PVPEquipped pvpEquipped;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutShort((short)roomId);
		buffer.PutBool(isAccept);
		if (isAccept)
		{
			pvpEquipped.Serialize(buffer);
		}
	}
}
