using System;
using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Item bundle (op 44): version; if new, a count u8, then per item its id u8 and four i32 values.
/// </summary>
public class InfoItemInbound : Inbound
{
	public byte[] data;
	public int versionNew;
	public int versionOld;

	public void Deserialize(ByteBuf buffer)
	{
		versionOld = (int)ProfileManager.userProfile.bundleItemData;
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
		GameManager.instance.data.listInfoItemShop = new Dictionary<int, InfoItemServer>(length);
		for (int i = 0; i < length; i++)
		{
			InfoItemServer item = new InfoItemServer();
			item.id = buffer.GetByte();
			item.value1 = buffer.GetInt();
			item.value2 = buffer.GetInt();
			item.value3 = buffer.GetInt();
			item.value4 = buffer.GetInt();
			GameManager.instance.data.listInfoItemShop[item.id] = item;
		}
	}
}
