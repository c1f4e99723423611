using System;
using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Enemy bundle (op 43): version; if new, the number of power levels u8, then a count u8 and each
/// enemy's EnemyBase, kept by its id.
/// </summary>
public class EnemyDataInbound : Inbound
{
	public byte[] data;
	public int versionNew;
	public int versionOld;

	public void Deserialize(ByteBuf buffer)
	{
		versionOld = (int)ProfileManager.userProfile.bundleVersionEnemy;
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
		int powerMax = buffer.GetByte();
		int length = buffer.GetByte();
		GameManager.instance.data.listEnemy = new Dictionary<int, EnemyBase>(length);
		for (int i = 0; i < length; i++)
		{
			EnemyBase enemy = new EnemyBase(buffer, powerMax);
			GameManager.instance.data.listEnemy[enemy._id] = enemy;
		}
	}
}
