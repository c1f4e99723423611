/*
 * A mini-boss that either throws a bomb onto the player's cell or sets off a short-range blast
 * around itself, choosing between them in ActionEnemy. Init reads the two skill records for the
 * current power level and, when the map is ready, builds the pathfinding graph. It also starts two
 * timers: one that enables movement and picks goal cells next to the player, and one that arms the
 * bomb throw. Each attack clears enemyState.isMove, and a chain of timed coroutines sets it back
 * to true at the end. The throw keeps its target cell and bomb in shared fields, and the later
 * coroutines of the chain read them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClayControl : MiniBoss
{
	public GameObject fxSkillNormal;

	public GameObject fxSkillSpecial;

	public Transform objPointStart;

	public GameObject preFabBomb;

	/// <summary>
	/// Target cell of the current throw. It is set before SkillSpecial runs and read by both throw
	/// coroutines and by ThrowBombMoveToEnd.
	/// </summary>
	private int indexPlaceBomb;

	private GameObject objTemp;

	/// <summary>
	/// The bomb being thrown. Only one is tracked, so a new SkillSpecial call replaces it.
	/// </summary>
	private BombEnemy bombEnemy;

	private Quaternion rotationPlayer;

	/// <summary>
	/// Scratch list handed to MiniBossHelper with listGoals. Both are cleared on every
	/// GetIndexGoal.
	/// </summary>
	private List<int> tempListMid = new List<int>();

	/// <summary>
	/// Apex of the throw arc, filled by GetPointBetween.
	/// </summary>
	private Vector3 pointBetween = Vector3.zero;

	private Vector3 pointEnd = Vector3.zero;

	private Vector3 tempVector3 = Vector3.zero;

	/// <summary>
	/// World distance counted as one cell by IsInRanger, so size 3 gives a radius of 1.68 and size
	/// 4 gives 2.24.
	/// </summary>
	private float rangerCell = 0.56f;

	private WaitForSeconds timeIEStartThrowBomb = new WaitForSeconds(0.6f);

	private float pointTop = 8f;

	private float timeMoveToTop = 0.2f;

	/// <summary>
	/// Used by the normal skill as the delay before its blast damage is applied.
	/// </summary>
	private WaitForSeconds timeIEEnforceSkillSpecialAttackPlayer = new WaitForSeconds(1.1f);

	private WaitForSeconds timeIEFinishSkillNormal = new WaitForSeconds(1f);

	private WaitForSeconds timeIEFinshSkillSpecial = new WaitForSeconds(1.3f);

	public override void Init()
	{
		enemyState = new EnemyState();
		// skill[0] and skill[1] must hold these types, or the casts throw InvalidCastException.
		infoSkillNormal = (EnemyAoe)characterInfo.infoEnemy.skill[0];
		infoSkillPlaceBombSpecial = (EnemyPlaceBoom)characterInfo.infoEnemy.skill[1];
		// The delay arrays are indexed by characterInfo.power, so power must lie inside them.
		timeIECountSkillSpecial = new WaitForSeconds(infoSkillPlaceBombSpecial.delay[characterInfo.power]);
		timeIECountSkillNormal = new WaitForSeconds(infoSkillNormal.delay[characterInfo.power]);
		enemyState.isMove = false;
		SetInfoAI();
		enemyState = new EnemyState();
		base.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		mapControl = MainManage.instance.mapController;
		listGoals = new List<int>();
		isMiniBoss = true;
		aniControl.SetBool("isIdle", value: true);
		// Pathfinding and the start coroutine are set up only on an initialized map. The
		// special-skill timer below starts either way.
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
		isChangeDirectionByGoal = true;
		// The player must be a PlayerOffline, or this cast throws.
		playerOffine = (PlayerOffline)MainManage.instance.player;
		MainManage.instance.campaignSceneManager.isMapMiniBoss = true;
	}

	private IEnumerator StartRunEnemy()
	{
		// After timeStartRun, turns on moving and attacking, computes the first goals and fixes
		// speed at 0.6.
		yield return timeStartRun;
		SetAniMove();
		enemyState.isAttack = true;
		enemyState.isMove = true;
		GetIndexGoal();
		characterInfo.speed = 0.6f;
	}

	protected override void ActionEnemy()
	{
		// Movement is cleared first. Every branch below either sets it back at once or starts a
		// skill whose last coroutine restores it.
		enemyState.isMove = false;
		isChangeDirectionByGoal = true;
		SetIndexXY(indexCell, mapControl);
		SetUpRangerArea();
		isChangeDirectionByGoal = true;
		// A positive rangerAttack follows the player only within that range, 0 always follows and
		// -1 never does. SetInfoAI uses 0.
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
		// The bomb is thrown only once the timer has armed it and the player is at least 4 cells
		// (2.24 units) away. Otherwise the blast is tried.
		if (isAttackSkillSpecial && !IsInRanger(base.transform.position, playerOffine.transform.position, 4) && isAttackSkillSpecial)
		{
			// On any of these cell values no bomb is placed and the boss resumes moving. The skill
			// stays armed for a later call.
			if (mapControl.listNoteMap[playerOffine.indexCellPlayer].value == 38 || mapControl.listNoteMap[playerOffine.indexCellPlayer].value == 39 || mapControl.listNoteMap[playerOffine.indexCellPlayer].value == 41 || mapControl.listNoteMap[playerOffine.indexCellPlayer].value == 42 || mapControl.listNoteMap[playerOffine.indexCellPlayer].value == 43 || mapControl.listNoteMap[playerOffine.indexCellPlayer].value == 40 || mapControl.listNoteMap[playerOffine.indexCellPlayer].value == 2 || mapControl.listNoteMap[playerOffine.indexCellPlayer].value == 100)
			{
				enemyState.isMove = true;
				return;
			}
			// The target is fixed now, so the bomb lands here even if the player moves during the
			// throw.
			indexPlaceBomb = playerOffine.indexCellPlayer;
			SkillSpecial();
		}
		else
		{
			AttackNormal();
		}
	}

	public override void AttackNormal()
	{
		// The blast happens only when off cooldown and while standing on indexCellGoadAttack.
		// Every other case just keeps moving.
		if (isAbleAttackSkillNormal)
		{
			if (indexCell == indexCellGoadAttack)
			{
				isAbleAttackSkillNormal = false;
				StartCoroutine(CountTimeSkillNormal());
				SetAniIdle();
				SetAniSkillNormal();
				SetOnFxSkillNormal();
				StartCoroutine(EnforceDestroyObj());
			}
			else
			{
				enemyState.isMove = true;
			}
		}
		else
		{
			enemyState.isMove = true;
		}
	}

	private IEnumerator EnforceDestroyObj()
	{
		// After 1.1 s the player is hit only if still within 3 cells (under 1.68 units) at that
		// moment. Movement resumes 1 s later.
		yield return timeIEEnforceSkillSpecialAttackPlayer;
		SoundManager.instance.PlayFxSound("Blast");
		if (IsInRanger(base.transform.position, playerOffine.transform.position, 3))
		{
			playerOffine.HP(infoSkillNormal.damage[characterInfo.power]);
		}
		StartCoroutine(FinishSkillNormal());
	}

	private IEnumerator FinishSkillNormal()
	{
		yield return timeIEFinishSkillNormal;
		enemyState.isMove = true;
	}

	private bool IsInRanger(Vector3 posMiniBoss, Vector3 posPlayer, int size)
	{
		// Strict straight-line test in world units. A player 1.5 away passes for size 3 (1.68) but
		// 2.3 away fails for size 4 (2.24).
		tempVector3 = posMiniBoss - posPlayer;
		if (tempVector3.magnitude < rangerCell * size)
		{
			return true;
		}
		return false;
	}

	protected override void GetIndexGoal()
	{
		// Old goals are dropped each call. If the player has no usable neighbor, listGoals stays
		// empty.
		listGoals.Clear();
		tempListMid.Clear();
		tempInt = GetIndexAttacked(MainManage.instance.player.indexCellPlayer, mapControl);
		if (tempInt != -1)
		{
			MiniBossHelper.GetListCellAbleAttack(tempListMid, listGoals, mapControl, tempInt, 3);
		}
	}

	private int GetIndexAttacked(int indexPlayer, MapControl mapControl)
	{
		// Returns the first entry that is not -1, so the order of GetIndexConnectNormal decides
		// which neighbor is used. It returns -1 when all entries are -1.
		int[] indexConnectNormal = mapControl.GetIndexConnectNormal(indexPlayer);
		for (int i = 0; i < indexConnectNormal.Length; i++)
		{
			if (indexConnectNormal[i] != -1)
			{
				return indexConnectNormal[i];
			}
		}
		return -1;
	}

	public override void SkillSpecial()
	{
		// Stops, disarms the skill and turns to the player. It then prepares an inactive bomb with
		// the skill's radius for this power, a 4 s fuse and the boss's own damage.
		enemyState.isMove = false;
		isAttackSkillSpecial = false;
		LookAtPlayer(playerOffine.transform.position);
		SetAniSkillSpecial();
		SetOnFxSkillSpecial();
		bombEnemy = SpawnBomb(TypeBomb.BOMB_ENEMY_NORMAL);
		bombEnemy.player = this;
		bombEnemy.sizeExplosion = infoSkillPlaceBombSpecial.radius[characterInfo.power];
		bombEnemy.timeExplosion = 4f;
		bombEnemy.damage = characterInfo.damage;
		bombEnemy.typeBomb = TypeBomb.BOMB_ENEMY_NORMAL;
		characterInfo.tempQuantityBomb++;
		// The throw itself runs in EnForceSkillSpecial; the bomb's fuse setup is left to SetBomb.
		bombEnemy.SetBomb(0);
		StartCoroutine(CountTimeSkillSpecial());
		StartCoroutine(EnForceSkillSpecial());
		StartCoroutine(CountTimeSkillSpecial());
	}

	private IEnumerator EnForceSkillSpecial()
	{
		// A 0.6 s wind-up, then the bomb appears at objPointStart and tweens to the apex in 0.2 s.
		yield return timeIEStartThrowBomb;
		SoundManager.instance.PlayFxSound("BombToss");
		pointEnd = mapControl.listPositionCell[indexPlaceBomb];
		// The apex sits above the x/z midpoint at height pointTop. For example, a start of (0,1,0)
		// and a target of (2,0,4) give (1,8,2).
		GetPointBetween(objPointStart.position, pointEnd);
		ThrowBombMoveToTop(bombEnemy, pointBetween, timeMoveToTop);
		StartCoroutine(PlaceBombAtPointEnd());
	}

	private IEnumerator PlaceBombAtPointEnd()
	{
		// A further 0.6 s at the apex before the descent tween starts.
		yield return timeIEStartThrowBomb;
		pointEnd = mapControl.listPositionCell[indexPlaceBomb];
		ThrowBombMoveToEnd(bombEnemy.gameObject, pointEnd, timeMoveToTop);
	}

	private void ThrowBombMoveToTop(BombEnemy bomb, Vector3 endPoint, float timeMove)
	{
		bomb.Active(objPointStart.position);
		LeanTween.move(bomb.gameObject, endPoint, timeMove);
	}

	private void ThrowBombMoveToEnd(GameObject bomb, Vector3 endPoint, float timeMove)
	{
		LeanTween.move(bomb, endPoint, timeMove);
		// The bomb is registered on its cell when the descent starts, not on landing. The cell's
		// map value becomes -9 and MainManage.instance.listBomb points to it at that index.
		bombEnemy.indexCell = indexPlaceBomb;
		mapControl.listNoteMap[indexPlaceBomb].value = -9;
		MainManage.instance.listBomb[indexPlaceBomb] = bombEnemy;
		// Movement comes back 1.3 s later, which makes 2.5 s in total from SkillSpecial.
		StartCoroutine(FinishSkillSpecial());
	}

	private IEnumerator FinishSkillSpecial()
	{
		yield return timeIEFinshSkillSpecial;
		enemyState.isMove = true;
	}

	private void GetPointBetween(Vector3 point1, Vector3 point2)
	{
		pointBetween.x = (point1.x + point2.x) / 2f;
		pointBetween.z = (point1.z + point2.z) / 2f;
		pointBetween.y = pointTop;
	}

	private BombEnemy SpawnBomb(TypeBomb typeBomb)
	{
		BombEnemy bombEnemy = null;
		// Every type currently draws from the normal enemy bomb pool. A null from the pool falls
		// back to instantiating the prefab indexed by the enum value.
		switch (typeBomb)
		{
		default:
			bombEnemy = MainManage.instance.poolManager.bombEnemyNormal.New();
			break;
		}
		if (bombEnemy == null)
		{
			bombEnemy = UnityEngine.Object.Instantiate(MainManage.instance.dataInGame.listPrefabBombEnemy[(int)typeBomb]);
		}
		// Returned inactive; ThrowBombMoveToTop activates it at the throw point.
		bombEnemy.gameObject.SetActive(value: false);
		return bombEnemy;
	}

	private void LookAtPlayer(Vector3 posPlayer)
	{
		// LookRotation uses the full offset, so a height difference also tilts the boss.
		rotationPlayer = Quaternion.LookRotation(posPlayer - transCharacter.position);
		transCharacter.rotation = rotationPlayer;
	}

	private IEnumerator CountTimeSkillSpecial()
	{
		yield return timeIECountSkillSpecial;
		isAttackSkillSpecial = true;
	}

	private void SetOnFxSkillNormal()
	{
		// Switching off then on makes the object pass through enable again, so the effect replays
		// even if it is still active.
		fxSkillNormal.SetActive(value: false);
		fxSkillNormal.SetActive(value: true);
	}

	private void SetOnFxSkillSpecial()
	{
		fxSkillSpecial.SetActive(value: false);
		fxSkillSpecial.SetActive(value: true);
	}

	public override void HP(float hp)
	{
		base.HP(hp);
		// Health bar fill is hp divided by max hp.
		imgHP.fillAmount = characterInfo.hp / characterInfo.GetHPMax();
	}

	private IEnumerator SetDie()
	{
		enemyState.isDie = true;
		enemyState.isMove = false;
		yield return new WaitForSeconds(0.5f);
		((PlayerOffline)MainManage.instance.player).SetVitory();
		SetAniDie();
		yield return new WaitForSeconds(2f);
		base.gameObject.SetActive(value: false);
	}

	protected override void SetInfoAI()
	{
		// rangerAttack 0 makes ActionEnemy always path toward the target.
		isAutoAvoidDanger = true;
		isFindPathTarget = true;
		rangerAttack = 0;
		rangerArea[0] = 0;
		rangerArea[1] = 16;
		rangerArea[2] = 0;
		rangerArea[3] = 16;
	}
}
