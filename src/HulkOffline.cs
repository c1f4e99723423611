using System.Collections;
using UnityEngine;

/// <summary>
/// The Hulk hero in campaign and PVE: for the skill's duration it runs speedBonus percent faster,
/// walks into breakable elements (MoveController lets it) and smashes each one it reaches.
/// </summary>
public class HulkOffline : PlayerOffline
{
	public DataHulkOffline dataPlayerOffline;
	private WaitForSeconds timeAnimation;
	private WaitForSeconds timeDuration;
	private IEnumerator skillIE;

	public override void Awake()
	{
		dataPlayerOffline = GetComponent<DataHulkOffline>();
		base.Awake();
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		if (playerState.isSkillHulk && indexCellPlayer >= 0 && indexCellPlayer < mapControl.listNoteMap.Length && AiHelper.IsElement(mapControl.listNoteMap[indexCellPlayer].value))
		{
			BreakElement(indexCellPlayer);
		}
	}

	/// <summary>
	/// Breaks the element as a bomb would: hidden, its drop spawned, the cell empty.
	/// </summary>
	private void BreakElement(int cell)
	{
		if (mapControl.listElement[cell] != null)
		{
			mapControl.listElement[cell].SetActive(false);
		}
		if (mapControl.listItemMap[cell] > 0)
		{
			MainManage.instance.poolManager.SpawnItem(mapControl.listPositionCell[cell], mapControl.listItemMap[cell] - 1);
			mapControl.listItemAppear.Add(cell);
		}
		mapControl.listNoteMap[cell].value = 0;
		SoundManager.instance.PlayFxSound("BreakObstacle");
	}

	public override void Skill()
	{
		if (timeAnimation == null)
		{
			timeAnimation = new WaitForSeconds(GameManager.instance.data.infoHulk.castSkill);
			timeDuration = new WaitForSeconds(GameManager.instance.data.infoHulk.skill.duration);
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
		if (dataPlayerOffline != null)
		{
			dataPlayerOffline.fxSkill.SetActive(true);
		}
		characterInfo.speedForSkill = characterInfo.speed * (1f + GameManager.instance.data.infoHulk.skill.speedBonus / 100f);
		playerState.isSkillHulk = true;
		yield return timeDuration;
		playerState.isSkillHulk = false;
		characterInfo.speedForSkill = 0;
		if (dataPlayerOffline != null)
		{
			dataPlayerOffline.fxSkill.SetActive(false);
		}
		aniController.SetAniSkillEnd();
	}
}
