/*
 * Start builds the skill's waits once, ProcessSkill turns on the skill look and the raised speed,
 * and DisableSkillIE turns both off after the wait.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The local default hero in PVP: its skill shows the skill look and raises its speed by speedUp
/// percent (up to its maximum) for the skill's duration.
/// </summary>
public class DefaultMineController : PlayerMineController
{
	private DataDefaultOffline dataSkillPlayer;

	protected override void Start()
	{
		base.Start();
		dataSkillPlayer = GetComponent<DataDefaultOffline>();
		if (timeWaitCountdowm == null)
		{
			timeWaitCountdowm = new WaitForSeconds(GameManager.instance.data.infoDefault.skill.duration);
			timeWaitAnimation = new WaitForSeconds(characterInfo.castSkill);
		}
	}

	protected override void ProcessSkill(WaitForSeconds waitSkill)
	{
		dataSkillPlayer.fxSkill.SetActive(true);
		// Slot 1 gets the skill material; the whole array is assigned back, since setting
		// materials is what applies it to the renderer.
		publicController.listMatSkill[1] = publicController.listPrefabMatSkill[1];
		publicController.skinnedMessPlayer.materials = publicController.listMatSkill;
		// Example: speedUp 50 and speed 4 give (0.5 + 1) × 4 = 6, then capped at GetSpeedMax.
		characterInfo.speedForSkill = (GameManager.instance.data.infoDefault.skill.speedUp / 100f + 1f) * characterInfo.speed;
		if (characterInfo.speedForSkill > characterInfo.GetSpeedMax())
		{
			characterInfo.speedForSkill = characterInfo.GetSpeedMax();
		}
		// Stopping the running countdown keeps an earlier cast from ending this boost early.
		if (skillCountDownIE != null)
		{
			StopCoroutine(skillCountDownIE);
		}
		skillCountDownIE = DisableSkillIE(waitSkill);
		StartCoroutine(skillCountDownIE);
	}

	protected override IEnumerator DisableSkillIE(WaitForSeconds waitSkill)
	{
		yield return waitSkill;
		// listPrefabMatSkill[0] is the look outside the skill.
		publicController.listMatSkill[1] = publicController.listPrefabMatSkill[0];
		publicController.skinnedMessPlayer.materials = publicController.listMatSkill;
		dataSkillPlayer.fxSkill.SetActive(false);
		characterInfo.speedForSkill = 0;
		aniController.SetAniSkillEnd();
	}
}
