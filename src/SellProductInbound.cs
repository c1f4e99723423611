using UnifiedNetwork;

/// <summary>
/// Sell reply (op 21): return code and product id.
/// </summary>
public class SellProductInbound : Inbound
{
	public int returnCode;
	public int productId;

	public void Deserialize(ByteBuf buffer)
	{
		returnCode = buffer.GetByte();
		productId = buffer.GetByte();
	}
}
