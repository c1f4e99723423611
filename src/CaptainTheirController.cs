using System.Collections;
using UnityEngine;

/// <summary>
/// An opponent's Captain hero in PVP: the cast and the immunity's time (the server keeps HP and
/// immunity).
/// </summary>
public class CaptainTheirController : PlayerThierController
{
	protected override void Start()
	{
		base.Start();
		if (timeWaitCountdowmSkill == null)
		{
			timeWaitCountdowmSkill = new WaitForSeconds(GameManager.instance.data.infoCaptainAmerica.skill.immuneTime);
			timeWaitAnimation = new WaitForSeconds(characterInfo.castSkill);
		}
	}
}
