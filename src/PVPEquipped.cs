using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// The loadout a player takes into a match, as PVPEquipOutbound writes it after its mode byte:
/// hero, items, power-ups, bomb, effect, skin, each one byte.
/// </summary>
public class PVPEquipped : Outbound
{
	public int hero;
	public int bomb;
	public int effect;
	public int skin;
	public List<int> items;
	public List<int> powerUps;

	public virtual void Serialize(ByteBuf buffer)
	{
		buffer.PutByte((byte)hero);
		buffer.PutByte((byte)items.Count);
		for (int i = 0; i < items.Count; i++)
		{
			buffer.PutByte((byte)items[i]);
		}
		buffer.PutByte((byte)powerUps.Count);
		for (int i = 0; i < powerUps.Count; i++)
		{
			buffer.PutByte((byte)powerUps[i]);
		}
		buffer.PutByte((byte)bomb);
		buffer.PutByte((byte)effect);
		buffer.PutByte((byte)skin);
	}
}
