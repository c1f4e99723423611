/*
 * Button handlers that each build a FriendOutbound with one fixed facebookId or userId and pass it
 * to the friend protocol on GameManager's connector; ClickTestGetFriend sends the friend-list
 * request with no payload.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestFriend : MonoBehaviour {
	void Start(){}
	public void ClickTestGetFriend(){
		GameManager.instance.gameConnector.friendProtocol.GetFriendIngameRequest ();
	}
	public void ClickTestAddFriendByFbID(){
		// Only facebookId is set here, yet the request goes through AddFriendByUserIdRequest, the
		// same call the user-id handler makes.
		FriendOutbound friendPara = new FriendOutbound ();
		friendPara.facebookId = 565408940323986;
		GameManager.instance.gameConnector.friendProtocol.AddFriendByUserIdRequest (friendPara);
	}
	public void ClickTestAddFriendByUserId(){
		FriendOutbound friendPara = new FriendOutbound ();
		friendPara.userId = 963;
		GameManager.instance.gameConnector.friendProtocol.AddFriendByUserIdRequest (friendPara);
	}
	public void ClickTestLoginFb(){
		FriendOutbound friendPara = new FriendOutbound ();
		friendPara.facebookId = 1262954993800465;
		GameManager.instance.gameConnector.friendProtocol.LoginFacebookRequest (friendPara);
	}
	public void ClickTestDeleteFriend(){
		FriendOutbound friendPara = new FriendOutbound ();
		friendPara.userId = 902;
		GameManager.instance.gameConnector.friendProtocol.DeleteFriendRequest (friendPara);
	}

}
