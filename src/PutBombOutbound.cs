using UnifiedNetwork;

/// <summary>
/// Place a bomb in a match (op 131): the cell index, as i16 like the placement the server relays.
/// </summary>
public class PutBombOutbound : Outbound
{
	public int index;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutShort((short)index);
	}
}
