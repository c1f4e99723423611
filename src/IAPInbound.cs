/*
 * Reads a purchase reply; the diamond count and SKU string follow only when the return code is
 * zero.
 */
using UnityEngine;
using UnifiedNetwork;

public class IAPInbound : Inbound
{

	public int returnCode;
	public int diamond;
	public string sku;

	public void Deserialize(ByteBuf buffer)
	{
		returnCode = buffer.GetByte ();
		if (returnCode == 0) {
			diamond = buffer.GetShort ();
			sku = buffer.GetString (true);
		}
	}
}
