/*
 * Message handler whose Deserialize reads nothing from the buffer.
 */
using UnifiedNetwork;

public class GetInfoGiftNewbie : Inbound
{
	public void Deserialize (ByteBuf buffer)
	{
	}
}
