/*
 * Runs a speed-boost skill: ProcessSkill shows an effect, swaps in the skill material and raises
 * speed. A restartable coroutine reverts these changes after the configured duration and signals
 * the skill animation to end.
 */
using UnityEngine;
using System.Collections;

public class HulkTheirController:PlayerThierController
{
	public DataHulkOffline dataPlayerSkin;


	private int tempInt;
	protected override void Start ()
	{
		this.dataPlayerSkin = GetComponent<DataHulkOffline> ();
		base.Start ();
		if (this.timeWaitCountdowmSkill == null) {
			this.timeWaitCountdowmSkill = new WaitForSeconds(GameManager.instance.data.infoHulk.skill.duration);
			timeWaitAnimation = new WaitForSeconds(GameManager.instance.data.infoHulk.castSkill);
		}
	}

	protected override void ProcessSkill (WaitForSeconds waitSkill)
	{
		dataPlayerSkin.fxSkill.SetActive (true);
		publicController.listMatSkill[1]=publicController.listPrefabMatSkill[1];
		publicController.skinnedMessPlayer.materials = publicController.listMatSkill;
		// speedBonus is a percentage divided as a float, so a speed of 4 with a bonus of 50 gives
		// 4 × 1.5 = 6.
		this.characterInfo.speedForSkill = this.characterInfo.speed*(1+GameManager.instance.data.infoHulk.skill.speedBonus/100f);
		// Stopping the old timer keeps an earlier cast from ending a recast early.
		if (this.skillCountDownIE != null) {
			this.StopCoroutine (this.skillCountDownIE);
		}
		this.skillCountDownIE = this.DisableSkillIE (waitSkill);
		this.StartCoroutine (this.skillCountDownIE);
	}


	protected override IEnumerator DisableSkillIE (WaitForSeconds waitSkill)
	{
		yield return waitSkill;
		dataPlayerSkin.fxSkill.SetActive (false);
		publicController.listMatSkill[1]=publicController.listPrefabMatSkill[0];
		publicController.skinnedMessPlayer.materials = publicController.listMatSkill;
		this.characterInfo.speedForSkill = 0;
		this.aniController.SetAniSkillEnd ();
	}

}
