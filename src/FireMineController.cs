using System.Collections;
using UnityEngine;

/// <summary>
/// The local Human Torch hero in PVP: the cast and the burn's duration (the server applies the
/// burn's damage).
/// </summary>
public class FireMineController : PlayerMineController
{
	protected override void Start()
	{
		base.Start();
		if (timeWaitCountdowm == null)
		{
			timeWaitCountdowm = new WaitForSeconds(GameManager.instance.data.infoHumanTorch.skill.duration);
			timeWaitAnimation = new WaitForSeconds(characterInfo.castSkill);
		}
	}
}
