/*
 * Skill restarts StartSkill, which holds isUseSkill for the cast time, then shows the effect and
 * raised speed for the duration, then clears both.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The default hero in campaign and PVE: its skill raises its speed by speedUp percent (up to its
/// maximum) for the skill's duration.
/// </summary>
public class DefaultOffline : PlayerOffline
{
	public DataDefaultOffline dataPlayerOffline;
	private WaitForSeconds timeAnimation;
	private WaitForSeconds timeDuration;
	private IEnumerator skillIE;

	public override void Awake()
	{
		dataPlayerOffline = GetComponent<DataDefaultOffline>();
		base.Awake();
	}

	public override void Skill()
	{
		// Both waits are built on the first cast and reused; checking timeAnimation covers both
		// because they are set together.
		if (timeAnimation == null)
		{
			timeAnimation = new WaitForSeconds(characterInfo.castSkill);
			timeDuration = new WaitForSeconds(GameManager.instance.data.infoDefault.skill.duration);
		}
		// A new cast stops the running one, so the old wait cannot clear the new boost early.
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
		// GetComponent in Awake may find no DataDefaultOffline, so the effect is skipped then.
		if (dataPlayerOffline != null)
		{
			dataPlayerOffline.fxSkill.SetActive(true);
		}
		characterInfo.speedForSkill = (GameManager.instance.data.infoDefault.skill.speedUp / 100f + 1f) * characterInfo.speed;
		if (characterInfo.speedForSkill > characterInfo.GetSpeedMax())
		{
			characterInfo.speedForSkill = characterInfo.GetSpeedMax();
		}
		yield return timeDuration;
		characterInfo.speedForSkill = 0;
		if (dataPlayerOffline != null)
		{
			dataPlayerOffline.fxSkill.SetActive(false);
		}
		aniController.SetAniSkillEnd();
	}
}
