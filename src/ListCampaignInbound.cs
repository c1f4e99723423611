using System;
using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Campaign bundle (op 30): version; if new, a count u8, then each level's CampaignBase in level
/// order (the first is level 0) into GameManager.listCampaignBase; the one of GameManager.levelCamp becomes campaignBase.
/// </summary>
public class ListCampaignInbound : Inbound
{
	public byte[] data;
	public int versionNew;
	public int versionOld;

	public void Deserialize(ByteBuf buffer)
	{
		versionOld = (int)ProfileManager.userProfile.versionCampaignData;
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
		int length = buffer.GetByte();
		GameManager.instance.listCampaignBase.Clear();
		for (int i = 0; i < length; i++)
		{
			CampaignBase campaign = new CampaignBase();
			campaign.Deserialize(buffer);
			GameManager.instance.listCampaignBase.Add(campaign);
			if (i == GameManager.instance.levelCamp)
			{
				GameManager.instance.campaignBase = campaign;
			}
		}
	}
}
