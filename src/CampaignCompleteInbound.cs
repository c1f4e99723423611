/*
 * Reads campaign completion rewards: coin, diamond and experience as shorts, then a byte count of
 * gifts, each a byte id and byte quantity.
 */
using System.Collections.Generic;
using UnifiedNetwork;

public class CampaignCompleteInbound : Inbound
{
	public int coin;
	public int experience;
	public int diamond;
	public List<RewardItem> listGift;
	public void Deserialize (ByteBuf buffer)
	{
		coin = buffer.GetShort ();
		// The wire order is coin, diamond, experience, which differs from the field order.
		diamond = buffer.GetShort ();
		experience = buffer.GetShort ();
		var length = buffer.GetByte ();
		listGift = new List<RewardItem> (length);
		for (int i = 0; i < length; i++) {
			var item = new RewardItem();
			item.id = buffer.GetByte();
			item.quantity = buffer.GetByte();
			listGift.Add (item);
		}
	}
}

public class RewardItem
{
	public int id;
	public int quantity;
}
