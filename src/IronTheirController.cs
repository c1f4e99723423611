/*
 * Runs a skill that swaps in the skill material, replaces the bomb explosion range with the
 * skill's attack range and raises speed up to the character maximum. A coroutine restores the
 * material, speed and range after the duration and ends the skill animation.
 */
using UnityEngine;
using System.Collections;

public class IronTheirController:PlayerThierController
{
	private int tempint;

	protected override void Start ()
	{
		base.Start ();
		if (this.timeWaitCountdowmSkill == null) {
			this.timeWaitCountdowmSkill = new WaitForSeconds(GameManager.instance.data.infoIronMan.skill.duration);

			timeWaitAnimation = new WaitForSeconds(this.characterInfo.castSkill);

		}

	}

	protected override void ProcessSkill (WaitForSeconds waitSkill)
	{
		publicController.listMatSkill[1]=publicController.listPrefabMatSkill[1];
		publicController.skinnedMessPlayer.materials = publicController.listMatSkill;
		// The normal range is saved only when no saved value is pending (0), so a recast while
		// boosted does not save the boosted range.
		if (rangeBombExplosionTemp == 0) {
			rangeBombExplosionTemp=this.characterInfo.rangeBombExplosion;
		}
		this.characterInfo.rangeBombExplosion = GameManager.instance.data.infoIronMan.skill.attackRange;
		this.characterInfo.speedForSkill = ((GameManager.instance.data.infoIronMan.skill.speedUp/100)+1)*this.characterInfo.speed;
		if (this.characterInfo.speedForSkill > this.characterInfo.GetSpeedMax ()) {
			this.characterInfo.speedForSkill = this.characterInfo.GetSpeedMax ();
		}

		// A recast cancels the old timer; the saved normal range is kept, so the restore
		// returns the normal value.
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
		this.characterInfo.speedForSkill =0;
		this.characterInfo.rangeBombExplosion =rangeBombExplosionTemp ;
		// Resetting the saved range to 0 lets the next cast save the current normal range again.
		rangeBombExplosionTemp = 0;
		this.aniController.SetAniSkillEnd ();
	}


}
