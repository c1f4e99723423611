/*
 * A mini-boss with a straight-line attack and a wall-building skill, chosen in ActionEnemy. The
 * special skill runs only when armed and while the boss stands on indexSkill; otherwise the normal
 * attack is tried. The normal attack picks one of four axis directions and collects up to
 * sizeAttackNormal cells along it from each start cell the map helpers give. After timed delays it
 * damages the player on those cells and clears their breakable elements. The special skill, usable
 * twice, puts walls on a set of cells from MiniBossHelper.GetListIndexAround, heavily damaging
 * anything standing there. Each attack clears enemyState.isMove, and its last coroutine restores
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HumanStone : MiniBoss
{
	public FxControlCastle fxControlCastle;

	public GameObject fxControlObj;

	/// <summary>
	/// Maximum steps taken from each start cell in GetListDestroy.
	/// </summary>
	public int sizeAttackNormal = 3;

	/// <summary>
	/// Number of walls built so far; SkillSpecial refuses once it exceeds 1, allowing two builds.
	/// </summary>
	private int countNumberActiveSkill;

	/// <summary>
	/// Passed to GetListIndexAround and advanced after each build.
	/// </summary>
	private int numberGetListWall;

	private Vector3 tempVector3DirAttackPlayer;

	/// <summary>
	/// Holds Euler angles, not a quaternion, for the turn tween in AttackNormal.
	/// </summary>
	private Vector3 tempDirQuaternion = Vector3.zero;

	private GameObject tmpOjectWall;

	private WaitForSeconds startBuildCastle = new WaitForSeconds(1f);

	private WaitForSeconds timeEnforceSKillNormal = new WaitForSeconds(0.3f);

	private List<int> listWall = new List<int>();

	private WaitForSeconds timeIEEnforceSkillSpecialAttackPlayer = new WaitForSeconds(1.3f);

	private WaitForSeconds timeIEFinishSkillNormal = new WaitForSeconds(1f);

	private WaitForSeconds timeIEFinshSkillSpecial = new WaitForSeconds(2f);

	/// <summary>
	/// Percent threshold for the off-goal direction roll in AttackNormal, replaced per level in
	/// SetInfoAI.
	/// </summary>
	private int rateAttackNormal = 50;

	public override void Init()
	{
		infoSkillSpecial = (EnemyAoe)characterInfo.infoEnemy.skill[1];
		infoSkillNormal = (EnemyAoe)characterInfo.infoEnemy.skill[0];
		// The delay arrays are indexed by characterInfo.power, so power must lie inside them.
		timeIECountSkillSpecial = new WaitForSeconds(infoSkillSpecial.delay[characterInfo.power]);
		timeIECountSkillNormal = new WaitForSeconds(infoSkillNormal.delay[characterInfo.power]);
		SetInfoAI();
		enemyState = new EnemyState();
		base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		mapControl = MainManage.instance.mapController;
		listGoals = new List<int>();
		aniControl.SetBool("isIdle", value: true);
		if (mapControl != null && mapControl.isIntializeMap)
		{
			indexCell = mapControl.GetIndexCellMiniBoss(base.transform.position);
			graphEnemy = new Graph(mapControl.mapMiniBoss, mapControl.rowsBoss, mapControl.columsBoss);
			searchPathAStar = new SearchPathAStarGoals(graphEnemy);
			enemyState.isMove = false;
			StartCoroutine(StartRunEnemy());
		}
		StartCoroutine(CountTimeSkillSpecial());
		MainManage.instance.campaignSceneManager.miniBoss = this;
		MainManage.instance.campaignSceneManager.isMapMiniBoss = true;
		// Replaces the prefab reference with a scene instance that stays hidden until the first
		// wall build. fxControlCastle is read from that instance.
		fxControlObj = UnityEngine.Object.Instantiate(fxControlObj, Vector3.zero, Quaternion.identity);
		fxControlObj.SetActive(value: false);
		fxControlCastle = fxControlObj.GetComponent<FxControlCastle>();
		isChangeDirectionByGoal = true;
		playerOffine = (PlayerOffline)MainManage.instance.player;
	}

	private IEnumerator StartRunEnemy()
	{
		// After timeStartRun, turns on moving and attacking and computes the first goals.
		yield return timeStartRun;
		SetAniMove();
		enemyState.isAttack = true;
		enemyState.isMove = true;
		GetIndexGoal();
	}

	protected override void GetIndexGoal()
	{
		listGoals.Clear();
		// While the special skill is armed the only goal is indexSkill, so the boss walks there.
		// Otherwise goals come from cells around the player with size 3.
		if (isAttackSkillSpecial)
		{
			listGoals.Add(indexSkill);
		}
		else
		{
			MiniBossHelper.GetListGoalCellAttackIceNormal(listGoals, playerOffine.indexCellPlayer, mapControl, 3);
		}
	}

	protected override void ActionEnemy()
	{
		SetIndexXY(indexCell, mapControl);
		SetUpRangerArea();
		isChangeDirectionByGoal = true;
		if (rangerAttack > 0 && IsFollowTarget(base.transform.position, playerOffine.transform.position, rangerAttack))
		{
			isFindPathTarget = true;
		}
		else if (rangerAttack == 0)
		{
			isFindPathTarget = true;
		}
		else if (rangerAttack == -1)
		{
			isFindPathTarget = false;
		}
		// Armed alone is not enough; the boss must already stand on indexSkill.
		if (isAttackSkillSpecial && indexCell == indexSkill)
		{
			SkillSpecial();
		}
		else
		{
			AttackNormal();
		}
	}

	public override void AttackNormal()
	{
		// Cooldown blocks the attack. On indexCellGoadAttack it always attacks; elsewhere it rolls
		// against rateAttack, which is 100 below half HP and 20–29 otherwise.
		SetRateAttack();
		if (!isAbleAttackSkillNormal)
		{
			isAttackSkillNormal = false;
		}
		else if (indexCell == indexCellGoadAttack)
		{
			isAttackSkillNormal = true;
		}
		else
		{
			isAttackSkillNormal = AiHelper.isRateLarger(rateAttack);
		}
		if (isAttackSkillNormal)
		{
			// On the goal cell the direction faces the player. Elsewhere a roll of 0–100 must
			// exceed rateAttackNormal, so with 30 the rolls 31–100 (70 of 101) ask MiniBossHelper
			// for a direction.
			if (indexCell == indexCellGoadAttack)
			{
				directionAttack = GetDirectionAttackPlayer(mapControl, indexCell, playerOffine.indexCellPlayer);
			}
			else
			{
				tempInt = UnityEngine.Random.Range(0, 101);
				if (tempInt > rateAttackNormal)
				{
					directionAttack = MiniBossHelper.GetDirectionAttack(indexCell, mapControl, this);
				}
			}
			// No direction found means no attack this turn; the boss keeps moving.
			if (directionAttack == Vector3.zero)
			{
				enemyState.isMove = true;
				return;
			}
			enemyState.isMove = false;
			isAbleAttackSkillNormal = false;
			StartCoroutine(CountTimeSkillNormal());
			SetAniIdle();
			SetDirectionObj(directionAttack);
			LeanTween.rotate(transCharacter.gameObject, tempDirQuaternion, 0.2f);
			// Target cells are fixed now from the map as it stands, before the delays.
			GetListDestroy(indexCell, mapControl, directionAttack);
			StartCoroutine(EnforceSkillNormal());
			// Reset after each attack so the next one starts without a direction.
			directionAttack = vectorZero;
		}
		else
		{
			enemyState.isMove = true;
		}
	}

	private IEnumerator EnforceSkillNormal()
	{
		// A 0.3 s turn before the animation. With EnforceDestroyObj's 1.3 s, damage lands 1.6 s
		// after the attack starts, and movement follows 1 s later.
		yield return timeEnforceSKillNormal;
		SoundManager.instance.PlayFxSound("StoneBreak");
		SetAniSkillNormal();
		StartCoroutine(EnforceDestroyObj());
	}

	private IEnumerator EnforceDestroyObj()
	{
		yield return timeIEEnforceSkillSpecialAttackPlayer;
		// For each listed cell, the player takes damage if standing on it, once per listing. Any
		// element there is hidden, dropped from listElement, its map value reset to 0 and the
		// mini-boss map updated.
		if (listDestroy.Count > 0)
		{
			for (int i = 0; i < listDestroy.Count; i++)
			{
				if (playerOffine.indexCellPlayer == listDestroy[i])
				{
					playerOffine.HP(infoSkillNormal.damage[characterInfo.power]);
				}
				if (mapControl.listElement[listDestroy[i]] != null)
				{
					mapControl.listElement[listDestroy[i]].SetActive(value: false);
					mapControl.listElement[listDestroy[i]] = null;
					mapControl.listNoteMap[listDestroy[i]].value = 0;
					mapControl.UpdateMapMiniBossWithExplosion(listDestroy[i]);
				}
			}
		}
		StartCoroutine(FinishSkillNormal());
	}

	private IEnumerator FinishSkillNormal()
	{
		yield return timeIEFinishSkillNormal;
		enemyState.isMove = true;
	}

	public void SetDirectionObj(Vector3 dir)
	{
		// Yaw per axis: forward 0, right 90, back 180 and left 270. Any other vector leaves the
		// previous angles unchanged.
		if (dir == Vector3.forward)
		{
			tempDirQuaternion.x = 0f;
			tempDirQuaternion.y = 0f;
			tempDirQuaternion.z = 0f;
		}
		if (dir == Vector3.back)
		{
			tempDirQuaternion.x = 0f;
			tempDirQuaternion.y = 180f;
			tempDirQuaternion.z = 0f;
		}
		if (dir == Vector3.left)
		{
			tempDirQuaternion.x = 0f;
			tempDirQuaternion.y = 270f;
			tempDirQuaternion.z = 0f;
		}
		if (dir == Vector3.right)
		{
			tempDirQuaternion.x = 0f;
			tempDirQuaternion.y = 90f;
			tempDirQuaternion.z = 0f;
		}
	}

	private void GetListDestroy(int indexMiniBoss, MapControl mapControl, Vector3 dir)
	{
		// The helper for the chosen direction fills mapControl.cellPlaceBombMiniBoss with start
		// cells. Each walk stops at a -1 neighbor, collects neighbors whose value is 4, 5 or 0,
		// and steps over other values without stopping.
		if (listDestroy.Count > 0)
		{
			listDestroy.RemoveRange(0, listDestroy.Count);
		}
		if (dir == Vector3.forward)
		{
			MiniBossHelper.GetIndexCellPlaceUp(mapControl, indexMiniBoss);
			for (int i = 0; i < mapControl.cellPlaceBombMiniBoss.Length; i++)
			{
				int indexCellUp = mapControl.cellPlaceBombMiniBoss[i];
				for (int j = 0; j < sizeAttackNormal; j++)
				{
					int valueNeighboorUp = AiHelper.GetValueNeighboorUp(indexCellUp, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
					if (valueNeighboorUp == -1)
					{
						break;
					}
					// One row up is minus columns, so with 15 columns cell 47 steps to 32. The
					// index moves before the add, so the neighbor cell is the one collected.
					indexCellUp -= mapControl.columns;
					if (valueNeighboorUp == 4 || valueNeighboorUp == 5 || valueNeighboorUp == 0)
					{
						listDestroy.Add(indexCellUp);
					}
				}
			}
		}
		if (dir == Vector3.back)
		{
			MiniBossHelper.GetIndexCellPlaceDown(mapControl, indexMiniBoss);
			for (int k = 0; k < mapControl.cellPlaceBombMiniBoss.Length; k++)
			{
				int indexCellDown = mapControl.cellPlaceBombMiniBoss[k];
				for (int l = 0; l < sizeAttackNormal; l++)
				{
					int valueNeighboorDown = AiHelper.GetValueNeighboorDown(indexCellDown, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
					if (valueNeighboorDown == -1)
					{
						break;
					}
					indexCellDown += mapControl.columns;
					if (valueNeighboorDown == 4 || valueNeighboorDown == 5 || valueNeighboorDown == 0)
					{
						listDestroy.Add(indexCellDown);
					}
				}
			}
		}
		if (dir == Vector3.right)
		{
			MiniBossHelper.GetIndexCellPlaceRight(mapControl, indexMiniBoss);
			for (int m = 0; m < mapControl.cellPlaceBombMiniBoss.Length; m++)
			{
				int indexCellRight = mapControl.cellPlaceBombMiniBoss[m];
				for (int n = 0; n < sizeAttackNormal; n++)
				{
					int valueNeighboorRight = AiHelper.GetValueNeighboorRight(indexCellRight, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
					if (valueNeighboorRight == -1)
					{
						break;
					}
					// Steps right along the row by adding one; left below subtracts one.
					indexCellRight++;
					if (valueNeighboorRight == 4 || valueNeighboorRight == 5 || valueNeighboorRight == 0)
					{
						listDestroy.Add(indexCellRight);
					}
				}
			}
		}
		// Left is handled last, so any other direction returns here.
		if (!(dir == Vector3.left))
		{
			return;
		}
		MiniBossHelper.GetIndexCellPlaceLeft(mapControl, indexMiniBoss);
		for (int indexStart = 0; indexStart < mapControl.cellPlaceBombMiniBoss.Length; indexStart++)
		{
			int indexCellLeft = mapControl.cellPlaceBombMiniBoss[indexStart];
			for (int step = 0; step < sizeAttackNormal; step++)
			{
				int valueNeighboorLeft = AiHelper.GetValueNeighboorLeft(indexCellLeft, mapControl.listNoteMap, mapControl.columns, mapControl.rows);
				if (valueNeighboorLeft == -1)
				{
					break;
				}
				indexCellLeft--;
				if (valueNeighboorLeft == 4 || valueNeighboorLeft == 5 || valueNeighboorLeft == 0)
				{
					listDestroy.Add(indexCellLeft);
				}
			}
		}
	}

	private Vector3 GetDirectionAttackPlayer(MapControl control, int indexMiniBoss, int indexPlayer)
	{
		// The offset runs from the player to the boss, so the candidate with the smallest dot
		// product points most toward the player. With the player at +x the offset is (-d,0,0), and
		// (1,0,0) scores -d. Ties keep the earlier entry.
		Vector3 result = directionalVectors[0];
		tempVector3DirAttackPlayer = mapControl.listPositionCellMiniboss[indexMiniBoss] - mapControl.listPositionCell[indexPlayer];
		float dotMin = Vector3.Dot(tempVector3DirAttackPlayer, result);
		for (int i = 1; i < directionalVectors.Length; i++)
		{
			float dot = Vector3.Dot(tempVector3DirAttackPlayer, directionalVectors[i]);
			if (dot < dotMin)
			{
				result = directionalVectors[i];
				dotMin = dot;
			}
		}
		// The result is flattened to the ground plane and normalized.
		Vector3 normalized = result;
		normalized.y = 0f;
		normalized.Normalize();
		tempVector3DirAttackPlayer = normalized;
		return tempVector3DirAttackPlayer;
	}

	public override void SkillSpecial()
	{
		enemyState.isMove = false;
		isAttackSkillSpecial = false;
		// At the limit the skill is disarmed and the timer is not restarted, so it stays off;
		// movement resumes at once.
		if (countNumberActiveSkill > 1)
		{
			enemyState.isMove = true;
			return;
		}
		SetAniSkillSpecial();
		// Fills listWall using the fixed arguments and the build counter.
		MiniBossHelper.GetListIndexAround(listWall, 11, 17, numberGetListWall);
		numberGetListWall++;
		countNumberActiveSkill++;
		StartCoroutine(BuildCastle());
		StartCoroutine(CountTimeSkillSpecial());
	}

	private IEnumerator BuildCastle()
	{
		// After 1 s, plays the effect. For each wall cell it hides a breakable element, heavily
		// damages the player, dragons and monsters standing there, and sets the map value to 1. It
		// then updates the mini-boss map and spawns a wall. Movement resumes 2 s after the loop.
		yield return startBuildCastle;
		SoundManager.instance.PlayFxSound("StoneBreak");
		fxControlCastle.StartFxBuildCasleFirst();
		fxControlObj.SetActive(value: true);
		for (int i = 0; i < listWall.Count; i++)
		{
			if (IsDestroy(listWall[i]))
			{
				mapControl.listElement[listWall[i]].SetActive(value: false);
			}
			if (listWall[i] == playerOffine.indexCellPlayer)
			{
				playerOffine.HP(10000f);
			}
			mapControl.listNoteMap[listWall[i]].value = 1;
			mapControl.SetMapMiniBoss(listWall[i]);
			tmpOjectWall = UnityEngine.Object.Instantiate(MainManage.instance.itemMap.GetElement(mapControl.typeMap, 1), mapControl.listPositionCell[listWall[i]], Quaternion.identity);
			// worldPositionStays false makes the cell position count as local to mapControl.
			tmpOjectWall.transform.SetParent(mapControl.transform, worldPositionStays: false);
			for (int j = 0; j < MainManage.instance.campaignSceneManager.listDragon.Count; j++)
			{
				if (MainManage.instance.campaignSceneManager.listDragon[j].indexCell == listWall[i])
				{
					MainManage.instance.campaignSceneManager.listDragon[j].HP(100000f);
				}
			}
			for (int k = 0; k < MainManage.instance.campaignSceneManager.listMonster.Count; k++)
			{
				if (MainManage.instance.campaignSceneManager.listMonster[k].indexCell == listWall[i])
				{
					MainManage.instance.campaignSceneManager.listMonster[k].HP(100000f);
				}
			}
		}
		StartCoroutine(FinishSkillSpecial());
	}

	private bool IsDestroy(int index)
	{
		// Only these values have their element hidden. On any other cell the existing element
		// stays, and a wall is still added.
		if (mapControl.listNoteMap[index].value == 4 || mapControl.listNoteMap[index].value == 5 || mapControl.listNoteMap[index].value == 2 || mapControl.listNoteMap[index].value == 3 || mapControl.listNoteMap[index].value == 100)
		{
			return true;
		}
		return false;
	}

	private IEnumerator FinishSkillSpecial()
	{
		yield return timeIEFinshSkillSpecial;
		enemyState.isMove = true;
	}

	private IEnumerator CountTimeSkillSpecial()
	{
		yield return timeIECountSkillSpecial;
		isAttackSkillSpecial = true;
	}

	public override void SetRateAttack()
	{
		// Below half HP the rate is 100. Otherwise the integer overload gives 20–29, since the
		// upper bound is excluded.
		if (characterInfo.hp < characterInfo.GetHPMax() * 0.5f)
		{
			rateAttack = 100;
		}
		else
		{
			rateAttack = UnityEngine.Random.Range(20, 30);
		}
	}

	public override void HP(float hp)
	{
		base.HP(hp);
		imgHP.fillAmount = characterInfo.hp / characterInfo.GetHPMax();
		// The isDie guard starts the death sequence only once.
		if (characterInfo.hp < 1f && !enemyState.isDie)
		{
			SetDie();
		}
	}

	public override void SetDie()
	{
		enemyState.isDie = true;
		enemyState.isMove = false;
		StartCoroutine(SetDieMiniBoss());
	}

	private IEnumerator SetDieMiniBoss()
	{
		// Victory fires 0.5 s after death, followed by the death animation; the boss is hidden 2 s
		// later.
		yield return new WaitForSeconds(0.5f);
		playerOffine.SetVitory();
		SetAniDie();
		yield return new WaitForSeconds(2f);
		base.gameObject.SetActive(value: false);
	}

	protected override void SetInfoAI()
	{
		rangerArea[0] = 0;
		rangerArea[1] = 16;
		rangerArea[2] = 0;
		rangerArea[3] = 16;
		UnityEngine.Debug.Log(levelAI + "lal coc cut gi day");
		// levelAI sets rateAttackNormal, where higher values mean fewer off-goal attacks pass the
		// roll, and rangerAttack. Only level 5 and above avoid danger. The default case leaves
		// rateAttackNormal unchanged.
		switch (levelAI)
		{
		case 0:
			rateAttackNormal = 20;
			rangerAttack = -1;
			isAutoAvoidDanger = false;
			isAutoUpRanger = true;
			break;
		case 1:
			rateAttackNormal = 20;
			rangerAttack = 2;
			isAutoAvoidDanger = false;
			isAutoUpRanger = true;
			break;
		case 2:
			rateAttackNormal = 30;
			rangerAttack = 3;
			isAutoAvoidDanger = false;
			isAutoUpRanger = true;
			break;
		case 3:
			rateAttackNormal = 30;
			rangerAttack = 4;
			isAutoAvoidDanger = false;
			isAutoUpRanger = true;
			break;
		case 4:
			rateAttackNormal = 40;
			rangerAttack = 5;
			isAutoAvoidDanger = false;
			isAutoUpRanger = true;
			break;
		case 5:
			rateAttackNormal = 50;
			rangerAttack = 6;
			isAutoAvoidDanger = true;
			isAutoUpRanger = true;
			break;
		default:
			rangerAttack = 6;
			isAutoAvoidDanger = true;
			isAutoUpRanger = true;
			break;
		}
	}
}
