/*
 * Sets the skill duration and cast-delay waits from the Hulk data, and leaves the skill behaviour
 * to the base controller.
 */
using UnityEngine;

public class FireTheirController:PlayerThierController
{
	protected override void Start ()
	{
		base.Start ();
		if (this.timeWaitCountdowmSkill == null) {
			this.timeWaitCountdowmSkill = new WaitForSeconds(GameManager.instance.data.infoHulk.skill.duration);
			timeWaitAnimation = new WaitForSeconds(GameManager.instance.data.infoHulk.castSkill);
		}
	}

}
