using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// A PVE match (op 100): map type, width, height, the map cells, the player's own spawn cell,
/// the bots, then the item drop table (a min and max per item, one byte each).
/// </summary>
public class PVEInbound : Inbound
{
	public int element;
	public int width;
	public int height;
	public int[] map;
	public int position;
	public List<InfoPVE> listPlayer;
	public DropItem drop_item;

	public void Deserialize(ByteBuf buffer)
	{
		element = buffer.GetByte();
		width = buffer.GetByte();
		height = buffer.GetByte();
		int dim = width * height;
		map = new int[dim];
		for (int i = 0; i < dim; i++)
		{
			map[i] = buffer.GetByte();
		}
		position = buffer.GetShort();
		int length = buffer.GetByte();
		listPlayer = new List<InfoPVE>(length);
		for (int i = 0; i < length; i++)
		{
			InfoPVE player = new InfoPVE();
			player.Deserialize(buffer);
			listPlayer.Add(player);
		}
		drop_item = new DropItem();
		drop_item.Deserialize(buffer);
	}
}

/// <summary>
/// How many of each pick-up a map drops, as a min and a max.
/// </summary>
public class DropItem : Inbound
{
	public int speed_min;
	public int speed_max;
	public int more_bomb_min;
	public int more_bomb_max;
	public int fire_min;
	public int fire_max;
	public int stop_min;
	public int stop_max;
	public int amulet_min;
	public int amulet_max;
	public int coin_min;
	public int coin_max;

	public void Deserialize(ByteBuf buffer)
	{
		speed_min = buffer.GetByte();
		speed_max = buffer.GetByte();
		more_bomb_min = buffer.GetByte();
		more_bomb_max = buffer.GetByte();
		fire_min = buffer.GetByte();
		fire_max = buffer.GetByte();
		stop_min = buffer.GetByte();
		stop_max = buffer.GetByte();
		amulet_min = buffer.GetByte();
		amulet_max = buffer.GetByte();
		coin_min = buffer.GetByte();
		coin_max = buffer.GetByte();
	}
}
