/*
 * Handles the PvP match protocol. Request methods send moves, bombs, item use and skills, and
 * receivers handle match info, start, end, reconnect and leave messages. Many gameplay ids, 130 to
 * 148, are registered here with a prototype inbound and a null handler. Match info is stored on
 * GameManager, switches the mode to PVP and loads the PVPLoading scene. The end-of-match handlers
 * apply rewards or statistics to the profile and move toward the UILobbyLanII scene.
 */
using UnifiedNetwork;
using UnityEngine;

public class PVPProtocol : AbstractHandler
{
	public PVPProtocol( Connector connector )
		: base( connector )
	{
		RegisterAllReceiver();
	}

	public void RegisterAllReceiver()
	{
		RegisterReceiver( 109, new PVPInbound(), OnReceiveInfoPVP );
		// Registered without a prototype, since OnReceiveStartPVP reads nothing from the packet.
		RegisterReceiver( 112, null, OnReceiveStartPVP );
		RegisterReceiver( 130, new PVPMoveInbound(), null );
		RegisterReceiver( 131, new PutBombInbound(), null );
		RegisterReceiver( 135, new EatItemInbound(), null );
		RegisterReceiver( 134, new ExplosiveBombInbound(), null );
		RegisterReceiver( 136, new UseItemShopInbound(), null );
		RegisterReceiver( 145, new FinishThroughWallInbound(), null );
		RegisterReceiver( 133, new UpdateBombInbound(), null );
		RegisterReceiver( 132, new PushBombInbound(), null );
		RegisterReceiver( 137, new BlinkPVPInbound(), null );
		RegisterReceiver( 138, new ActiveSkillPVPInbound(), null );
		RegisterReceiver( 139, new DestroyElementInbound(), null );
		RegisterReceiver( 141, new RemoveItemInbound(), null );
		RegisterReceiver( 140, new UpdatePosTrapInbound(), null );
		RegisterReceiver( 142, new RemoveTrapElementInbound(), null );
		RegisterReceiver( 143, new TouchTrapRemoveInbound(), null );
		RegisterReceiver( 144, new RemoveTrapTimeUpInbound(), null );
		RegisterReceiver( 146, new PVPPlayerDeadInbound(), null );
		RegisterReceiver( 148, new FinishSkillInbound(), null );
		RegisterReceiver( 126, new PVPEndGame_Reconnect_Inbound(), OnReceiveReconnectPVPRESULT );
		RegisterReceiver( 147, new PVPEndGameRewardMineInbound(), OnRecieveMineDie );
		RegisterReceiver( 108, new PVPEndGameInbound(), OnReceiveEndGamePVP );
		RegisterReceiver( 113, new PVPLeaveInbound(), OnReceivePlayerLeaveRoom );
		RegisterReceiver( 125, new PVPCurrentDataInbound(), OnReceiveCurrentPVPData );
	}

	public void ReadyPVPRequest()
	{
		Debug.Log( "SendReady" );
		connector.Send( 111 );
	}

	public void MoveRequest( PVPMoveOutbound outbound )
	{
		connector.Send( 130, outbound );
	}

	public void PutBomb( PutBombOutbound outbound )
	{
		connector.Send( 131, outbound );
	}

	public void UesItemShopRequset( UseItemOutbound outbound )
	{
		connector.Send( 136, outbound );
	}

	public void ActiveBombRequest()
	{
		connector.Send( 134 );
	}

	public void ActiveSkill()
	{
		connector.Send( 138 );
	}

	public void OnReceiveInfoPVP( Inbound abstractInbound )
	{
		WaitingRequest.Instance.ClosePanel();
		PVPInbound pvpInbound = ( PVPInbound )abstractInbound;
		GameManager.instance.data.pvpInfo = pvpInbound;
		GameManager.instance.type_Mode = TYPE_MODE.PVP;
		// Loaded directly through SceneManager, unlike the end-of-match handlers, which go through
		// SceneFading.
		UnityEngine.SceneManagement.SceneManager.LoadScene( "PVPLoading" );
	}

	public void OnReceiveStartPVP( Inbound abstractInbound )
	{
		Debug.Log( "Start CMMD" );
		// The ready state is set only while the online scene manager exists; otherwise the start
		// message has no effect.
		if ( MainManage.instance.onlineSceneManage != null )
		{
			DialogBehaviour.Instance.waitingPvP.SetReady();
		}
	}

	public void OnReceiveReconnectPVPRESULT( Inbound abstractInbound )
	{
		PVPEndGame_Reconnect_Inbound pvp = ( PVPEndGame_Reconnect_Inbound )abstractInbound;
		DialogBehaviour.Instance.waitingPvP.gameObject.SetActive( false );
		// Rewards are applied only when returncode is 0 and mode is 2. Other results still hide
		// the waiting UI and return to the lobby.
		if ( pvp.returncode == 0 && pvp.mode == 2 )
		{
			GameManager.instance.data.profile.AddCoin( pvp.coin );
			GameManager.instance.data.profile.AddExp( pvp.exp );
			GameManager.instance.data.profile.AddMmr( pvp.mmr );
			GameManager.instance.data.profile.chestWin.AddScore( pvp.crown );
		}
		Helper.ShowDebug( "Recpnnect UILobbyLanII" );
		SceneFading.Instance.LoadLevelAsync( "UILobbyLanII" );
		Helper.ShowDebug( "UILobbyLanII" );
	}

	public void OnReceiveEndGamePVP( Inbound abstractInbound )
	{
		PVPEndGameInbound pvpEndGame = ( PVPEndGameInbound )abstractInbound;
		// Mode 3 adds 1 to statistic 5 and mission 1; every mode then records kills and rival
		// count.
		if ( pvpEndGame.mode == 3 )
		{
			GameManager.instance.data.profile.UpdateStatistic( 5, 1 );
			GameManager.instance.data.profile.UpdateMission( 1, 1 );
		}
		GameManager.instance.data.pvpEndgame = pvpEndGame;
		GameManager.instance.data.profile.UpdateStatistic( 27, pvpEndGame.kill );
		GameManager.instance.data.profile.UpdateStatistic( 42, pvpEndGame.numOfRival );
		// The lobby is loaded unless the active scene is Main. ShowPVPResult is called in both
		// cases, right after the async load starts.
		if ( UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Main" )
		{
			SceneFading.Instance.LoadLevelAsync( "UILobbyLanII" );
		}
		MainManage.instance.onlineSceneManage.ShowPVPResult();
	}

	public void OnReceivePlayerLeaveRoom( Inbound abstractInbound )
	{
		PVPLeaveInbound pvp = ( PVPLeaveInbound )abstractInbound;
		// Forwarded to a callback on the game connector; this class does nothing else with a
		// leave.
		GameManager.instance.gameConnector.callBackPlayerDisconect( pvp );
	}

	public void OnReceiveCurrentPVPData( Inbound abstractInbound )
	{
		Helper.ShowDebugColor( "Data Receive Reconnect" );
		PVPCurrentDataInbound pvp = ( PVPCurrentDataInbound )abstractInbound;
		GameManager.instance.gameConnector.callBackCurrentPVPData( pvp );
	}

	public void OnRecieveMineDie( Inbound abstractInbound )
	{
		PVPEndGameRewardMineInbound pvp = ( PVPEndGameRewardMineInbound )abstractInbound;
		DialogBehaviour.Instance.waitingPvP.gameObject.SetActive( false );
		// Mode 3 skips all rewards and statistics and only shows the quit dialog before returning
		// to the lobby.
		if ( pvp.mode == 3 )
		{
			DialogBehaviour.Instance.ShowDialog( "System", "Quit Friend battle", delegate
			{
				SceneFading.Instance.LoadLevelAsync( "UILobbyLanII" );
			} );
			return;
		}
		GameManager.instance.data.profile.AddExp( pvp.exp );
		// Read before AddMmr so the loss shown below can be limited to it.
		int mmrBefore = GameManager.instance.data.profile.mmr;
		GameManager.instance.data.profile.AddMmr( pvp.mmr );
		GameManager.instance.data.profile.AddCoin( pvp.coin );
		GameManager.instance.data.profile.UpdateStatistic( 5, 1 );
		GameManager.instance.data.profile.UpdateMission( 1, 1 );
		GameManager.instance.data.profile.UpdateStatistic( 27, pvp.kill );
		GameManager.instance.data.profile.UpdateStatistic( 42, pvp.numOfRival );
		// Clamped after AddMmr has already run, so only the displayed loss is capped at the
		// player's rank before the match. Example: mmr 10 and pvp.mmr -25 shows -10.
		if ( mmrBefore < -pvp.mmr )
		{
			pvp.mmr = -mmrBefore;
		}
		DialogBehaviour.Instance.ShowDialog( "System", "You abandoned the match.\n" + pvp.mmr + " Rank", delegate
		{
			SceneFading.Instance.LoadLevelAsync( "UILobbyLanII" );
		} );
	}
}
