/*
 * Drives the PVP matchmaking and friend-room popups: button handlers build equipment payloads and
 * send them through the protocols on GameManager's connector, while ActiveTimeInvite,
 * ActiveTimeMatching and ActiveTimeFriendRoom start on-screen timers. Each timer is a coroutine
 * that waits one second on the shared timeCounter, updates its text and then starts a fresh copy
 * of itself. So StopAllCoroutines in ClickLeaveRoom or CloseMatching is what ends a chain early.
 * Friend-room state lives in shared fields: roomId and host details for invitations, listIdInvite
 * for guests, and numberFriendJoin, which the room countdown reads to decide whether to leave.
 * Start must run before the handlers, since it creates listIdInvite and timeCounter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TestRoomPVP : MonoBehaviour {
	/// <summary>
	/// Set to this in Start, so a later-started instance replaces it.
	/// </summary>
	public static TestRoomPVP instance;
	public GameObject btnSolo;
	public GameObject btnFriend;
	/// <summary>
	/// One-second wait created in Start and yielded by all three countdown coroutines.
	/// </summary>
	public WaitForSeconds timeCounter;
	[Header("PVP")] 
	public GameObject popupMatching;
	public Text txtWaiting;
	public Text txtTimeMatching;
	/// <summary>
	/// Seconds spent matching; WaitMatching only counts up, and ActiveTimeMatching resets it to 0.
	/// </summary>
	public Int32 timeMatching = 0;
	Int32 secondTime;
	Int32 minuteTime;
	public Button btnCloseMatching;

	[Header("FRIEND")] 
	public TypeFriendRoom typeFriendRoom;
	public GameObject popupInvite;
	public Text txtContentInvite;
	public Text txtWaitingFriend;
	/// <summary>
	/// Ready players including the host slot, rebuilt from 1 by ActiveFriendJoinRoom; if it is
	/// below 2 when the room countdown ends, the room is left.
	/// </summary>
	public Int32 numberFriendJoin = 1;
	/// <summary>
	/// Seconds left on the invitation, which must be set before ActiveTimeInvite; being a Byte, a
	/// value of 0 wraps to 255 on the first decrement.
	/// </summary>
	public Byte timeWait;
	/// <summary>
	/// Room countdown in seconds, reset to 30 by ActiveTimeFriendRoom.
	/// </summary>
	float timeFriendRoom = 30f;
	public GameObject popupCreated;
	/// <summary>
	/// Guest ids; this same list object is handed to both the create and the invite-more payloads.
	/// </summary>
	public List<Int64> listIdInvite;
	public List<FriendInRoom> listFriendJoin;
	public Int64 hostId;
	public Int32 roomId;
	public String hostName;
	public Int32 hostAvatar;
	public Int64 idFriendCreate;
	public Button btnInvite;
	public Button btnCloseRoom;

	void Start () {
		instance = this;
		listIdInvite = new List<long> ();

		btnCloseMatching.onClick.AddListener (() => {
			CloseMatching ();
		});
		btnInvite.onClick.AddListener (() => {
			ClickInvite ();
		});
		btnCloseRoom.onClick.AddListener (() => {
			ClickLeaveRoom ();
		});
		timeCounter = new WaitForSeconds (1f);
		timeMatching = 0;
		typeFriendRoom = TypeFriendRoom.HOST;

	}

	public void ClickCreateFriendRoom(){
		FriendRoomOutbound friendRoomPara = new FriendRoomOutbound ();
		friendRoomPara.mode = 1;
		friendRoomPara.capacity = 4;
		// guests is the listIdInvite object itself, not a copy, so later changes to listIdInvite
		// show in this payload.
		friendRoomPara.guests = listIdInvite;
		Debug.Log (friendRoomPara.guests.Count);
		friendRoomPara.pvpEquipped = new PVPEquipped ();
		friendRoomPara.pvpEquipped.hero = Config.ConvertIdHeroClientToServer ((Int32)GameManager.instance.typePlayer);
		friendRoomPara.pvpEquipped.bomb = GameManager.instance.idStyleBombHero;
		friendRoomPara.pvpEquipped.skin = GameManager.instance.idSkinHero;
		friendRoomPara.pvpEquipped.effect = GameManager.instance.idFXbombHero;
		friendRoomPara.pvpEquipped.items = new List<Int32> ();
		friendRoomPara.pvpEquipped.powerUps = new List<Int32> ();
		// Three equipment slots where -1 marks an empty slot; a power-up is also dropped unless
		// the profile still holds it. Example: items {5,-1,7} give [5,7].
		for(int i = 0;i<3;i++)
		{
			if(GameManager.instance.listIndexItemPlayer[i] != -1)
			{
				friendRoomPara.pvpEquipped.items.Add(GameManager.instance.listIndexItemPlayer[i]);
			}
			if(GameManager.instance.listIndexPowerup[i] != -1)
			{
				if(GameManager.instance.data.profile.CheckContainItem(GameManager.instance.listIndexPowerup[i]))
				{
					friendRoomPara.pvpEquipped.powerUps.Add(GameManager.instance.listIndexPowerup[i]);
				}
			}
		}
		GameManager.instance.gameConnector.friendRoomProtocol.ClickCreateFriendRoom (friendRoomPara);
	}

	public void ClickAcceptInvite(){
		ReplyFriendInvitation replyFriend = new ReplyFriendInvitation ();
		replyFriend.roomId = this.roomId;
		replyFriend.isAccept = true;
		replyFriend.pvpEquipped = new PVPEquipped ();
		replyFriend.pvpEquipped.hero = Config.ConvertIdHeroClientToServer ((Int32)GameManager.instance.typePlayer);
		replyFriend.pvpEquipped.bomb = GameManager.instance.idStyleBombHero;
		replyFriend.pvpEquipped.effect = GameManager.instance.idFXbombHero;
		replyFriend.pvpEquipped.skin = GameManager.instance.idSkinHero;
		replyFriend.pvpEquipped.items = new List<Int32> ();
		replyFriend.pvpEquipped.powerUps = new List<Int32> ();
		// Same slot filter as ClickCreateFriendRoom.
		for(int i = 0;i<3;i++)
		{
			if(GameManager.instance.listIndexItemPlayer[i] != -1 )
			{
				replyFriend.pvpEquipped.items.Add(GameManager.instance.listIndexItemPlayer[i]);
			}
			if(GameManager.instance.listIndexPowerup[i] != -1)
			{
				if( GameManager.instance.data.profile.CheckContainItem(GameManager.instance.listIndexPowerup[i]))
				{
					replyFriend.pvpEquipped.powerUps.Add(GameManager.instance.listIndexPowerup[i]);
				}
			}
		}
		GameManager.instance.gameConnector.friendRoomProtocol.ClickReplyFriendInvitation (replyFriend);
		popupInvite.SetActive(false);
	}

	public void ClickCancelInvite(){
		popupInvite.SetActive(false);
		// A refusal carries no pvpEquipped, only the room id and isAccept false.
		ReplyFriendInvitation replyFriend = new ReplyFriendInvitation ();
		replyFriend.roomId = this.roomId;
		replyFriend.isAccept = false;
		GameManager.instance.gameConnector.friendRoomProtocol.ClickReplyFriendInvitation (replyFriend);
	}


	
	public void ClickInviteMoreFriend(FriendInviteMoreOutbound dataOutbound){
		GameManager.instance.gameConnector.friendRoomProtocol.ClickInviteMoreFriends (dataOutbound);
	}



	public void ClickTestVsPlayer(){
		RoomPVPOutbound roomPVPpara = new RoomPVPOutbound ();
		roomPVPpara.mode = 1;
		roomPVPpara.pvpEquipped = new PVPEquipped ();
		roomPVPpara.pvpEquipped.hero = Config.ConvertIdHeroClientToServer ((Int32)GameManager.instance.typePlayer);
		roomPVPpara.pvpEquipped.bomb = GameManager.instance.idStyleBombHero;
		roomPVPpara.pvpEquipped.effect = GameManager.instance.idFXbombHero;
		roomPVPpara.pvpEquipped.skin = GameManager.instance.idSkinHero;
		roomPVPpara.pvpEquipped.items = new List<Int32> ();
		roomPVPpara.pvpEquipped.powerUps = new List<Int32> ();
		for(int i = 0;i<3;i++)
		{
			if(GameManager.instance.listIndexItemPlayer[i] != -1)
			{
				roomPVPpara.pvpEquipped.items.Add(GameManager.instance.listIndexItemPlayer[i]);
			}
			if(GameManager.instance.listIndexPowerup[i] != -1)
			{
				if(GameManager.instance.data.profile.CheckContainItem(GameManager.instance.listIndexPowerup[i]))
				{
					roomPVPpara.pvpEquipped.powerUps.Add(GameManager.instance.listIndexPowerup[i]);
				}
			}
		}
		GameManager.instance.gameConnector.roomPVPProtocol.JoinRoomRequest (roomPVPpara);
	}
	
	public void ClickTestVSFriend(){
		GameManager.instance.gameConnector.friendProtocol.GetFriendIngameRequest ();
	}
	
	public void ClickRefreshFriend(){
		FriendController.instance.ResetUI ();
		GameManager.instance.gameConnector.friendProtocol.GetFriendIngameRequest ();
	}


	public void ClickInvite(){
		// An open created-room popup means a room already exists, so the selected ids go out as an
		// invite-more request; otherwise a new room is created with them as guests.
		if (popupCreated.activeInHierarchy) {
			FriendInviteMoreOutbound inviteMore = new FriendInviteMoreOutbound ();
			inviteMore.size = this.listIdInvite.Count;
			inviteMore.listFriendId = this.listIdInvite;
			ClickInviteMoreFriend(inviteMore);
		} else {
			ClickCreateFriendRoom ();
		}
	}

	public void ClickLeaveRoom(){
		ClearFriendJoinRoom ();
		popupCreated.SetActive (false);
		// Stops every coroutine on this component, including the room countdown and any matching
		// or invite timer.
		StopAllCoroutines ();
		GameManager.instance.gameConnector.friendRoomProtocol.ClickLeaveRoom ();
	}

	public void ActiveTimeInvite(String hostName){
		// Shows the starting count before the first one-second tick.
		txtContentInvite.text = String.Format("{0} want to challenger you. Beat him! ({1}s)", hostName,timeWait);
		StartCoroutine (WaitInvite (hostName));
	}

	public void ActiveTimeMatching(){
		timeMatching = 0;
		txtTimeMatching.text = "00:00";
		StartCoroutine (WaitMatching ());
	}

	public void ActiveTimeFriendRoom(){
		timeFriendRoom = 30;
		// Shows 00:30 as the starting text.
		txtWaitingFriend.text = String.Format ("00:{0}", timeFriendRoom);
		StartCoroutine (WaitFriendRoom ());
	}
	
	IEnumerator WaitInvite(String hostName){
		yield return timeCounter;
		// Example: timeWait 10 shows 9 after one second, and the popup hides on the tenth tick,
		// when it reaches 0.
		timeWait--;
		txtContentInvite.text = String.Format("{0} want to challenger you. Beat him! ({1}s)", hostName,timeWait);
		if (timeWait > 0) {
			// Starts a new coroutine instead of looping inside this one.
			StartCoroutine (WaitInvite (hostName));
		} else {
			popupInvite.SetActive(false);
		}
	}

	IEnumerator WaitMatching(){
		yield return timeCounter;
		timeMatching++;
		// Example: 75 seconds gives 1 and 15, shown as 01:15; 605 gives 10:05, because minutes of
		// 10 or more are not padded.
		minuteTime = timeMatching / 60;
		secondTime = timeMatching % 60;
		if (minuteTime < 10) {
			if (secondTime < 10) {
				txtTimeMatching.text = String.Format ("0{0}:0{1}", minuteTime, secondTime);
			} else {
				txtTimeMatching.text = String.Format ("0{0}:{1}", minuteTime, secondTime);
			}
		} else {
			if(secondTime < 10){
				txtTimeMatching.text = String.Format ("{0}:0{1}", minuteTime, secondTime);
			} else {
				txtTimeMatching.text = String.Format ("{0}:{1}", minuteTime, secondTime);
			}
		}
		// Restarts unconditionally, so the matching time runs until StopAllCoroutines.
		StartCoroutine (WaitMatching ());
	}

	IEnumerator WaitFriendRoom(){
		yield return timeCounter;
		timeFriendRoom --;
		// Float division and remainder cast down; 9 seconds left shows 00:09.
		minuteTime = (Int32) (timeFriendRoom / 60);
		secondTime = (Int32) (timeFriendRoom % 60);
		if (minuteTime < 10) {
			if (secondTime < 10) {
				txtWaitingFriend.text = String.Format ("0{0}:0{1}", minuteTime, secondTime);
			} else {
				txtWaitingFriend.text = String.Format ("0{0}:{1}", minuteTime, secondTime);
			}
		} else {
			if(secondTime < 10){
				txtWaitingFriend.text = String.Format ("{0}:0{1}", minuteTime, secondTime);
			} else {
				txtWaitingFriend.text = String.Format ("{0}:{1}", minuteTime, secondTime);
			}
		}
		if (timeFriendRoom > 0) {
			StartCoroutine (WaitFriendRoom ());
		} else {
			// Only the host counted means no friend became ready, so the room is left; with a
			// friend ready, the timer just stops at 00:00.
			if(numberFriendJoin < 2){
				this.ClickLeaveRoom();
			}
		}
	}
	
	public void CloseMatching(){
		popupMatching.SetActive (false);
		btnSolo.SetActive (true);
		btnFriend.SetActive (true);
		StopAllCoroutines ();
		// Leaves through roomPVPProtocol, whereas ClickLeaveRoom uses friendRoomProtocol.
		GameManager.instance.gameConnector.roomPVPProtocol.ClickLeaveRoom ();
	}

	public void ActiveFriendJoinRoom(FriendRoomState friendRoom,TypeFriendRoom typePlayer){
		if(popupCreated.activeInHierarchy){} else { popupCreated.SetActive (true); }

		// Slot 0 always shows the host: the player's own profile when hosting, otherwise the
		// stored hostName and hostAvatar.
		if (typePlayer == TypeFriendRoom.HOST) {
			listFriendJoin [0].SetReady (GameManager.instance.data.profile.name, GameManager.instance.data.GetAvatar (GameManager.instance.data.profile.avatarId));
		} else {
			listFriendJoin [0].SetReady (this.hostName, GameManager.instance.data.GetAvatar (this.hostAvatar));
		}
		numberFriendJoin = 1;
		// Slot i shows listFriend[i-1]: state 1 is ready and counted, 2 refused, 0 waiting, and
		// any other state leaves the slot as it was. Example: states {1,0,1} give numberFriendJoin
		// 3. listFriendJoin needs sizeFriend + 1 entries.
		for (int i = 1; i <= friendRoom.sizeFriend; i++) {
			switch (friendRoom.listFriend[i-1].state) {
			case 1:
				listFriendJoin[i].SetReady(friendRoom.listFriend[i-1].name,GameManager.instance.data.GetAvatar(friendRoom.listFriend[i-1].avatar));
				numberFriendJoin++;
				break;
			case 2:
				listFriendJoin[i].SetRefused();
				break;
			case 0:
				listFriendJoin[i].SetWaiting();
				break;
			default:break;
			}
		}

	}

	public void ClearFriendJoinRoom(){
		// Resets slots 1 to 3 and leaves host slot 0, so listFriendJoin needs at least four
		// entries.
		for (int i = 1; i < 4; i++) {
			listFriendJoin[i].ResetInfo();
		}
	}
}
