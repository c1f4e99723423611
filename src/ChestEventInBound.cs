/*
 * Reads a byte count of chest event products, tags each with group 14, and adds each to the global
 * product map and chest list.
 */
using UnifiedNetwork;

public class ChestEventInBound : Inbound
{
	public void Deserialize (ByteBuf buffer)
	{
		var dim = (int) buffer.GetByte ();
		if (dim > 0) {
			for (int i = 0; i < dim; i++) {
				var chestEvent = new ShopChestEvent ();
				chestEvent.group = 14;
				chestEvent.Deserialize (buffer);

				GameManager.instance.listProduct.Add (chestEvent._id, chestEvent);
				GameManager.instance.data.listShopChestEvent.Add (chestEvent);
			}
		}
	}
}
