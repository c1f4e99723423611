using System;
using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Enemy bundle (op 43): version; if new, the number of power levels u8, then the enemies in id order, each an EnemyBase.
/// </summary>
public class EnemyDataInbound : Inbound
{
	public byte[] data;
	public int versionNew;
	public int versionOld;

	public void Deserialize(ByteBuf buffer)
	{
		versionOld = (int)ProfileManager.userProfile.bundleVersionEnemy;
		versionNew = (int)buffer.GetByte();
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
		GameManager.instance.data.listEnemy = new List<EnemyBase>(length);
		for (int i = 0; i < length; i++)
		{
			GameManager.instance.data.listEnemy.Add(new EnemyBase(buffer, powerMax));
		}
	}
}
