using System;
using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Spin bundle (op 45): version; if new, the wheel (DataInputGiftMiniGame).
/// </summary>
public class MiniGameDataGiftInbound : Inbound
{
	public byte[] data;
	public int versionNew;
	public int versionOld;

	public void Deserialize(ByteBuf buffer)
	{
		versionOld = (int)ProfileManager.userProfile.bundleSpinData;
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
		GameManager.instance.data.inputGiftMiniGame = new DataInputGiftMiniGame(buffer);
	}
}
