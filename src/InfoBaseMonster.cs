/*
 * Serializable holder of one monster's base combat stats, with no logic.
 */
using System;

[Serializable]
public class InfoBaseMonster
{
	public int monsterID;

	public float damage;

	public float hp;

	public float speed;

	public float timeBombExplosion;

	public int rangeBombExplosion;

	public int quantityBomb;
}
