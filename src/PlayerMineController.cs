using System.Collections;
using UnityEngine;

/// <summary>
/// The local PVP hero: sends its moves and bombs to the server, shows the predicted bomb and plays
/// the skill the server confirms.
/// </summary>
public class PlayerMineController : PlayerBehavior
{
	protected WaitForSeconds timeWaitCountdowm;
	protected float timeLongSkill;

	protected override void Start()
	{
		base.Start();
	}

	public void StartCounDownReloadSkill()
	{
	}
}
