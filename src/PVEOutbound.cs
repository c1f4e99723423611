using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// PVE match request (op 100), in the layout of PVPEquipOutbound: mode, hero, items, power-ups,
/// bomb style, bomb effect, skin, each one byte.
/// </summary>
public class PVEOutbound : Outbound
{
	public int mode;
	public int heroID;
	public List<int> listItem;
	public List<int> listPowerup;
	public int bombstyleID;
	public int bombfxID;
	public int skinID;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutByte((byte)mode);
		buffer.PutByte((byte)heroID);
		buffer.PutByte((byte)listItem.Count);
		for (int i = 0; i < listItem.Count; i++)
		{
			buffer.PutByte((byte)listItem[i]);
		}
		buffer.PutByte((byte)listPowerup.Count);
		for (int i = 0; i < listPowerup.Count; i++)
		{
			buffer.PutByte((byte)listPowerup[i]);
		}
		buffer.PutByte((byte)bombstyleID);
		buffer.PutByte((byte)bombfxID);
		buffer.PutByte((byte)skinID);
	}
}
