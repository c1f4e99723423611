using UnifiedNetwork;

/// <summary>
/// Buy request (op 20): product id and the currency paid with.
/// </summary>
public class BuyProductOutbound : Outbound
{
	public byte productId;
	public byte typeMoney;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutByte(productId);
		buffer.PutByte(typeMoney);
	}
}
