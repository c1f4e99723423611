using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// One enemy of the enemy data bundle: id, group type (0 monster...), then per power level hp,
/// damage per second and speed (hundredths), then its skills, each a kind byte (1 EnemyAoe,
/// 2 EnemyCooldown, 3 EnemyPlaceBoom) and that skill's per-level values.
/// </summary>
public class EnemyBase
{
	public int _id;
	public int type;
	public List<int> hp;
	public List<int> dmg_per_second;
	public List<int> speed;
	public List<EnemySkill> skill;

	public EnemyBase(ByteBuf buffer, int powerMax)
	{
		_id = buffer.GetByte();
		type = buffer.GetByte();
		hp = EnemySkill.ReadShorts(buffer, powerMax);
		dmg_per_second = EnemySkill.ReadShorts(buffer, powerMax);
		speed = EnemySkill.ReadShorts(buffer, powerMax);
		int length = buffer.GetByte();
		skill = new List<EnemySkill>(length);
		for (int i = 0; i < length; i++)
		{
			switch (buffer.GetByte())
			{
				case 1:
					skill.Add(new EnemyAoe(buffer, powerMax));
					break;
				case 2:
					skill.Add(new EnemyCooldown(buffer, powerMax));
					break;
				default:
					skill.Add(new EnemyPlaceBoom(buffer, powerMax));
					break;
			}
		}
	}
}

/// <summary>
/// An enemy skill: damage (i16) and delay (i16 seconds) per power level.
/// </summary>
public class EnemySkill
{
	public List<int> damage;
	public List<int> delay;

	public EnemySkill()
	{
	}

	public EnemySkill(ByteBuf buffer, int powerMax)
	{
		damage = ReadShorts(buffer, powerMax);
		delay = ReadShorts(buffer, powerMax);
	}

	public static List<int> ReadShorts(ByteBuf buffer, int count)
	{
		List<int> values = new List<int>(count);
		for (int i = 0; i < count; i++)
		{
			values.Add(buffer.GetShort());
		}
		return values;
	}

	public static List<int> ReadBytes(ByteBuf buffer, int count)
	{
		List<int> values = new List<int>(count);
		for (int i = 0; i < count; i++)
		{
			values.Add(buffer.GetByte());
		}
		return values;
	}
}

/// <summary>
/// An area skill: the skill's values, then its radius per power level (u8).
/// </summary>
public class EnemyAoe : EnemySkill
{
	public List<int> radius;

	public EnemyAoe()
	{
	}

	public EnemyAoe(ByteBuf buffer, int powerMax) : base(buffer, powerMax)
	{
		radius = ReadBytes(buffer, powerMax);
	}
}

/// <summary>
/// A skill with only damage and a cooldown.
/// </summary>
public class EnemyCooldown : EnemySkill
{
	public EnemyCooldown(ByteBuf buffer, int powerMax) : base(buffer, powerMax)
	{
	}
}

/// <summary>
/// A bomb-placing skill: the skill's values, then radius and bomb quantity per power level (u8).
/// </summary>
public class EnemyPlaceBoom : EnemySkill
{
	public List<int> radius;
	public List<int> quantity;

	public EnemyPlaceBoom()
	{
	}

	public EnemyPlaceBoom(ByteBuf buffer, int powerMax) : base(buffer, powerMax)
	{
		radius = ReadBytes(buffer, powerMax);
		quantity = ReadBytes(buffer, powerMax);
	}
}
