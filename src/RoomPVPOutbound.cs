using UnifiedNetwork;

/// <summary>
/// Join matchmaking (op 101): mode, then the loadout.
/// </summary>
public class RoomPVPOutbound : Outbound
{
	public int mode;
	public PVPEquipped pvpEquipped;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutByte((byte)mode);
		pvpEquipped.Serialize(buffer);
	}
}
