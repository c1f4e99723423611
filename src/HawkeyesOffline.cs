using System.Collections;
using UnityEngine;

/// <summary>
/// The Hawkeyes hero in campaign and PVE: its skill shoots an arrow along the hero's heading; it
/// flies over free cells and hits the first enemy in its way (dmg times the hero's damage), or
/// stops at the first blocked cell.
/// </summary>
public class HawkeyesOffline : PlayerOffline
{
	public DataHawkeyesOffline dataSkill;
	private WaitForSeconds timeAnimation;
	private Transform arrowTrans;
	private Vector3 dirArrow;
	private bool isMoveArrow;
	private int indexArrow;

	public override void Awake()
	{
		dataSkill = GetComponent<DataHawkeyesOffline>();
		dataSkill.InitSkill();
		arrowTrans = dataSkill.skillHawkeyes.transform;
		base.Awake();
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		if (!isMoveArrow)
		{
			return;
		}
		arrowTrans.position += dirArrow * GameManager.instance.data.infoHawkeyes.skill.speed * Time.fixedDeltaTime;
		int cell = mapControl.GetIndexCell(arrowTrans.position);
		if (cell == indexArrow)
		{
			return;
		}
		indexArrow = cell;
		if (HitEnemy(cell) || IsBlocked(mapControl.GetIndexCell(mapControl.listPositionCell[cell] + dirArrow * 0.4f), cell))
		{
			StopArrow();
		}
	}

	private bool HitEnemy(int cell)
	{
		if (listMonster == null)
		{
			return false;
		}
		for (int i = listMonster.Count - 1; i >= 0; i--)
		{
			Enemy enemy = listMonster[i];
			if (!enemy.enemyState.isDie && mapControl.GetIndexCell(enemy.transform.position) == cell)
			{
				enemy.HP(characterInfo.damage * GameManager.instance.data.infoHawkeyes.skill.dmg);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The next cell is off the board (the index wraps a row) or holds anything but free ground.
	/// </summary>
	private bool IsBlocked(int cellNext, int cell)
	{
		if (cellNext < 0 || cellNext >= mapControl.listNoteMap.Length)
		{
			return true;
		}
		if (dirArrow.x != 0 && cellNext / mapControl.columns != cell / mapControl.columns)
		{
			return true;
		}
		int value = mapControl.listNoteMap[cellNext].value;
		return value != 0 && value != -7;
	}

	private void StopArrow()
	{
		isMoveArrow = false;
		dataSkill.skillHawkeyes.SetActive(false);
		dataSkill.fxUseSkill.SetActive(false);
	}

	public override void Skill()
	{
		if (timeAnimation == null)
		{
			timeAnimation = new WaitForSeconds(characterInfo.castSkill);
		}
		StartCoroutine(StartSkill());
	}

	private IEnumerator StartSkill()
	{
		playerState.isUseSkill = true;
		AnimationSkill();
		dirArrow = moveController.directionRocket == Vector3.zero ? Vector3.forward : moveController.directionRocket;
		yield return timeAnimation;
		playerState.isUseSkill = false;
		dataSkill.fxUseSkill.SetActive(true);
		dataSkill.skillHawkeyes.SetActive(true);
		arrowTrans.position = point.position;
		arrowTrans.rotation = Quaternion.LookRotation(dirArrow);
		indexArrow = mapControl.GetIndexCell(arrowTrans.position);
		isMoveArrow = !IsBlocked(mapControl.GetIndexCell(mapControl.listPositionCell[indexArrow] + dirArrow * 0.4f), indexArrow);
		if (!isMoveArrow)
		{
			StopArrow();
		}
	}
}
