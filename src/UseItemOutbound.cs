using UnifiedNetwork;

/// <summary>
/// Use an item in a match (op 136): the item id.
/// </summary>
public class UseItemOutbound : Outbound
{
	public int idItem;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutByte((byte)idItem);
	}
}
