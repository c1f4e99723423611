/*
 * Sends friend-list requests to the server and handles the replies. Each request method shows the
 * waiting panel and sends a message id. The receiver registered for that id in the constructor
 * closes the panel, casts the inbound packet and updates GameManager or the friend UI. A reply for
 * the in-game list leads to a second request, 155, for online status, and a reply for the Facebook
 * list leads to 158. Add and delete replies with returnCode 0 reload the in-game list through
 * GetFriendIngameRequest once the dialog is confirmed. Most handlers pick the UI mode the same
 * way: FRIEND while the friend canvas is active, INVITE otherwise.
 */
using Newtonsoft.Json;
using UnifiedNetwork;
using UnityEngine;

public class FriendProtocol : AbstractHandler
{
	public FriendProtocol( Connector connector )
		: base( connector )
	{
		RegisterAllReceiver();
	}

	/// <summary>
	/// Binds each message id to a prototype inbound object and a handler. The same ids are used by
	/// the send methods below, so an id changed on one side must be changed on the other. Ids 123,
	/// 151, 153 and 154 all decode into AddFriendInbound.
	/// </summary>
	public void RegisterAllReceiver()
	{
		RegisterReceiver( 123, new AddFriendInbound(), OnReceiveLoginFacebook );
		RegisterReceiver( 150, new FriendInbound(), OnReceiveGetFriend );
		RegisterReceiver( 157, new FriendInbound(), OnReceiveGetFriendFacebook );
		RegisterReceiver( 155, new FriendIngameOnline(), OnReceiveOnlineFriendIngame );
		RegisterReceiver( 158, new FriendFacebookOnline(), OnReceiveOnlineFriendFacebook );
		RegisterReceiver( 151, new AddFriendInbound(), OnReceiveAddFriendByUserId );
		RegisterReceiver( 153, new AddFriendInbound(), OnReceiveAddByFbId );
		RegisterReceiver( 154, new AddFriendInbound(), OnReceiveDeleteFriend );
	}

	public void LoginFacebookRequest( FriendOutbound friendOutbound )
	{
		// The panel shown here is closed by OnReceiveLoginFacebook when the 123 reply arrives;
		// without that reply it stays open.
		WaitingRequest.Instance.ShowWaitingRequest();
		// Only the facebookId string is sent, not the whole outbound object.
		connector.Send( 123, friendOutbound.facebookId );
	}

	public void GetFriendIngameRequest()
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		connector.Send( 150 );
	}

	public void GetFriendFacebookRequest()
	{
		// A new, empty FriendFacebook is the payload; the reply comes back on 157 as a
		// FriendInbound.
		FriendFacebook ffb = new FriendFacebook();
		WaitingRequest.Instance.ShowWaitingRequest();
		connector.Send( 157, ffb );
	}

	public void AddFriendByUserIdRequest( FriendOutbound friendOutbound )
	{
		Debug.Log( "friendOutbound.userId " + friendOutbound.userId );
		WaitingRequest.Instance.ShowWaitingRequest();
		connector.Send( 151, friendOutbound.userId );
	}

	public void AddFriendByFacebookIdRequest( FriendOutbound friendOutbound )
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		connector.Send( 153, friendOutbound.facebookId );
	}

	public void DeleteFriendRequest( FriendOutbound friendOutbound )
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		connector.Send( 154, friendOutbound.userId );
	}

	public void OnReceiveLoginFacebook( Inbound abstractInbound )
	{
		WaitingRequest.Instance.ClosePanel();
		AddFriendInbound receive = ( AddFriendInbound )abstractInbound;
		PlayerPrefs.SetInt( "RequestFacebook", 1 );
	}

	public void OnReceiveGetFriend( Inbound abstractInbound )
	{
		WaitingRequest.Instance.ClosePanel();
		FriendInbound receive = ( FriendInbound )abstractInbound;
		// The list is cached on GameManager before any UI work, so it is stored even in scenes
		// without a SceneUIController.
		GameManager.instance.data.friendInfo = receive;
		Debug.Log( "RECEIVE DATA Friend" + JsonConvert.SerializeObject( receive ) );
		// Without a SceneUIController the list is only cached, and the online-status request 155
		// is not sent either.
		if ( SceneUIController.instance != null )
		{
			if ( SceneUIController.instance.canvasFriend.activeInHierarchy )
			{
				FriendController.instance.typeFriendUI = TypeFriendUI.FRIEND;
			}
			else
			{
				FriendController.instance.typeFriendUI = TypeFriendUI.INVITE;
			}
			FriendController.instance.ShowListFriend( receive, FriendController.instance.typeFriendUI );
			// Online status is requested only after ShowListFriend has run; its reply is handled
			// by OnReceiveOnlineFriendIngame.
			connector.Send( 155 );
		}
	}

	public void OnReceiveGetFriendFacebook( Inbound abstractInbound )
	{
		FriendFacebook ffb = new FriendFacebook();
		WaitingRequest.Instance.ClosePanel();
		FriendInbound receive = ( FriendInbound )abstractInbound;
		if ( SceneUIController.instance != null )
		{
			if ( SceneUIController.instance.canvasFriend.activeInHierarchy )
			{
				FriendController.instance.typeFriendUI = TypeFriendUI.FRIEND;
			}
			else
			{
				FriendController.instance.typeFriendUI = TypeFriendUI.INVITE;
			}
			// Unlike OnReceiveGetFriend, the online request 158 goes out before the list is shown,
			// with another new FriendFacebook as payload.
			connector.Send( 158, ffb );
			FriendController.instance.ShowListFriendFacebook( receive, FriendController.instance.typeFriendUI );
		}
		// Logs the cached fbUsers, which this handler does not set itself.
		Debug.Log( "RECEIVE DATA FriendFacebook " + JsonConvert.SerializeObject( GameManager.instance.data.fbUsers ) );
		Debug.Log( "RECEIVE DATA FriendFacebook " + JsonConvert.SerializeObject( receive ) );
	}

	public void OnReceiveOnlineFriendIngame( Inbound abstractInbound )
	{
		WaitingRequest.Instance.ClosePanel();
		FriendIngameOnline receive = ( FriendIngameOnline )abstractInbound;
		Debug.Log( "RECEIVE DATA OnReceiveOnlineFriendIngame" + JsonConvert.SerializeObject( receive ) );
		// The mode is chosen again here before ShowListOnlineFriend, using the same canvas check
		// as for the base list.
		if ( SceneUIController.instance.canvasFriend.activeInHierarchy )
		{
			FriendController.instance.typeFriendUI = TypeFriendUI.FRIEND;
		}
		else
		{
			FriendController.instance.typeFriendUI = TypeFriendUI.INVITE;
		}
		FriendController.instance.ShowListOnlineFriend( receive );
	}

	public void OnReceiveOnlineFriendFacebook( Inbound abstractInbound )
	{
		WaitingRequest.Instance.ClosePanel();
		FriendFacebookOnline receive = ( FriendFacebookOnline )abstractInbound;
		Debug.Log( "RECEIVE DATA OnReceiveOnlineFriendFacebook" + JsonConvert.SerializeObject( receive ) );
		if ( SceneUIController.instance.canvasFriend.activeInHierarchy )
		{
			FriendController.instance.typeFriendUI = TypeFriendUI.FRIEND;
		}
		else
		{
			FriendController.instance.typeFriendUI = TypeFriendUI.INVITE;
		}
		FriendController.instance.ShowListOnlineFriendFacebook( receive );
	}

	public void OnReceiveFreeOnlineFriend( Inbound abstractInbound )
	{
		WaitingRequest.Instance.ClosePanel();
		FriendIngameOnline receive = ( FriendIngameOnline )abstractInbound;
		FriendController.instance.ShowListFreeOnlineFriend( receive );
	}

	public void OnReceiveFreeOnlineFriendFacebook( Inbound abstractInbound )
	{
		WaitingRequest.Instance.ClosePanel();
		FriendIngameOnline receive = ( FriendIngameOnline )abstractInbound;
		if ( SceneUIController.instance.canvasFriend.activeInHierarchy )
		{
			FriendController.instance.typeFriendUI = TypeFriendUI.FRIEND;
		}
		else
		{
			FriendController.instance.typeFriendUI = TypeFriendUI.INVITE;
		}
	}

	public void OnReceiveAddFriendByUserId( Inbound abstractInbound )
	{
		WaitingRequest.Instance.ClosePanel();
		AddFriendInbound receive = ( AddFriendInbound )abstractInbound;
		// returnCode 0 is success; every other value gets the same message, whatever the server's
		// reason was.
		if ( receive.returnCode == 0 )
		{
			// GetFriendIngameRequest runs as the dialog callback, so the 150 and 155 chain starts
			// again and the waiting panel reappears.
			DialogBehaviour.Instance.ShowDialog( "MESSAGE", "Friend added", GetFriendIngameRequest );
		}
		else
		{
			DialogBehaviour.Instance.ShowDialog( "MESSAGE", "You are already friends or friend list is full" );
		}
	}

	public void OnReceiveAddByFbId( Inbound abstractInbound )
	{
		WaitingRequest.Instance.ClosePanel();
		// Closes the panel opened by AddFriendByFacebookIdRequest; nothing else reacts to the 153
		// reply.
		AddFriendInbound receive = ( AddFriendInbound )abstractInbound;
	}

	public void OnReceiveDeleteFriend( Inbound abstractInbound )
	{
		WaitingRequest.Instance.ClosePanel();
		AddFriendInbound receive = ( AddFriendInbound )abstractInbound;
		// Follows the same return-code rule as adding: 0 reloads the list after the dialog, and
		// anything else only reports failure.
		if ( receive.returnCode == 0 )
		{
			DialogBehaviour.Instance.ShowDialog( "MESSAGE", "Remove friend successful!", GetFriendIngameRequest );
		}
		else
		{
			DialogBehaviour.Instance.ShowDialog( "MESSAGE", "Remove friend failed!" );
		}
	}
}
