using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Human Torch hero in campaign and PVE: for the skill's duration it burns every enemy within
/// range cells of it, damage each delay (the server sends delay in hundredths of a second).
/// </summary>
public class HumanTouchOffline : PlayerOffline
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
		HumanTorch skill = GameManager.instance.data.infoHumanTorch.skill;
		WaitForSeconds waitBurn = new WaitForSeconds(skill.delay / 100f);
		float timeEnd = Time.time + skill.duration;
		while (Time.time < timeEnd)
		{
			Burn(listMonster, skill.range, skill.damage);
			yield return waitBurn;
		}
		aniController.SetAniSkillEnd();
	}

	private void Burn<T>(List<T> listEnemy, int range, float damage) where T : Enemy
	{
		if (listEnemy == null)
		{
			return;
		}
		int column = indexCellPlayer % mapControl.columns;
		int row = indexCellPlayer / mapControl.columns;
		for (int i = listEnemy.Count - 1; i >= 0; i--)
		{
			Enemy enemy = listEnemy[i];
			int cell = mapControl.GetIndexCell(enemy.transform.position);
			if (!enemy.enemyState.isDie && Mathf.Abs(cell % mapControl.columns - column) + Mathf.Abs(cell / mapControl.columns - row) <= range)
			{
				enemy.HP(damage);
			}
		}
	}
}
