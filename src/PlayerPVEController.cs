using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A PVE bot hero: PlayerPVEMove walks it and decides its bombs; its bombs are the heroes' bombs
/// (BombPlayer, with its own explosion effect when the pools hold it). When the last bot dies the
/// match is won.
/// </summary>
public class PlayerPVEController : PlayerBehavior
{
	public override void Awake()
	{
		base.Awake();
		publicController.isPlayerPVE = true;
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		if (characterInfo == null || playerState.isDie || MainManage.instance.CheckStopGame())
		{
			return;
		}
		moveController.UpdateMove();
		UpdateIndexCell();
		int cell = indexCellPlayer;
		for (int i = 0; i < MainManage.instance.listBomb.Length; i++)
		{
			Bomb bomb = MainManage.instance.listBomb[i];
			if (bomb != null && bomb.player == this && i != cell && mapControl.listNoteMap[i].value == -8)
			{
				mapControl.listNoteMap[i].value = -9;
			}
		}
	}

	public override void PlaceBomb()
	{
		if (playerState.isDie || MainManage.instance.CheckStopGame() || characterInfo.tempQuantityBomb >= characterInfo.quantityBomb)
		{
			return;
		}
		int cell = mapControl.GetIndexCell(transform.position);
		if (MainManage.instance.listBomb[cell] != null)
		{
			return;
		}
		characterInfo.tempQuantityBomb++;
		BombPlayer bomb = MainManage.instance.poolManager.bombPlayerDefault.New();
		if (bomb == null)
		{
			bomb = Instantiate(MainManage.instance.dataInGame.listPrefabBombPlayer[0]);
		}
		bomb.gameObject.SetActive(false);
		bomb.Active(mapControl.listPositionCell[cell]);
		bomb.indexCell = cell;
		mapControl.listNoteMap[cell].value = -8;
		bomb.player = this;
		bomb.isBombPlayer = true;
		bomb.idBombFX = GetIdBombFx();
		bomb.typeBomb = TypeBomb.BOMB_PLAYER_OFLINE;
		bomb.sizeExplosion = characterInfo.rangeBombExplosion;
		bomb.timeExplosion = characterInfo.timeBombExplosion;
		bomb.damage = characterInfo.damage;
		bomb.SetBomb(0);
		MainManage.instance.listBomb[cell] = bomb;
		bomb.UpdateAreaExplosion();
	}

	/// <summary>
	/// The bot's own explosion effect (its InfoPVE bombfxID) when the pools hold it, else the
	/// default one.
	/// </summary>
	private int GetIdBombFx()
	{
		List<InfoPVE> listInfo = GameManager.instance.infoPVE.listPlayer;
		int index = publicController.idPlayer - 1;
		if (index >= 0 && index < listInfo.Count && MainManage.instance.poolManager.hashBombFx.ContainsKey(listInfo[index].bombfxID))
		{
			return listInfo[index].bombfxID;
		}
		return 0;
	}

	/// <summary>
	/// The bot dies: counted as a kill, and when no bot is left the match is won.
	/// </summary>
	public override void Dead()
	{
		if (playerState.isDie)
		{
			return;
		}
		base.Dead();
		MainManage.instance.statisticDataIngame.kill++;
		List<PlayerBehavior> listPlayer = MainManage.instance.pveSceneManager.listPlayerPVE;
		for (int i = 0; i < listPlayer.Count; i++)
		{
			if (listPlayer[i] != MainManage.instance.player && !listPlayer[i].playerState.isDie)
			{
				return;
			}
		}
		MainManage.instance.Win();
	}
}
