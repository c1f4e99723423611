using UnifiedNetwork;

/// <summary>
/// Sell request (op 21), also the share report (op 64): product id (or share method) and quantity.
/// </summary>
public class SellProductOutbound : Outbound
{
	public byte productId;
	public byte quantity;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutByte(productId);
		buffer.PutByte(quantity);
	}
}
