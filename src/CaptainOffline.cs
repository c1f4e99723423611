using System.Collections;
using UnityEngine;

/// <summary>
/// The Captain hero in campaign and PVE: its skill heals regen percent of its max HP and makes it
/// immune for immuneTime.
/// </summary>
public class CaptainOffline : PlayerOffline
{
	private WaitForSeconds timeAnimation;
	private IEnumerator skillIE;

	public override void Skill()
	{
		if (timeAnimation == null)
		{
			timeAnimation = new WaitForSeconds(characterInfo.castSkill);
		}
		if (skillIE != null)
		{
			StopCoroutine(skillIE);
		}
		skillIE = StartSkill();
		StartCoroutine(skillIE);
	}

	private IEnumerator StartSkill()
	{
		playerState.isUseSkill = true;
		AnimationSkill();
		yield return timeAnimation;
		playerState.isUseSkill = false;
		AddHp(characterInfo.GetHPMax() * GameManager.instance.data.infoCaptainAmerica.skill.regen / 100f);
		characterInfo.isNeverDie = true;
		yield return new WaitForSeconds(GameManager.instance.data.infoCaptainAmerica.skill.immuneTime);
		characterInfo.isNeverDie = false;
		aniController.SetAniSkillEnd();
	}
}
