using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The campaign and PVE hero: moves each physics step through MoveController, places its own
/// bombs, wins with SetVitory and loses when its HP runs out.
/// </summary>
public class PlayerOffline : PlayerBehavior
{
	public List<Enemy> listMonster;
	public List<Dragon> listDragon;
	public List<PlayerBehavior> listPVE;

	/// <summary>
	/// Cells of this hero's bombs still marked -8 (the hero may stand on them); each becomes -9
	/// once the hero has left it.
	/// </summary>
	private List<int> listCellBombNew = new List<int>();
	/// <summary>
	/// Timer bombs placed since the timer item, waiting for the detonate button.
	/// </summary>
	private List<Bomb> listBombTimer = new List<Bomb>();
	private int numberBombTimer;
	private WaitForSeconds waitTrap1 = new WaitForSeconds(1f);

	/// <summary>
	/// The local hero keeps the match's enemy lists (the camera's intro starts the match).
	/// </summary>
	protected override void Start()
	{
		base.Start();
		MainManage mainManage = MainManage.instance;
		if (mainManage.campaignSceneManager != null)
		{
			listMonster = mainManage.campaignSceneManager.listMonster;
			listDragon = mainManage.campaignSceneManager.listDragon;
		}
		if (mainManage.pveSceneManager != null)
		{
			listPVE = mainManage.pveSceneManager.listPlayerPVE;
		}
	}

	/// <summary>
	/// One physics step: the cell is brought up to date, the joystick moves the hero, new bombs
	/// left behind become solid, pushes and traps are applied.
	/// </summary>
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		if (characterInfo == null || playerState.isDie || playerState.isVictory)
		{
			return;
		}
		if (MainManage.instance.player == this && !MainManage.instance.CheckStopGame())
		{
			moveController.UpdateMove();
			UpdateIndexCell();
		}
		UpdateBombNew();
		if (playerState.isPushBomb && playerState.isMove)
		{
			CheckPushBomb();
		}
		CheckTrap();
	}

	private void UpdateBombNew()
	{
		for (int i = listCellBombNew.Count - 1; i >= 0; i--)
		{
			int cell = listCellBombNew[i];
			if (mapControl.listNoteMap[cell].value != -8)
			{
				listCellBombNew.RemoveAt(i);
			}
			else if (cell != indexCellPlayer)
			{
				mapControl.listNoteMap[cell].value = -9;
				listCellBombNew.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// With the push item, a bomb in the next cell of the hero's heading is pushed away once the
	/// hero walks up to it.
	/// </summary>
	private void CheckPushBomb()
	{
		Vector3 dir = moveController.directionRocket;
		if (dir == Vector3.zero)
		{
			return;
		}
		int cellNext = mapControl.GetIndexCell(mapControl.listPositionCell[indexCellPlayer] + dir * 0.4f);
		if (cellNext < 0 || cellNext >= mapControl.listNoteMap.Length)
		{
			return;
		}
		Bomb bomb = MainManage.instance.listBomb[cellNext];
		if (bomb != null && !bomb.isPushBomb && !bomb.isRocketBomb && Helper.GetDistance(transform.position, bomb.transform.position) < 0.45f)
		{
			bomb.SetPushBomb(transform.position);
		}
	}

	/// <summary>
	/// The spike trap (code 38) on the water map: stepping on it hurts, then it rests 1 s.
	/// </summary>
	private void CheckTrap()
	{
		if (mapControl.typeMap != TypeMap.THUY || indexCellPlayer < 0 || indexCellPlayer >= mapControl.listNoteMap.Length)
		{
			return;
		}
		NodeMap node = mapControl.listNoteMap[indexCellPlayer];
		if (node.valueReal == Config.INDEX_TRAP_1 && !node.isTrapAttack1 && node.ani != null)
		{
			node.ProcessColliderTrap1MapThuy(this);
			StartCoroutine(node.IETrap1(waitTrap1));
		}
	}

	/// <summary>
	/// Places a bomb on the hero's cell if it has a bomb left and the cell holds none: a rocket
	/// after the rocket item, a timer bomb after the timer item, else a bomb on its fuse.
	/// </summary>
	public override void PlaceBomb()
	{
		if (playerState.isDie || playerState.isVictory || MainManage.instance.CheckStopGame())
		{
			return;
		}
		if (characterInfo.tempQuantityBomb >= characterInfo.quantityBomb)
		{
			return;
		}
		int cell = mapControl.GetIndexCell(transform.position);
		if (MainManage.instance.listBomb[cell] != null || mapControl.listNoteMap[cell].value > 0)
		{
			return;
		}
		if (playerState.isShootingRocket && isPlacingBombRocket)
		{
			return;
		}
		characterInfo.tempQuantityBomb++;
		BombPlayer bomb = SpawnBombPlayer();
		bomb.gameObject.SetActive(false);
		bomb.Active(mapControl.listPositionCell[cell]);
		bomb.indexCell = cell;
		mapControl.listNoteMap[cell].value = -8;
		listCellBombNew.Add(cell);
		bomb.player = this;
		bomb.isBombPlayer = true;
		bomb.idBomb = GameManager.instance.idStyleBombHero;
		bomb.idBombFX = GetIdBombFx();
		bomb.typeBomb = TypeBomb.BOMB_PLAYER_OFLINE;
		bomb.sizeExplosion = characterInfo.rangeBombExplosion;
		bomb.timeExplosion = characterInfo.timeBombExplosion;
		bomb.damage = characterInfo.damage;
		if (playerState.isShootingRocket)
		{
			bomb.SetBomb(1);
			bomb.SetRocketBomb(moveController.directionRocket);
			isPlacingBombRocket = true;
			playerState.isShootingRocket = false;
			MainManage.instance.uiIngame.btPlaceBomb.GetComponent<UnityEngine.UI.Image>().sprite = MainManage.instance.uiIngame.sprPlaceBomb;
		}
		else if (playerState.isBombTimer)
		{
			bomb.SetBomb(2);
			bomb.timeExplosion = float.MaxValue;
			listBombTimer.Add(bomb);
			numberBombTimer++;
			MainManage.instance.uiIngame.uiControllerItem.TimeCountDownBombTimer();
			MainManage.instance.uiIngame.btPlaceBomb.gameObject.SetActive(false);
			MainManage.instance.uiIngame.btActiveBombTimer.gameObject.SetActive(true);
			if (numberBombTimer >= characterInfo.quantityBomb)
			{
				playerState.isBombTimer = false;
				numberBombTimer = 0;
			}
		}
		else
		{
			bomb.SetBomb(0);
		}
		MainManage.instance.listBomb[cell] = bomb;
		bomb.UpdateAreaExplosion();
		SoundManager.instance.PlayFxSound("BombPlant");
	}

	protected BombPlayer SpawnBombPlayer()
	{
		BombPlayer bomb = MainManage.instance.poolManager.bombPlayerDefault.New();
		if (bomb == null)
		{
			bomb = Instantiate(MainManage.instance.dataInGame.listPrefabBombPlayer[Config.ConvertIdBombPlayerToIdModel(GameManager.instance.idStyleBombHero)]);
		}
		return bomb;
	}

	/// <summary>
	/// The hero's own explosion effect if the pools hold it (owned), else the default one.
	/// </summary>
	protected int GetIdBombFx()
	{
		if (MainManage.instance.poolManager.hashBombFx.ContainsKey(GameManager.instance.idFXbombHero))
		{
			return GameManager.instance.idFXbombHero;
		}
		return 0;
	}

	/// <summary>
	/// The detonate button: every timer bomb still waiting goes off.
	/// </summary>
	public void ExplosionBombTimer()
	{
		for (int i = 0; i < listBombTimer.Count; i++)
		{
			if (listBombTimer[i].gameObject.activeSelf && listBombTimer[i].player == this)
			{
				listBombTimer[i].isCheckExplosion = true;
			}
		}
		listBombTimer.Clear();
	}

	public override void Skill()
	{
	}

	/// <summary>
	/// Death in campaign and PVE: the enemies cheer and the match is lost (campaign offers the
	/// save-me first).
	/// </summary>
	public override void Dead()
	{
		if (playerState.isDie)
		{
			return;
		}
		base.Dead();
		if (MainManage.instance.player != this)
		{
			return;
		}
		if (listMonster != null)
		{
			for (int i = 0; i < listMonster.Count; i++)
			{
				listMonster[i].SetVictory();
			}
		}
		MainManage.instance.Lose();
	}

	/// <summary>
	/// The last enemy is gone: the hero cheers, the enemies stop and the match is won.
	/// </summary>
	public void SetVitory()
	{
		if (playerState.isDie || playerState.isVictory)
		{
			return;
		}
		playerState.isVictory = true;
		playerState.isMove = false;
		SetAniIdel();
		if (publicController.animator != null)
		{
			publicController.animator.SetTrigger("Victory");
		}
		if (listMonster != null)
		{
			for (int i = 0; i < listMonster.Count; i++)
			{
				listMonster[i].SetVictory();
			}
		}
		MainManage.instance.Win();
	}
}
