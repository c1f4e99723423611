using System.Collections;
using UnityEngine;

/// <summary>
/// The local Wonder Woman hero in PVP: the cast and the rope's time (the server reports the stuns
/// it gives).
/// </summary>
public class WonderMineController : PlayerMineController
{
	protected override void Start()
	{
		base.Start();
		if (timeWaitCountdowm == null)
		{
			timeWaitCountdowm = new WaitForSeconds(GameManager.instance.data.infoWonderWoman.skill.duration);
			timeWaitAnimation = new WaitForSeconds(characterInfo.castSkill);
		}
	}
}
