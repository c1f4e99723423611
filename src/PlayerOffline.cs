using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The campaign and PVE hero: moves each physics step through MoveController, places its own
/// bombs, wins with SetVitory and loses when its HP runs out.
/// </summary>
public class PlayerOffline : PlayerBehavior
{
	public List<Enemy> listMonster;
	public List<Dragon> listDragon;
	public List<PlayerBehavior> listPVE;

	public override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
	}

	public override void PlaceBomb()
	{
	}

	public override void Move(Vector3 direct)
	{
		base.Move(direct);
	}

	public override void Skill()
	{
	}

	public override void HP(float hp)
	{
	}

	public override void AddHp(float hp)
	{
	}

	public void SetVitory()
	{
	}

	public void ExplosionBombTimer()
	{
	}
}
