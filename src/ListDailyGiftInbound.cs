using System;
using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Daily gift bundle (op 47): version; if new, a count of days u8, then each day's rewards (a count
/// u8 and RewardServer each).
/// </summary>
public class ListDailyGiftInbound : Inbound
{
	public byte[] data;
	public int versionNew;
	public int versionOld;

	public void Deserialize(ByteBuf buffer)
	{
		versionOld = (int)ProfileManager.userProfile.bundleDailyGiftData;
		versionNew = buffer.GetByte();
		if (versionNew == versionOld)
		{
			return;
		}
		// Kept from the opcode on, so SaveDataServer's loader skips opcode and version.
		data = new byte[buffer.writePos - 2];
		Buffer.BlockCopy(buffer.Data, 2, data, 0, buffer.writePos - 2);
		_Deserialize(buffer);
	}

	public void _Deserialize(ByteBuf buffer)
	{
		int days = buffer.GetByte();
		GameManager.instance.data.listDailygift = new List<BaseInfoGift>(days);
		for (int i = 0; i < days; i++)
		{
			BaseInfoGift gift = new BaseInfoGift();
			int length = buffer.GetByte();
			gift.rewards = new List<RewardServer>(length);
			for (int j = 0; j < length; j++)
			{
				gift.rewards.Add(new RewardServer(buffer));
			}
			GameManager.instance.data.listDailygift.Add(gift);
		}
	}
}
