using System;
using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Level bundle (op 46): version; if new, the experience each level needs (a count u8, i32 each),
/// then the level each flag and each avatar unlocks at (a count u8, then id u8 and level u8 each).
/// </summary>
public class ExpRequimentLevelupInbound : Inbound
{
	public byte[] data;
	public int versionNew;
	public int versionOld;

	public void Deserialize(ByteBuf buffer)
	{
		versionOld = (int)ProfileManager.userProfile.bundleLevelData;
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
		List<int> exps = new List<int>(length);
		for (int i = 0; i < length; i++)
		{
			exps.Add(buffer.GetInt());
		}
		GameManager.instance.data.profile.listExpRequimentLevelup = exps;
		GameManager.instance.data.flag = ReadLevels(buffer);
		GameManager.instance.data.avatar = ReadLevels(buffer);
	}

	static Dictionary<int, int> ReadLevels(ByteBuf buffer)
	{
		int length = buffer.GetByte();
		Dictionary<int, int> levels = new Dictionary<int, int>(length);
		for (int i = 0; i < length; i++)
		{
			int id = buffer.GetByte();
			levels[id] = buffer.GetByte();
		}
		return levels;
	}
}
