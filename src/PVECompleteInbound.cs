using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// PVE match rewards (op 110): coin, diamond, experience, mmr, the items given, and the score
/// added to the win chest.
/// </summary>
public class PVECompleteInbound : Inbound
{
	public int coin;
	public int diamond;
	public int experience;
	public int mmr;
	public List<RewardItem> listGift;
	public int winChestScore;

	public void Deserialize(ByteBuf buffer)
	{
		coin = buffer.GetShort();
		diamond = buffer.GetShort();
		experience = buffer.GetShort();
		mmr = buffer.GetShort();
		int length = buffer.GetByte();
		listGift = new List<RewardItem>(length);
		for (int i = 0; i < length; i++)
		{
			RewardItem item = new RewardItem();
			item.id = buffer.GetByte();
			item.quantity = buffer.GetByte();
			listGift.Add(item);
		}
		winChestScore = buffer.GetByte();
	}
}
