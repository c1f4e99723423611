using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// One campaign level: id, mode type (1 time trial, 2 defence, 3 mini boss), time limit, the
/// requirement text key, both towers' hp, width, height and the map cells, the player's spawn
/// cell, the enemies, then the item drop table.
/// </summary>
public class CampaignBase : Inbound
{
	public int id;
	public int type;
	public int time;
	public int requirement;
	public int hpTowerPlayer;
	public int hpTowerEnemy;
	public int[] map;
	public int position;
	public List<EnemyCampaign> enemy;
	public DropItem drop_item;

	public void Deserialize(ByteBuf buffer)
	{
		id = buffer.GetByte();
		type = buffer.GetByte();
		time = buffer.GetShort();
		requirement = buffer.GetShort();
		hpTowerPlayer = buffer.GetShort();
		hpTowerEnemy = buffer.GetShort();
		int dim = buffer.GetByte() * buffer.GetByte();
		map = new int[dim];
		for (int i = 0; i < dim; i++)
		{
			map[i] = buffer.GetByte();
		}
		position = buffer.GetShort();
		int length = buffer.GetByte();
		enemy = new List<EnemyCampaign>(length);
		for (int i = 0; i < length; i++)
		{
			EnemyCampaign e = new EnemyCampaign();
			e.id = buffer.GetByte();
			e.type = buffer.GetByte();
			e.level = buffer.GetByte();
			e.power = buffer.GetByte();
			e.position = buffer.GetShort();
			e.minX = buffer.GetByte();
			e.maxX = buffer.GetByte();
			e.minY = buffer.GetByte();
			e.maxY = buffer.GetByte();
			enemy.Add(e);
		}
		drop_item = new DropItem();
		drop_item.Deserialize(buffer);
	}
}

/// <summary>
/// An enemy placed on a campaign level: which enemy, its group, level and power, its cell and
/// the area it roams.
/// </summary>
public class EnemyCampaign
{
	public int id;
	public int type;
	public int level;
	public int power;
	public int position;
	public int minX;
	public int maxX;
	public int minY;
	public int maxY;
}
