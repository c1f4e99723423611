using System.Collections;
using UnityEngine;

/// <summary>
/// An opponent's Wonder Woman hero in PVP: the cast and the rope's time (the server reports the stuns
/// it gives).
/// </summary>
public class WonderTheirController : PlayerThierController
{
	protected override void Start()
	{
		base.Start();
		if (timeWaitCountdowmSkill == null)
		{
			timeWaitCountdowmSkill = new WaitForSeconds(GameManager.instance.data.infoWonderWoman.skill.duration);
			timeWaitAnimation = new WaitForSeconds(characterInfo.castSkill);
		}
	}
}
