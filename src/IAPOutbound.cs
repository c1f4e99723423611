using UnifiedNetwork;

/// <summary>
/// Store purchase report (op 22): the product's sku and the store's receipt.
/// </summary>
public class IAPOutbound : Outbound
{
	public string sku;
	public string receipt;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutString(sku, true);
		buffer.PutString(receipt, false);
	}
}
