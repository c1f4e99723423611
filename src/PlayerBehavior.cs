using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of every hero in a match: its state, its cell (kept current each physics step), HP
/// and death, the item effects, stuns and the skill hooks the offline, PVP and PVE heroes override.
/// </summary>
public class PlayerBehavior : AbstractCharacterBehavior
{
	public PlayerState playerState;
	public PublicControllerPlayer publicController;
	public MapControl mapControl;
	public MoveController moveController;
	public AniPlayerController aniController;
	public int indexCellPlayer = -1;
	public bool isPlacingBombRocket;
	/// <summary>
	/// A shield item is running: bombs and enemies do no damage.
	/// </summary>
	public bool isShield;

	protected IEnumerator skillCountDownIE;
	protected IEnumerator startCastSkillIE;
	protected WaitForSeconds timeWaitAnimation;
	protected int rangeBombExplosionTemp;

	private GameObject fxShield;
	private IEnumerator shieldIE;
	private IEnumerator throughWallIE;
	private IEnumerator stunItemIE;
	private IEnumerator magicIE;
	private IEnumerator waterIE;
	private IEnumerator iceIE;

	public override void Awake()
	{
		base.Awake();
		playerState = new PlayerState();
		publicController = GetComponent<PublicControllerPlayer>();
		aniController = new AniPlayerController(this);
		if (transCharacter == null)
		{
			transCharacter = publicController != null && publicController.transformModel != null ? publicController.transformModel : transform;
		}
		point = transform.Find("Point");
		if (point == null)
		{
			point = transform;
		}
		if (MainManage.instance != null)
		{
			mapControl = MainManage.instance.mapController;
		}
	}

	/// <summary>
	/// Runs after the scene manager has given the hero its CharacterInfo: the mover is set up and
	/// the cell and HP bar start from the spawn.
	/// </summary>
	protected virtual void Start()
	{
		if (mapControl == null)
		{
			mapControl = MainManage.instance.mapController;
		}
		if (moveController == null)
		{
			moveController = GetComponent<MoveController>();
		}
		if (moveController == null)
		{
			moveController = CreateMoveController();
		}
		moveController.Init(this);
		UpdateIndexCell();
		publicController.SetUiHp(characterInfo.hp, characterInfo.GetHPMax());
	}

	/// <summary>
	/// The mover the hero gets when its prefab carries none: the joystick mover.
	/// </summary>
	protected virtual MoveController CreateMoveController()
	{
		return gameObject.AddComponent<MoveController>();
	}

	protected virtual void FixedUpdate()
	{
		UpdateIndexCell();
	}

	protected void UpdateIndexCell()
	{
		if (mapControl != null && mapControl.listNoteMap != null)
		{
			indexCellPlayer = mapControl.GetIndexCell(transform.position);
		}
	}

	/// <summary>
	/// Hides the bomb-placement markers still shown.
	/// </summary>
	public void HidePlace()
	{
		List<MarkCellController> listMark = MainManage.instance.listTransCellMark;
		if (listMark == null)
		{
			return;
		}
		for (int i = 0; i < listMark.Count; i++)
		{
			if (listMark[i] != null && listMark[i].gameObject.activeSelf)
			{
				listMark[i].HideMarkCell();
			}
		}
	}

	public virtual void RequestPlaceBomb()
	{
	}

	public virtual void PlaceBombInvisiable()
	{
	}

	/// <summary>
	/// A bomb of this hero went off (PVP: the server says so): one bomb slot is free again.
	/// </summary>
	public virtual void RemoveTempQuantityBomb()
	{
		if (characterInfo.tempQuantityBomb > 0)
		{
			characterInfo.tempQuantityBomb--;
		}
	}

	/// <summary>
	/// HP runs out: the hero stops and plays its death. Subclasses add what the death means for
	/// the match.
	/// </summary>
	public virtual void Dead()
	{
		if (playerState.isDie)
		{
			return;
		}
		characterInfo.hp = 0;
		publicController.SetUiHp(0, characterInfo.GetHPMax());
		playerState.isDie = true;
		playerState.isMove = false;
		SetAniIdel();
		if (publicController.animator != null)
		{
			publicController.animator.SetTrigger("DieTrigger");
		}
	}

	/// <summary>
	/// Damage from bombs, enemies and traps. Nothing is taken while the game is stopped, while
	/// the hero cannot die (revive, skill) or is shielded. HP at 0 or below is death.
	/// </summary>
	public override void HP(float hp)
	{
		if (playerState.isDie || characterInfo.isNeverDie || isShield || MainManage.instance.CheckStopGame())
		{
			return;
		}
		characterInfo.hp -= hp;
		if (MainManage.instance.uiSubHp != null)
		{
			MainManage.instance.uiSubHp.SetHp(hp, transform.position);
		}
		publicController.SetUiHp(characterInfo.hp, characterInfo.GetHPMax());
		if (characterInfo.hp <= 0)
		{
			Dead();
		}
	}

	public override void AddHp(float hp)
	{
		characterInfo.hp += hp;
		if (characterInfo.hp > characterInfo.GetHPMax())
		{
			characterInfo.hp = characterInfo.GetHPMax();
		}
		publicController.SetUiHp(characterInfo.hp, characterInfo.GetHPMax());
	}

	/// <summary>
	/// PVP: the server sends the hero's HP as it now is, not the damage.
	/// </summary>
	protected void SetHpFromServer(float hp)
	{
		characterInfo.hp = hp;
		publicController.SetUiHp(characterInfo.hp, characterInfo.GetHPMax());
	}

	public virtual void Skill(DataActiveSkillPVP data)
	{
	}

	public virtual void CompleteSkill()
	{
	}

	public virtual void FinishSkill(DataFinishSkill data)
	{
	}

	public virtual void SkillReconnet(float timeRemainLoadSkill, float timeEffectSkill = 0f)
	{
	}

	public virtual void RemoveTrapTimeUp(int dir)
	{
	}

	public virtual void SetPosTrapStop(int dir, float posX, float posZ)
	{
	}

	public virtual void Disconnected(bool isDisconnect)
	{
		playerState.isDisconnected = isDisconnect;
	}

	/// <summary>
	/// The cast: the hero is busy for the cast time, then the skill takes effect for waitSkill.
	/// </summary>
	protected virtual IEnumerator StartCastSkill(WaitForSeconds waitCast, WaitForSeconds waitSkill, bool isShowAni = true)
	{
		playerState.isUseSkill = true;
		if (isShowAni)
		{
			AnimationSkill();
		}
		yield return waitCast;
		playerState.isUseSkill = false;
		ProcessSkill(waitSkill);
	}

	protected virtual void ProcessSkill(WaitForSeconds waitSkill)
	{
	}

	protected virtual IEnumerator DisableSkillIE(WaitForSeconds waitSkill)
	{
		yield return waitSkill;
	}

	protected void AnimationSkill()
	{
		playerState.isMove = false;
		if (publicController.animator != null)
		{
			publicController.animator.SetTrigger("Skill");
		}
	}

	public void SetAniIdel()
	{
		aniController.Idle();
	}

	public void ResetAni()
	{
		if (publicController.animator != null)
		{
			publicController.animator.Rebind();
		}
		aniController.Idle();
	}

	/// <summary>
	/// Loki's gate: stunned for the time given; with isStun false only the hit is shown.
	/// </summary>
	public virtual void StunByLoki(PlayerBehavior player, bool isStun, float time)
	{
		if (!isStun)
		{
			return;
		}
		StartCoroutine(StunIE(time, true));
	}

	public virtual void StunByWonder(PlayerBehavior player, float time)
	{
		StartCoroutine(StunIE(time, false));
	}

	private IEnumerator StunIE(float time, bool isLoki)
	{
		GameObject fxStun = MainManage.instance.poolManager.SpawnFxStun();
		fxStun.transform.SetParent(transform, false);
		fxStun.transform.localPosition = Vector3.zero;
		fxStun.SetActive(true);
		SetStun(isLoki, true);
		aniController.Idle();
		yield return new WaitForSeconds(time);
		SetStun(isLoki, false);
		fxStun.SetActive(false);
		MainManage.instance.poolManager.fxStun.Store(fxStun);
	}

	private void SetStun(bool isLoki, bool value)
	{
		if (isLoki)
		{
			playerState.isStunByLoki = value;
		}
		else
		{
			playerState.isStunByWonder = value;
		}
	}

	/// <summary>
	/// The freeze item picked up on the map: the hero cannot move for a while (the item's value1
	/// seconds).
	/// </summary>
	public virtual void FreezeInMap(AbstractCharacterBehavior character)
	{
		FreezeInMap(character, GameManager.instance.data.listInfoItemShop[(int)TypeItemIngame.FREEZE].value1);
	}

	public virtual void FreezeInMap(AbstractCharacterBehavior character, float time)
	{
		RestartIE(ref stunItemIE, StunItemIE(time));
	}

	private IEnumerator StunItemIE(float time)
	{
		playerState.isStunByItemMap = true;
		playerState.isMove = false;
		aniController.Idle();
		yield return new WaitForSeconds(time);
		playerState.isStunByItemMap = false;
	}

	/// <summary>
	/// The magic item: the joystick is reversed for a while (MoveController reads isMagic).
	/// </summary>
	public virtual void MagicInMap(PlayerBehavior player)
	{
		RestartIE(ref magicIE, MagicIE(GameManager.instance.data.listInfoItemShop[(int)TypeItemIngame.MAGIC].value1));
	}

	private IEnumerator MagicIE(float time)
	{
		playerState.isMagic = true;
		yield return new WaitForSeconds(time);
		playerState.isMagic = false;
	}

	/// <summary>
	/// The speed item: the hero's per-item speed step (hundredths, like its speed table), up to
	/// its maximum speed.
	/// </summary>
	public virtual void UpSpeedInMap(PlayerBehavior player)
	{
		characterInfo.speed += GetSpeedPerItem() / 100f;
		if (characterInfo.speed > characterInfo.GetSpeedMax())
		{
			characterInfo.speed = characterInfo.GetSpeedMax();
		}
	}

	public virtual void MoreBombInMap(PlayerBehavior player)
	{
		if (characterInfo.quantityBomb < characterInfo.GetQuantityBombMax())
		{
			characterInfo.quantityBomb++;
		}
	}

	public virtual void UpRangeItemInMap(PlayerBehavior player)
	{
		if (characterInfo.rangeBombExplosion < characterInfo.GetRangeBombMax())
		{
			characterInfo.rangeBombExplosion++;
		}
	}

	/// <summary>
	/// The pickup effect over the hero; item types start at 1, the effect pools at 0.
	/// </summary>
	public virtual void OpenEffectItemInMap(int typeItem, int number)
	{
		int indexFx = typeItem - 1;
		if (indexFx < 0 || indexFx >= MainManage.instance.dataInGame.listPrefabItemInMap.Length || MainManage.instance.dataInGame.listPrefabItemInMap[indexFx] == null)
		{
			return;
		}
		GameObject fx = MainManage.instance.poolManager.SpawnFxItemInMap(indexFx);
		fx.transform.SetParent(transform, false);
		fx.transform.localPosition = Vector3.zero;
		fx.SetActive(true);
	}

	private float GetSpeedPerItem()
	{
		GameData data = GameManager.instance.data;
		int star = characterInfo.star;
		switch (publicController.typePlayer)
		{
			case TYPE_PLAYER_HEROS.HUMAN_TOURCH:
				return data.infoHumanTorch.speed_per_item[star];
			case TYPE_PLAYER_HEROS.WOLVERINE:
				return data.infoWolverine.speed_per_item[star];
			case TYPE_PLAYER_HEROS.IRON_MAN:
				return data.infoIronMan.speed_per_item[star];
			case TYPE_PLAYER_HEROS.CAPTAIN_AMERICA:
				return data.infoCaptainAmerica.speed_per_item[star];
			case TYPE_PLAYER_HEROS.HULK:
				return data.infoHulk.speed_per_item[star];
			case TYPE_PLAYER_HEROS.WONDER_WOMAN:
				return data.infoWonderWoman.speed_per_item[star];
			case TYPE_PLAYER_HEROS.SPIDER_MAN:
				return data.infoSpiderMan.speed_per_item[star];
			case TYPE_PLAYER_HEROS.LOKI:
				return data.infoLoki.speed_per_item[star];
			case TYPE_PLAYER_HEROS.HAWKE:
				return data.infoHawkeyes.speed_per_item[star];
			default:
				return data.infoDefault.speed_per_item[star];
		}
	}

	/// <summary>
	/// The timer-bomb item: the next bombs (as many as the hero carries) wait for the detonate
	/// button instead of their fuse.
	/// </summary>
	public virtual void ActiveBombTimer(PlayerBehavior player)
	{
		playerState.isBombTimer = true;
	}

	public virtual void Shield(PlayerBehavior player)
	{
		RestartIE(ref shieldIE, ShieldIE(GameManager.instance.data.listInfoItemShop[(int)TypeItemShopServer.SHIELD].value1));
	}

	private IEnumerator ShieldIE(float time)
	{
		isShield = true;
		if (fxShield == null)
		{
			fxShield = MainManage.instance.poolManager.SpawnFxShield();
			fxShield.transform.SetParent(transform, false);
			fxShield.transform.localPosition = Vector3.zero;
		}
		fxShield.SetActive(true);
		yield return new WaitForSeconds(time);
		fxShield.SetActive(false);
		isShield = false;
	}

	public virtual void ThroughWall(PlayerBehavior player)
	{
		RestartIE(ref throughWallIE, ThroughWallIE(GameManager.instance.data.listInfoItemShop[(int)TypeItemShopServer.THROUGH_WALL].value1));
	}

	private IEnumerator ThroughWallIE(float time)
	{
		playerState.isThroughWall = true;
		yield return new WaitForSeconds(time);
		playerState.isThroughWall = false;
	}

	/// <summary>
	/// The rocket item: the next bomb placed flies along the hero's heading.
	/// </summary>
	public virtual void ShootRocketBomb(PlayerBehavior player)
	{
		playerState.isShootingRocket = true;
		if (MainManage.instance.uiIngame.sprPlaceBombRocket != null)
		{
			MainManage.instance.uiIngame.btPlaceBomb.GetComponent<UnityEngine.UI.Image>().sprite = MainManage.instance.uiIngame.sprPlaceBombRocket;
		}
	}

	/// <summary>
	/// The push item: for a while, walking into a bomb pushes it (MoveController lets the hero
	/// walk at it while isPushBomb is set).
	/// </summary>
	public virtual void PushBomb(PlayerBehavior player)
	{
		StartCoroutine(PushBombIE(GameManager.instance.data.listInfoItemShop[(int)TypeItemShopServer.ITEM_PUSH_BOMB].value1));
	}

	private IEnumerator PushBombIE(float time)
	{
		playerState.isPushBomb = true;
		yield return new WaitForSeconds(time);
		playerState.isPushBomb = false;
	}

	/// <summary>
	/// The HP item: heals the item's value1 percent of the hero's max HP.
	/// </summary>
	public virtual void UpHp(PlayerBehavior player)
	{
		AddHp(characterInfo.GetHPMax() * GameManager.instance.data.listInfoItemShop[(int)TypeItemShopServer.UP_HP].value1 / 100f);
	}

	/// <summary>
	/// The needle: frees the hero from a water bubble before it bursts.
	/// </summary>
	public virtual void NeedleWater(PlayerBehavior player)
	{
		if (waterIE != null)
		{
			StopCoroutine(waterIE);
			waterIE = null;
		}
		playerState.isWater = false;
	}

	/// <summary>
	/// The hammer: breaks the ice around the hero before it hurts.
	/// </summary>
	public virtual void IceHammer(PlayerBehavior player)
	{
		if (iceIE != null)
		{
			StopCoroutine(iceIE);
			iceIE = null;
		}
		playerState.isIce = false;
	}

	/// <summary>
	/// The matrix item: every live monster takes the damage.
	/// </summary>
	public virtual void MatrixPower(List<Enemy> listEnemy, int damage)
	{
		for (int i = listEnemy.Count - 1; i >= 0; i--)
		{
			if (!listEnemy[i].enemyState.isDie)
			{
				listEnemy[i].HP(damage);
			}
		}
	}

	/// <summary>
	/// The freeze item: every enemy stops for the item's value1 seconds.
	/// </summary>
	public virtual void FreezeAllEnemy()
	{
		StartCoroutine(FreezeAllEnemyIE(GameManager.instance.data.listInfoItemShop[(int)TypeItemShopServer.FREEZED].value1));
	}

	private IEnumerator FreezeAllEnemyIE(float time)
	{
		MainManage.instance.campaignSceneManager.isFreezeAllEnemy = true;
		yield return new WaitForSeconds(time);
		MainManage.instance.campaignSceneManager.isFreezeAllEnemy = false;
	}

	/// <summary>
	/// A water bomb traps the hero in a bubble; unless a needle frees it, the bubble bursts after
	/// 3 s and the damage is taken.
	/// </summary>
	public override void EffectedWater(float damage)
	{
		if (playerState.isDie || characterInfo.isNeverDie || isShield || playerState.isWater)
		{
			return;
		}
		RestartIE(ref waterIE, TrappedIE(damage, true));
	}

	/// <summary>
	/// An ice bomb freezes the hero; unless a hammer breaks it, the ice hurts after 3 s.
	/// </summary>
	public override void EffectedIce(float damage)
	{
		if (playerState.isDie || characterInfo.isNeverDie || isShield || playerState.isIce)
		{
			return;
		}
		RestartIE(ref iceIE, TrappedIE(damage, false));
	}

	public virtual void EffectIceOfBoss(float damage)
	{
		EffectedIce(damage);
	}

	private IEnumerator TrappedIE(float damage, bool isWater)
	{
		playerState.isMove = false;
		aniController.Idle();
		if (isWater)
		{
			playerState.isWater = true;
		}
		else
		{
			playerState.isIce = true;
		}
		yield return new WaitForSeconds(3f);
		if (isWater)
		{
			playerState.isWater = false;
		}
		else
		{
			playerState.isIce = false;
		}
		HP(damage);
	}

	private void RestartIE(ref IEnumerator running, IEnumerator next)
	{
		if (running != null)
		{
			StopCoroutine(running);
		}
		running = next;
		StartCoroutine(running);
	}
}

/// <summary>
/// The hero's animation calls (fire-and-forget triggers on the prefab's animator).
/// </summary>
public class AniPlayerController
{
	private PlayerBehavior player;

	public AniPlayerController(PlayerBehavior player)
	{
		this.player = player;
	}

	private Animator animator
	{
		get
		{
			return player.publicController != null ? player.publicController.animator : null;
		}
	}

	public void Move()
	{
		if (animator != null)
		{
			animator.SetBool("Move", true);
		}
	}

	public void Idle()
	{
		if (animator != null)
		{
			animator.SetBool("Move", false);
		}
	}

	public void SetAniSkillEnd()
	{
		if (animator != null)
		{
			animator.SetTrigger("SkillEnd");
		}
	}
}
