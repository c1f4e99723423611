using System.Collections;
using UnityEngine;

/// <summary>
/// The local Wolverine hero in PVP: its skill shows the skill look and heals regen percent of its
/// max HP (the server keeps the true HP) for immuneTime.
/// </summary>
public class WolfMineController : PlayerMineController
{
	private DataWolverinOffline dataSkill;

	protected override void Start()
	{
		base.Start();
		dataSkill = GetComponent<DataWolverinOffline>();
		if (timeWaitCountdowm == null)
		{
			timeWaitCountdowm = new WaitForSeconds(GameManager.instance.data.infoWolverine.skill.immuneTime);
			timeWaitAnimation = new WaitForSeconds(characterInfo.castSkill);
		}
	}

	protected override void ProcessSkill(WaitForSeconds waitSkill)
	{
		dataSkill.fxSkill.SetActive(true);
		publicController.listMatSkill[1] = publicController.listPrefabMatSkill[1];
		publicController.skinnedMessPlayer.materials = publicController.listMatSkill;
		AddHp(characterInfo.GetHPMax() * GameManager.instance.data.infoWolverine.skill.regen / 100f);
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
		publicController.listMatSkill[1] = publicController.listPrefabMatSkill[0];
		publicController.skinnedMessPlayer.materials = publicController.listMatSkill;
		dataSkill.fxSkill.SetActive(false);
	}
}
