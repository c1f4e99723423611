using System.Collections;
using UnityEngine;

/// <summary>
/// The local Captain hero in PVP: the cast and the immunity's time (the server keeps HP and
/// immunity).
/// </summary>
public class CaptainMineController : PlayerMineController
{
	protected override void Start()
	{
		base.Start();
		if (timeWaitCountdowm == null)
		{
			timeWaitCountdowm = new WaitForSeconds(GameManager.instance.data.infoCaptainAmerica.skill.immuneTime);
			timeWaitAnimation = new WaitForSeconds(characterInfo.castSkill);
		}
	}
}
