using System;
using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Achievement bundle (op 65): version; if new, a count u8, then each InfoAchievementInbound.
/// </summary>
public class AchievementInbound : Inbound
{
	public byte[] data;
	public int versionNew;
	public int versionOld;

	public void Deserialize(ByteBuf buffer)
	{
		versionOld = (int)ProfileManager.userProfile.bundleAchievementData;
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
		GameManager.instance.listAchievement = new List<InfoAchievementInbound>(length);
		for (int i = 0; i < length; i++)
		{
			InfoAchievementInbound achievement = new InfoAchievementInbound();
			achievement.Deserialize(buffer);
			GameManager.instance.listAchievement.Add(achievement);
		}
	}
}
