/*
 * Sends solo matchmaking join and leave requests and handles their replies on 101 and 102. A
 * successful join opens the matching popup, hides the solo and friend buttons, and starts the
 * matching timer from zero. returnCode 6 is answered by sending a leave, and any other failure
 * offers only quitting the game. A leave reply requests zone 0 only while the UILobbyLanII scene
 * is active.
 */
using UnifiedNetwork;
using UnityEngine;

public class RoomPVPProtocol : AbstractHandler
{
	public RoomPVPProtocol( Connector connector )
		: base( connector )
	{
		RegisterAllReceiver();
	}

	public void RegisterAllReceiver()
	{
		RegisterReceiver( 101, new RoomPVPInbound(), OnReceiveJoinRoom );
		RegisterReceiver( 102, new RoomPVPInbound(), OnReceiveLeaveRoom );
	}

	public void JoinRoomRequest( RoomPVPOutbound roomPVPOutbound )
	{
		connector.Send( 101, roomPVPOutbound );
	}

	public void ClickLeaveRoom()
	{
		connector.Send( 102 );
	}

	public void OnReceiveJoinRoom( Inbound abstractInbound )
	{
		WaitingRequest.Instance.ClosePanel();
		RoomPVPInbound receive = ( RoomPVPInbound )abstractInbound;
		if ( receive.returnCode == 0 )
		{
			RoomPVPController.instance.popupMatching.SetActive( true );
			RoomPVPController.instance.txtTimeMatching.text = string.Empty;
			RoomPVPController.instance.btnSolo.SetActive( false );
			RoomPVPController.instance.btnFriend.SetActive( false );
			RoomPVPController.instance.txtWaiting.text = "Matching...";
			// Reset before ActiveTimeMatching so the shown time starts at zero.
			RoomPVPController.instance.timeMatching = 0;
			SceneUIController.instance.lobbyController.ClickFight();
			RoomPVPController.instance.ActiveTimeMatching();
		}
		else if ( receive.returnCode == 6 )
		{
			// The leave sent here is answered on 102 and handled by OnReceiveLeaveRoom.
			ClickLeaveRoom();
		}
		else
		{
			DialogBehaviour.Instance.ShowDialog( "System", "Fail", Helper.QuitGame );
		}
	}

	public void OnReceiveLeaveRoom( Inbound abstractInbound )
	{
		WaitingRequest.Instance.ClosePanel();
		RoomPVPInbound receive = ( RoomPVPInbound )abstractInbound;
		if ( UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "UILobbyLanII" )
		{
			GameManager.instance.gameConnector.requestServer.RequestZone( 0 );
		}
	}
}
