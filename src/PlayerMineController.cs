using System.Collections;
using UnityEngine;

/// <summary>
/// The local PVP hero: it walks by the joystick and sends its position to the server (op 130,
/// each Config.PERIOD while it moves), asks for bombs (op 131) and shows the predicted bomb at
/// once, and plays the skill the server confirms (op 138). HP and death come from the server.
/// </summary>
public class PlayerMineController : PlayerBehavior
{
	protected WaitForSeconds timeWaitCountdowm;
	protected float timeLongSkill;

	private PVPMoveOutbound moveOutbound = new PVPMoveOutbound();
	private PutBombOutbound putBombOutbound = new PutBombOutbound();
	private float timeSendMove;
	private Vector3 posSent;
	private int indexCellRequestBomb = -1;

	/// <summary>
	/// The hero is in the arena: the server is told the player is ready (op 111); it answers with
	/// the match start (op 112, WaitingPvP.SetReady, which calls StartMatch).
	/// </summary>
	protected override void Start()
	{
		base.Start();
		posSent = transform.position;
		WaitingPvP.onReady = StartMatch;
		GameManager.instance.gameConnector.pvpProtocol.ReadyPVPRequest();
	}

	/// <summary>
	/// The match starts (op 112): damage counts (OnlineSceneManager.isReady, read by
	/// MainManage.CheckStopGame), the controls and the clock show and the heroes may move.
	/// </summary>
	private void StartMatch()
	{
		WaitingPvP.onReady = null;
		MainManage.instance.onlineSceneManage.isReady = true;
		MainManage.instance.InitUI();
		MainManage.instance.isStart = true;
	}

	protected override MoveController CreateMoveController()
	{
		return gameObject.AddComponent<MoveControllerOnline>();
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
		timeSendMove += Time.fixedDeltaTime;
		if (timeSendMove >= Config.PERIOD && transform.position != posSent)
		{
			timeSendMove = 0;
			posSent = transform.position;
			moveOutbound.x = posSent.x;
			moveOutbound.y = posSent.z;
			GameManager.instance.gameConnector.pvpProtocol.MoveRequest(moveOutbound);
		}
	}

	/// <summary>
	/// The place button: asks the server for a bomb on the hero's cell if it has one left and the
	/// cell holds none.
	/// </summary>
	public override void RequestPlaceBomb()
	{
		indexCellRequestBomb = -1;
		if (playerState.isDie || MainManage.instance.CheckStopGame() || characterInfo.tempQuantityBomb >= characterInfo.quantityBomb)
		{
			return;
		}
		int cell = mapControl.GetIndexCell(transform.position);
		if (mapControl.listNoteMap[cell].value == -9 || MainManage.instance.onlineSceneManage.eventGeneral.dicBombInvisiable.ContainsKey(cell))
		{
			return;
		}
		indexCellRequestBomb = cell;
		putBombOutbound.index = cell;
		GameManager.instance.gameConnector.pvpProtocol.PutBomb(putBombOutbound);
	}

	/// <summary>
	/// Shows the requested bomb at once; the server's place-bomb message replaces it.
	/// </summary>
	public override void PlaceBombInvisiable()
	{
		if (indexCellRequestBomb < 0)
		{
			return;
		}
		BombInvisible bomb = MainManage.instance.poolManager.SpawnBombInvisible();
		bomb.Active(mapControl.listPositionCell[indexCellRequestBomb]);
		MainManage.instance.onlineSceneManage.eventGeneral.dicBombInvisiable[indexCellRequestBomb] = bomb;
		indexCellRequestBomb = -1;
	}

	/// <summary>
	/// The server placed one of this hero's bombs (op 131): one bomb fewer in hand.
	/// </summary>
	public override void PlaceBomb()
	{
		characterInfo.tempQuantityBomb++;
	}

	public override void HP(float hp)
	{
		SetHpFromServer(hp);
	}

	/// <summary>
	/// The server confirmed the skill: the reload shows and the cast runs.
	/// </summary>
	public override void Skill(DataActiveSkillPVP data)
	{
		StartCounDownReloadSkill();
		if (startCastSkillIE != null)
		{
			StopCoroutine(startCastSkillIE);
		}
		startCastSkillIE = StartCastSkill(timeWaitAnimation, timeWaitCountdowm);
		StartCoroutine(startCastSkillIE);
	}

	public void StartCounDownReloadSkill()
	{
		MainManage.instance.statisticDataIngame.usedSkillNum++;
		MainManage.instance.uiIngame.ReloadSkill(characterInfo.timeReloadSkill, characterInfo.timeReloadSkill);
	}

	/// <summary>
	/// After a reconnect: the reload goes on from where the server says it is.
	/// </summary>
	public override void SkillReconnet(float timeRemainLoadSkill, float timeEffectSkill = 0f)
	{
		MainManage.instance.uiIngame.ReloadSkill(characterInfo.timeReloadSkill, timeRemainLoadSkill);
	}

	/// <summary>
	/// Op 146: the server says the hero is dead; the controls go.
	/// </summary>
	public override void Dead()
	{
		base.Dead();
		MainManage.instance.uiIngame.panelJoystick.SetActive(false);
		MainManage.instance.uiIngame.panelListButton.SetActive(false);
	}
}
