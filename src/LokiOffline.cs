using System.Collections;
using UnityEngine;

/// <summary>
/// The Loki hero in campaign and PVE: its skill opens a gate on its cell for gateTime; an enemy
/// that walks into the gate is stunned for stunTime and hurt by gateDmg times the hero's damage.
/// </summary>
public class LokiOffline : PlayerOffline
{
	public DataLokiOffline dataSkillLoki;
	private FXSkillLoki fxSkillLoki;
	private WaitForSeconds timeAnimation;
	private IEnumerator skillIE;
	private int indexCellGate = -1;

	public override void Awake()
	{
		dataSkillLoki = GetComponent<DataLokiOffline>();
		base.Awake();
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		if (indexCellGate < 0 || listMonster == null)
		{
			return;
		}
		Loki skill = GameManager.instance.data.infoLoki.skill;
		for (int i = listMonster.Count - 1; i >= 0; i--)
		{
			Enemy enemy = listMonster[i];
			if (!enemy.enemyState.isDie && !enemy.enemyState.isStun && mapControl.GetIndexCell(enemy.transform.position) == indexCellGate)
			{
				enemy.StartCoroutine(enemy.Stun_SkillLoki(skill.stunTime));
				enemy.HP(characterInfo.damage * skill.gateDmg);
			}
		}
	}

	public override void Skill()
	{
		if (timeAnimation == null)
		{
			timeAnimation = new WaitForSeconds(characterInfo.castSkill);
			fxSkillLoki = Instantiate(dataSkillLoki.PerfabFXSkill).GetComponent<FXSkillLoki>();
			fxSkillLoki.InitFX();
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
		indexCellGate = indexCellPlayer;
		fxSkillLoki.transform.position = mapControl.listPositionCell[indexCellGate];
		fxSkillLoki.StartSKill();
		yield return timeAnimation;
		playerState.isUseSkill = false;
		yield return new WaitForSeconds(GameManager.instance.data.infoLoki.skill.gateTime - characterInfo.castSkill);
		indexCellGate = -1;
		fxSkillLoki.EndSKill();
	}
}
