using UnifiedNetwork;

/// <summary>
/// Move in a match (op 130): the position, as i16 hundredths like the move the server relays.
/// </summary>
public class PVPMoveOutbound : Outbound
{
	public float x;
	public float y;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutShort((short)(x * 100));
		buffer.PutShort((short)(y * 100));
	}
}
