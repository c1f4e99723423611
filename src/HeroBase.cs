/*
 * Holds a hero's base stats and upgrade costs read from a ByteBuf, plus a skill value of type T
 * that Deserialize does not read. Deserialize reads fields in one fixed wire order. Per-level
 * lists are sized by levelMax and per-star lists by starMax, so both must be set before the call,
 * and a zero count leaves the matching lists empty. Reading a different count, width or order than
 * the sender wrote shifts every later field.
 */
using System.Collections.Generic;
using UnifiedNetwork;
using UnityEngine;

public class HeroBase<T> : Inbound
{
	/// <summary>
	/// Sets how many entries the per-level lists read, and must be set before Deserialize.
	/// </summary>
	public int levelMax;

	/// <summary>
	/// Sets how many entries the per-star lists read, and must be set before Deserialize.
	/// </summary>
	public int starMax;

	public int element1;

	public int element2;

	public string name;

	public int _id;

	public float castSkill;

	public List<int> hp_default;

	public List<int> hp_upgrade;

	public List<int> dmg_default;

	public List<int> dmg_upgrade;

	public List<int> speed_default;

	public List<int> speed_max;

	public List<int> bomb_radius_default;

	public List<int> bomb_radius_max;

	public List<int> bomb_quantity_default;

	public List<int> bomb_quantity_max;

	public List<int> bomb_delay;

	public List<float> skill_cooldown;

	public List<float> speed_per_item;

	public List<int> card_require_upgrade;

	public List<int> gold_require_upgrade_star;

	public List<int> gold_require_upgrade_level;

	public int idDescriptionSkill;

	public T skill;

	public void Deserialize(ByteBuf buffer)
	{
		name = buffer.GetString(true);
		element1 = buffer.GetByte();
		element2 = buffer.GetByte();
		// hp_default, dmg_default and gold_require_upgrade_level follow levelMax, and every other
		// list follows starMax.
		hp_default = new List<int>(levelMax);
		for (int i = 0; i < levelMax; i++)
		{
			int value = buffer.GetShort();
			hp_default.Add(value);
		}
		hp_upgrade = new List<int>(starMax);
		for (int i = 0; i < starMax; i++)
		{
			int value = buffer.GetShort();
			hp_upgrade.Add(value);
		}
		speed_default = new List<int>(starMax);
		for (int i = 0; i < starMax; i++)
		{
			int value = buffer.GetShort();
			speed_default.Add(value);
		}
		speed_max = new List<int>(starMax);
		for (int i = 0; i < starMax; i++)
		{
			int value = buffer.GetShort();
			speed_max.Add(value);
		}
		speed_per_item = new List<float>(starMax);
		for (int i = 0; i < starMax; i++)
		{
			// The short is converted to float as it is, with no scaling.
			float value = buffer.GetShort();
			speed_per_item.Add(value);
		}
		dmg_default = new List<int>(levelMax);
		for (int i = 0; i < levelMax; i++)
		{
			int value = buffer.GetShort();
			dmg_default.Add(value);
		}
		dmg_upgrade = new List<int>(starMax);
		for (int i = 0; i < starMax; i++)
		{
			int value = buffer.GetShort();
			dmg_upgrade.Add(value);
		}
		bomb_radius_default = new List<int>(starMax);
		// From here through skill_cooldown each entry is one byte rather than a short.
		for (int i = 0; i < starMax; i++)
		{
			int value = buffer.GetByte();
			bomb_radius_default.Add(value);
		}
		bomb_radius_max = new List<int>(starMax);
		for (int i = 0; i < starMax; i++)
		{
			int value = buffer.GetByte();
			bomb_radius_max.Add(value);
		}
		bomb_quantity_default = new List<int>(starMax);
		for (int i = 0; i < starMax; i++)
		{
			int value = buffer.GetByte();
			bomb_quantity_default.Add(value);
		}
		bomb_quantity_max = new List<int>(starMax);
		for (int i = 0; i < starMax; i++)
		{
			int value = buffer.GetByte();
			bomb_quantity_max.Add(value);
		}
		bomb_delay = new List<int>(starMax);
		for (int i = 0; i < starMax; i++)
		{
			int value = buffer.GetByte();
			bomb_delay.Add(value);
		}
		skill_cooldown = new List<float>(starMax);
		for (int i = 0; i < starMax; i++)
		{
			float value = buffer.GetByte();
			skill_cooldown.Add(value);
		}
		card_require_upgrade = new List<int>(starMax);
		for (int i = 0; i < starMax; i++)
		{
			// The card and gold cost lists use full ints, the widest entries in the record.
			int value = buffer.GetInt();
			card_require_upgrade.Add(value);
		}
		gold_require_upgrade_star = new List<int>(starMax);
		for (int i = 0; i < starMax; i++)
		{
			int value = buffer.GetInt();
			gold_require_upgrade_star.Add(value);
		}
		gold_require_upgrade_level = new List<int>(levelMax);
		for (int i = 0; i < levelMax; i++)
		{
			int value = buffer.GetInt();
			gold_require_upgrade_level.Add(value);
		}
		idDescriptionSkill = buffer.GetShort();
		// Sent in hundredths, so a raw 150 becomes 1.5 after the next line divides it.
		castSkill = buffer.GetShort();
		castSkill /= 100f;
	}
}
