/*
 * Runs a speed-boost skill for a controlled character: ProcessSkill shows an effect, swaps in the
 * skill material and sets a boosted speed capped at the character maximum. A restartable coroutine
 * reverts all three when the configured duration ends.
 */
using UnityEngine;
using System.Collections;

public class DefaultTheirController: PlayerThierController
{
	private DataDefaultOffline dataSkillPlayer;


	protected override void Start ()
	{
		base.Start ();
		this.dataSkillPlayer = this.GetComponent<DataDefaultOffline>();
		if (this.timeWaitCountdowmSkill == null) {
			// The waits are created only when no countdown wait exists yet, so later casts reuse
			// the same wait objects.
			this.timeWaitCountdowmSkill = new WaitForSeconds(GameManager.instance.data.infoDefault.skill.duration);
			timeWaitAnimation = new WaitForSeconds(this.characterInfo.castSkill);
		}
	}

	protected override void ProcessSkill (WaitForSeconds waitSkill)
	{
		dataSkillPlayer.fxSkill.SetActive (true);
		publicController.listMatSkill[1]=publicController.listPrefabMatSkill[1];
		// The array is assigned as a whole because Unity applies renderer materials only when the
		// property is set.
		publicController.skinnedMessPlayer.materials = publicController.listMatSkill;
		this.characterInfo.speedForSkill = ((GameManager.instance.data.infoDefault.skill.speedUp/100)+1)*this.characterInfo.speed;
		if (this.characterInfo.speedForSkill > this.characterInfo.GetSpeedMax ()) {
			this.characterInfo.speedForSkill = this.characterInfo.GetSpeedMax ();
		}

		if (this.skillCountDownIE != null) {
			this.StopCoroutine (this.skillCountDownIE);
		}
		this.skillCountDownIE = this.DisableSkillIE (waitSkill);
		this.StartCoroutine (this.skillCountDownIE);

	}
	protected override IEnumerator DisableSkillIE (WaitForSeconds waitSkill)
	{
		yield return waitSkill;
		publicController.listMatSkill[1]=publicController.listPrefabMatSkill[0];

		publicController.skinnedMessPlayer.materials = publicController.listMatSkill;
		this.dataSkillPlayer.fxSkill.SetActive (false);
		this.characterInfo.speedForSkill = 0;
	}
}
