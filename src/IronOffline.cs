using System.Collections;
using UnityEngine;

/// <summary>
/// The Iron hero in campaign and PVE: for the skill's duration its bombs reach attackRange, its
/// speed rises by speedUp percent (up to its maximum) and it flies through walls.
/// </summary>
public class IronOffline : PlayerOffline
{
	private WaitForSeconds timeAnimation;
	private WaitForSeconds timeDuration;
	private IEnumerator skillIE;
	private int rangeBeforeSkill;

	public override void Skill()
	{
		if (timeAnimation == null)
		{
			timeAnimation = new WaitForSeconds(characterInfo.castSkill);
			timeDuration = new WaitForSeconds(GameManager.instance.data.infoIronMan.skill.duration);
		}
		if (skillIE != null)
		{
			StopCoroutine(skillIE);
			EndSkill();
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
		rangeBeforeSkill = characterInfo.rangeBombExplosion;
		characterInfo.rangeBombExplosion = GameManager.instance.data.infoIronMan.skill.attackRange;
		characterInfo.speedForSkill = (GameManager.instance.data.infoIronMan.skill.speedUp / 100f + 1f) * characterInfo.speed;
		if (characterInfo.speedForSkill > characterInfo.GetSpeedMax())
		{
			characterInfo.speedForSkill = characterInfo.GetSpeedMax();
		}
		playerState.isUseSkillThroughWall = true;
		yield return timeDuration;
		EndSkill();
		skillIE = null;
	}

	private void EndSkill()
	{
		if (!playerState.isUseSkillThroughWall)
		{
			return;
		}
		characterInfo.rangeBombExplosion = rangeBeforeSkill;
		characterInfo.speedForSkill = 0;
		playerState.isUseSkillThroughWall = false;
		aniController.SetAniSkillEnd();
	}
}
