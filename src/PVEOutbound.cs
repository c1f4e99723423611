using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// PVE match request (op 100), in the layout of PVPEquipOutbound: mode, then the loadout.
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
		new PVPEquipped { hero = heroID, items = listItem, powerUps = listPowerup, bomb = bombstyleID, effect = bombfxID,
			skin = skinID }.Serialize(buffer);
	}
}
