/*
 * Handles friend-battle rooms. The Click methods send create, reply, invite-more and leave
 * messages. The registered receivers update RoomPVPController when the server answers or pushes
 * invitations and room state. A host whose room is created is marked HOST and zone 3 is requested.
 * A player who receives an invitation is marked FRIEND, and OnReceiveRoomState passes that stored
 * role on.
 */
using UnifiedNetwork;
using UnityEngine;

public class FriendRoomProtocol : AbstractHandler
{
	public FriendRoomProtocol( Connector connector )
		: base( connector )
	{
		RegisterAllReceiver();
	}

	/// <summary>
	/// Message 102 is sent by ClickLeaveRoom but is not registered here; RoomPVPProtocol registers
	/// 102 and handles that reply.
	/// </summary>
	public void RegisterAllReceiver()
	{
		RegisterReceiver( 103, new FriendRoomInbound(), OnReceiveCreateFriendRoom );
		RegisterReceiver( 106, new FriendRoomInvitation(), OnReceiveFriendInvitation );
		RegisterReceiver( 104, new FriendRoomInbound(), OnReceiveReplyFriendInvitation );
		RegisterReceiver( 107, new FriendRoomInbound(), OnReceiveInviteMoreFriends );
		RegisterReceiver( 105, new FriendRoomState(), OnReceiveRoomState );
	}

	public void ClickCreateFriendRoom( FriendRoomOutbound friendRoomOutbound )
	{
		// Sends the whole outbound object; the answer arrives on 103 in OnReceiveCreateFriendRoom.
		connector.Send( 103, friendRoomOutbound );
	}

	public void ClickReplyFriendInvitation( ReplyFriendInvitation replyFriendOutbound )
	{
		connector.Send( 104, replyFriendOutbound );
	}

	public void ClickInviteMoreFriends( FriendInviteMoreOutbound friendOutbound )
	{
		connector.Send( 107, friendOutbound );
	}

	public void ClickLeaveRoom()
	{
		connector.Send( 102 );
	}

	public void OnReceiveCreateFriendRoom( Inbound abstractInbound )
	{
		FriendRoomInbound receive = ( FriendRoomInbound )abstractInbound;
		// returnCode 0 means the room was created; any nonzero code is reported as the friend
		// being busy.
		if ( receive.returnCode == 0 )
		{
			RoomPVPController.instance.popupCreated.SetActive( true );
			RoomPVPController.instance.ActiveTimeFriendRoom();
			// OnReceiveRoomState passes this role on, so it has to be set here before any 105
			// state update arrives.
			RoomPVPController.instance.typeFriendRoom = TypeFriendRoom.HOST;
			FriendController.instance.ClickCloseInvite();
			GameManager.instance.gameConnector.requestServer.RequestZone( 3 );
		}
		else
		{
			DialogBehaviour.Instance.ShowDialog( "SYSTEM", "Your Friend is busy" );
		}
	}

	public void OnReceiveFriendInvitation( Inbound abstractInbound )
	{
		FriendRoomInvitation receive = ( FriendRoomInvitation )abstractInbound;
		// content 0 is a new invitation and 1 closes one; other values are ignored.
		if ( receive.content == 0 )
		{
			// While an invite popup is already open, a second invitation is dropped, and the
			// stored room and host remain those of the first.
			if ( !RoomPVPController.instance.popupInvite.activeInHierarchy )
			{
				RoomPVPController.instance.typeFriendRoom = TypeFriendRoom.FRIEND;
				RoomPVPController.instance.timeWait = receive.timeWait;
				RoomPVPController.instance.roomId = receive.roomId;
				RoomPVPController.instance.hostId = receive.hostId;
				RoomPVPController.instance.hostName = receive.hostName;
				RoomPVPController.instance.hostAvatar = receive.avatar;
				RoomPVPController.instance.ActiveTimeInvite( receive.hostName );
				RoomPVPController.instance.popupInvite.SetActive( true );
			}
		}
		else if ( receive.content == 1 )
		{
			// This closes the popup and stops the invite timer even if no popup was open.
			DialogBehaviour.Instance.ShowDialog( "CLOSED", "This room closed" );
			RoomPVPController.instance.popupInvite.SetActive( false );
			RoomPVPController.instance.CloseActiveTime();
		}
	}

	public void OnReceiveReplyFriendInvitation( Inbound abstractInbound )
	{
		FriendRoomInbound receive = ( FriendRoomInbound )abstractInbound;
		// Only failures are shown; a 0 reply changes nothing here.
		if ( receive.returnCode != 0 )
		{
			DialogBehaviour.Instance.ShowDialog( "FAILED", "This room can be closed or other problems" );
		}
	}

	public void OnReceiveInviteMoreFriends( Inbound abstractInbound )
	{
		FriendRoomInbound receive = ( FriendRoomInbound )abstractInbound;
	}

	public void OnReceiveRoomState( Inbound abstractInbound )
	{
		FriendRoomState receive = ( FriendRoomState )abstractInbound;
		// The state is shown according to the role stored by OnReceiveCreateFriendRoom or
		// OnReceiveFriendInvitation.
		RoomPVPController.instance.ActiveFriendJoinRoom( receive, RoomPVPController.instance.typeFriendRoom );
	}

	public void OnReceiveLeaveRoom( Inbound abstractInbound )
	{
		FriendRoomInbound receive = ( FriendRoomInbound )abstractInbound;
	}
}
