/*
 * Runs the PVP lobby screen: random matching with a running elapsed-time display, and friend rooms
 * where the player either hosts and invites friends or answers an invitation. Create, accept and
 * random-join requests carry the hero, bomb style, skin, effect and up to three items and
 * power-ups read from GameManager.instance, and are passed to protocol objects on the game
 * connector. Server-driven updates arrive through ActiveFriendJoinRoom and the ActiveTime methods;
 * each ActiveTime method stops the coroutine it started before. Closing paths call
 * StopAllCoroutines, which also ends any friend-list cooldown, so they start IERefresh again when
 * isRefresh is false.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RoomPVPController : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so reads through it before Start has run see null; WaitShowReInvite also
	/// calls back through it.
	/// </summary>
	public static RoomPVPController instance;
	public GameObject btnSolo, btnFriend;
	/// <summary>
	/// One shared one-second wait, created in Start and yielded by all three countdown coroutines.
	/// </summary>
	public WaitForSeconds timeCounter;

#region PVP
	[Header ("PVP")]
	// UI
	public GameObject popupMatching; // canvas PVP
	public Text txtWaiting; // count down time
	public Text txtTimeMatching;
	/// <summary>
	/// Elapsed matching seconds, incremented once per tick by WaitMatching and split into
	/// minuteTime and secondTime for display.
	/// </summary>
	public int timeMatching;
	/// <summary>
	/// Scratch values shared by WaitMatching and WaitFriendRoom, recomputed on every tick before
	/// use.
	/// </summary>
	private int secondTime, minuteTime;
	public Button btnCloseMatching;
#endregion

#region FRIEND
	[Header ("FRIEND")]
	// UI
	public TypeFriendRoom typeFriendRoom;
	public GameObject popupInvite; // canvas PVP
	public Text txtContentInvite; // count down time
	public Text txtWaitingFriend;
	/// <summary>
	/// Seconds the invite popup counts down; as a byte it ranges from 0 to 255, and 0 makes
	/// WaitInvite hide the popup at once.
	/// </summary>
	public byte timeWait;
	public GameObject popupCreated;

	// DATA
	public List<long> listIdInvite;
	/// <summary>
	/// Slot 0 shows the host and slots 1 to 3 the guests, so the list needs at least four entries.
	/// </summary>
	public List<FriendInRoom> listFriendJoin;
	public long hostId;
	public int roomId;
	public string hostName;
	public int hostAvatar;
	public long idFriendCreate;
	/// <summary>
	/// Host plus ready guests, recounted on each ActiveFriendJoinRoom; a value below 2 when the
	/// room countdown ends means no guest joined.
	/// </summary>
	public int numberFriendJoin = 1;
	public int numberFriendRefused = 0;
	public Button btnInvite;
	public Button btnCloseRoom;
	/// <summary>
	/// Seconds left in the friend room; ActiveTimeFriendRoom resets it to 30 and WaitFriendRoom
	/// counts it down.
	/// </summary>
	float timeFriendRoom  = 30;
	/// <summary>
	/// True when a friend-list refresh may be sent; IERefresh holds it false during the cooldown.
	/// </summary>
	public bool isRefresh;
	/// <summary>
	/// Stored handles let one timer be stopped with StopCoroutine without touching the others.
	/// </summary>
	private IEnumerator waitFriendRoom;
	private IEnumerator waitInvite;
	private IEnumerator waitMatching;
#endregion

	void Start () {
		instance = this;
		listIdInvite = new List<long> ();

		btnCloseMatching.onClick.AddListener (() => CloseMatching ());

		btnInvite.onClick.AddListener (() => ClickInvite());
        
        btnCloseRoom.onClick.AddListener (() => ClickLeaveRoom());

		timeCounter = new WaitForSeconds (1f);
		timeMatching = 0;
		typeFriendRoom = TypeFriendRoom.HOST;
		isRefresh = true;
	}

    private void OnApplicationFocus(bool hasFocus)
    {
        // Losing focus while the created-room popup is shown leaves the room and the server zone.
        if (!hasFocus && popupCreated.activeInHierarchy)
        {
            ClickLeaveRoom();
            print("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
        }
    }
    #region Friend
    public void ClickCreateFriendRoom () {
		// Duplicate ids are dropped before sending, so [5, 5, 7] goes out as [5, 7].
		List<long> distinctList = listIdInvite.Distinct ().ToList ();

		FriendRoomOutbound friendDataOutbound = new FriendRoomOutbound ();
		friendDataOutbound.mode = 1;
		// Capacity 4 matches the host slot plus three guest slots in listFriendJoin.
		friendDataOutbound.capacity = 4;
		friendDataOutbound.guests = distinctList;

		Debug.Log (friendDataOutbound.guests.Count);

		friendDataOutbound.pvpEquipped = new PVPEquipped ();
		friendDataOutbound.pvpEquipped.hero = Config.ConvertIdHeroClientToServer ((int) GameManager.instance.typePlayer);
		friendDataOutbound.pvpEquipped.bomb = GameManager.instance.idStyleBombHero;
		friendDataOutbound.pvpEquipped.skin = GameManager.instance.idSkinHero;
		friendDataOutbound.pvpEquipped.effect = GameManager.instance.idFXbombHero;
		friendDataOutbound.pvpEquipped.items = new List<int> ();
		friendDataOutbound.pvpEquipped.powerUps = new List<int> ();
		// Reads three slots from each equipment list, so both need at least three entries; -1
		// marks an empty slot and is skipped, e.g. items [3, -1, 8] sends [3, 8]. Power-ups are
		// also sent only when CheckContainItem confirms them.
		for (int i = 0; i < 3; i++) {
            if (GameManager.instance.listIndexItemPlayer[i] != -1)
            {
                friendDataOutbound.pvpEquipped.items.Add(GameManager.instance.listIndexItemPlayer[i]);
            }
			if (GameManager.instance.listIndexPowerup[i] != -1 && GameManager.instance.data.profile.CheckContainItem (GameManager.instance.listIndexPowerup[i])) {
                
                friendDataOutbound.pvpEquipped.powerUps.Add(GameManager.instance.listIndexPowerup[i]);
			}
		}

		GameManager.instance.gameConnector.friendRoomProtocol.ClickCreateFriendRoom (friendDataOutbound);
	}

    /// <summary>
    /// Sends the same equipment build as room creation, with the invitation's roomId and acceptance
    /// set.
    /// </summary>
    public void ClickAcceptInvite () {
		ReplyFriendInvitation sendData = new ReplyFriendInvitation ();
		sendData.roomId = roomId;
		sendData.isAccept = true;
		sendData.pvpEquipped = new PVPEquipped ();
            sendData.pvpEquipped.hero = Config.ConvertIdHeroClientToServer ((int) GameManager.instance.typePlayer);
            sendData.pvpEquipped.bomb = GameManager.instance.idStyleBombHero;
            sendData.pvpEquipped.effect = GameManager.instance.idFXbombHero;
            sendData.pvpEquipped.skin = GameManager.instance.idSkinHero;
            sendData.pvpEquipped.items = new List<int> ();
            sendData.pvpEquipped.powerUps = new List<int> ();
            for (int i = 0; i < 3; i++) {
				if (GameManager.instance.listIndexItemPlayer[i] != -1) {
					sendData.pvpEquipped.items.Add (GameManager.instance.listIndexItemPlayer[i]);
				}
				if (GameManager.instance.listIndexPowerup[i] != -1 && GameManager.instance.data.profile.CheckContainItem (GameManager.instance.listIndexPowerup[i])) {
					
					sendData.pvpEquipped.powerUps.Add (GameManager.instance.listIndexPowerup[i]);
				}
            }

		GameManager.instance.gameConnector.friendRoomProtocol.ClickReplyFriendInvitation (sendData);
		popupInvite.SetActive (false);
		// Also stops the WaitInvite countdown that would otherwise keep rewriting the hidden popup
		// text.
		StopAllCoroutines ();
		if (!isRefresh) StartCoroutine (IERefresh ());
		PutGAJoinRoomFriends();
	}

	/// <summary>
	/// A refusal carries only the roomId and isAccept false, with no equipment.
	/// </summary>
	public void ClickCancelInvite () {
		popupInvite.SetActive (false);
		ReplyFriendInvitation data = new ReplyFriendInvitation ();
		data.roomId = roomId;
		data.isAccept = false;

		StopAllCoroutines ();
		if (!isRefresh) StartCoroutine (IERefresh ());
		GameManager.instance.gameConnector.friendRoomProtocol.ClickReplyFriendInvitation (data);
	}

    public void CloseActiveTime () {
		StopAllCoroutines ();
		if (!isRefresh) StartCoroutine (IERefresh ());
	}

	public void ClickInviteMoreFriend (FriendInviteMoreOutbound dataOutbound) {
		GameManager.instance.gameConnector.friendRoomProtocol.ClickInviteMoreFriends (dataOutbound);
	}
    #endregion

    /// <summary>
    /// Random-match join request, mode 1, carrying the player's equipment built the same way as for
    /// friend rooms.
    /// </summary>
    public void ClickTestVsPlayer() {
		RoomPVPOutbound data = new RoomPVPOutbound ();
        data.mode = 1;
        data.pvpEquipped = new PVPEquipped();
        data.pvpEquipped.hero = Config.ConvertIdHeroClientToServer((int)GameManager.instance.typePlayer);
        data.pvpEquipped.bomb = GameManager.instance.idStyleBombHero;
        data.pvpEquipped.effect = GameManager.instance.idFXbombHero;
        data.pvpEquipped.skin = GameManager.instance.idSkinHero;
        data.pvpEquipped.items = new List<int>();
        data.pvpEquipped.powerUps = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            if (GameManager.instance.listIndexItemPlayer[i] != -1)
            {
                data.pvpEquipped.items.Add(GameManager.instance.listIndexItemPlayer[i]);
            }
            if (GameManager.instance.listIndexPowerup[i] != -1 && GameManager.instance.data.profile.CheckContainItem(GameManager.instance.listIndexPowerup[i]))
            {

                data.pvpEquipped.powerUps.Add(GameManager.instance.listIndexPowerup[i]);
            }
        }
        GameManager.instance.gameConnector.roomPVPProtocol.JoinRoomRequest (data);
	}

    public void ClickTestVSFriend() {
		GameManager.instance.gameConnector.friendProtocol.GetFriendIngameRequest ();
    }

	/// <summary>
	/// Ignored during the cooldown; otherwise clears the friend UI, requests in-game friends, adds
	/// Facebook friends when logged in, and starts the ten-second cooldown.
	/// </summary>
	public void ClickRefreshFriendInvite () {
		if (isRefresh) {
			FriendController.instance.ResetUI ();
			GameManager.instance.gameConnector.friendProtocol.GetFriendIngameRequest ();
			if (Facebook.Unity.FB.IsLoggedIn) {
				GameManager.instance.gameConnector.friendProtocol.GetFriendFacebookRequest ();
			}
			StartCoroutine (IERefresh ());
		}
	}

	public IEnumerator IERefresh () {
		// isRefresh stays false for ten seconds so repeated taps cannot send new friend-list
		// requests. If StopAllCoroutines runs during this wait, the cooldown is started again.
		isRefresh = false;
		yield return new WaitForSeconds (10);
		isRefresh = true;
	}

	public void ClickInvite () {
		// An active created-room popup means a room already exists, so friends are added to it
		// instead of creating a new one; the listIdInvite object itself is passed.
		if (popupCreated.activeInHierarchy) {
            FriendInviteMoreOutbound dataOutbound = new FriendInviteMoreOutbound();
            dataOutbound.size = listIdInvite.Count;
            dataOutbound.listFriendId = listIdInvite;
            ClickInviteMoreFriend(dataOutbound);
        } else {
            ClickCreateFriendRoom ();
        }

		// Only counts of 1, 2 or 3 produce an analytics event.
		PutGAInviteNumberFriends (listIdInvite.Count);
	}

	/// <summary>
	/// Clears guest slots, hides the room popup, stops only the room countdown, then tells the
	/// server to leave and requests zone 0.
	/// </summary>
	public void ClickLeaveRoom () {
		ClearFriendJoinRoom ();
		popupCreated.SetActive (false);
		if (waitFriendRoom != null) {
			StopCoroutine (waitFriendRoom);
		}
		GameManager.instance.gameConnector.friendRoomProtocol.ClickLeaveRoom ();
        GameManager.instance.gameConnector.requestServer.RequestZone(0);
    }

	public void ActiveTimeInvite (string hostName) {
		// Text is set before the coroutine starts so the full timeWait shows before the first
		// tick.
		txtContentInvite.text = string.Format ("{0} want to challenger you. Beat him! ({1}s)", hostName, timeWait);
		if (waitInvite != null) {
			StopCoroutine (waitInvite);
		}
		waitInvite = WaitInvite (hostName);
		StartCoroutine (waitInvite);
	}

	public void ActiveTimeMatching () {
		txtTimeMatching.text = "00:00";
		if (waitMatching != null) {
			StopCoroutine (waitMatching);
		}
		waitMatching = WaitMatching ();
		StartCoroutine (waitMatching);
	}

	public void ActiveTimeFriendRoom () {
		timeFriendRoom = 30;
		// Formats the float 30 as "30", giving "00:30".
		txtWaitingFriend.text = string.Format ("00:{0}", timeFriendRoom);
		if (waitFriendRoom != null) {
			StopCoroutine (waitFriendRoom);
		}
		waitFriendRoom = WaitFriendRoom ();
		StartCoroutine (waitFriendRoom);
	}

	IEnumerator WaitInvite (string hostName) {
		// With timeWait 10 the text shows 10 down to 1, one per second, and the popup hides after
		// ten seconds.
		for (int i = 0; i < timeWait; i++) {
			txtContentInvite.text = string.Format ("{0} want to challenger you. Beat him! ({1}s)", hostName, timeWait - i);
			yield return timeCounter;
		}
		popupInvite.SetActive (false);
	}

	IEnumerator WaitMatching () {
		// Each tick loops within this coroutine, so StopCoroutine(waitMatching) stops the timer.
		while (true) {
			yield return timeCounter;
			timeMatching++;
			// For 75 seconds this gives 1 and 15, shown as "01:15"; 605 seconds shows as "10:05".
			minuteTime = timeMatching / 60;
			secondTime = timeMatching % 60;
			if (minuteTime < 10) {
				if (secondTime < 10) {
					txtTimeMatching.text = string.Format ("0{0}:0{1}", minuteTime, secondTime);
				} else {
					txtTimeMatching.text = string.Format ("0{0}:{1}", minuteTime, secondTime);
				}
			} else {
				if (secondTime < 10) {
					txtTimeMatching.text = string.Format ("{0}:0{1}", minuteTime, secondTime);
				} else {
					txtTimeMatching.text = string.Format ("{0}:{1}", minuteTime, secondTime);
				}
			}
		}
	}

	IEnumerator WaitFriendRoom () {
		// Each tick subtracts one and redraws, e.g. 30 becomes 29 and shows "00:29"; the loop ends
		// after "00:00" is shown.
		while (timeFriendRoom > 0) {
			yield return timeCounter;
			timeFriendRoom--;
            minuteTime = (int)(timeFriendRoom / 60);
            secondTime = (int)(timeFriendRoom % 60);
            if (minuteTime < 10) {
                if (secondTime < 10) {
                    txtWaitingFriend.text = string.Format("0{0}:0{1}", minuteTime, secondTime);
                }
                else {
                    txtWaitingFriend.text = string.Format("0{0}:{1}", minuteTime, secondTime);
                }
            }
            else {
                if (secondTime < 10) {
                    txtWaitingFriend.text = string.Format("{0}:0{1}", minuteTime, secondTime);
                }
                else {
                    txtWaitingFriend.text = string.Format("{0}:{1}", minuteTime, secondTime);
                }
            }
        }
		// Only the host is ready, so the player is offered to invite other friends.
		if (numberFriendJoin < 2) {
			StartCoroutine (WaitShowReInvite ());
		}
	}

	public void CloseMatching () {
		popupMatching.SetActive (false);
		btnSolo.SetActive (true);
		btnFriend.SetActive (true);
		StopAllCoroutines ();
		if (!isRefresh) StartCoroutine (IERefresh ());
		GameManager.instance.gameConnector.roomPVPProtocol.ClickLeaveRoom ();
    }

	/// <summary>
	/// Slot 0 shows the local profile when hosting, otherwise the stored hostName and hostAvatar;
	/// both counters reset before guests are recounted.
	/// </summary>
	public void ActiveFriendJoinRoom (FriendRoomState friendRoom, TypeFriendRoom typePlayer) {
		if (!popupCreated.activeInHierarchy) {
			popupCreated.SetActive (true);
		}
		if (typePlayer == TypeFriendRoom.HOST) {
			listFriendJoin[0].SetReady (GameManager.instance.data.profile.name, GameManager.instance.data.GetAvatar(GameManager.instance.data.profile.avatarId));
		} else {
			listFriendJoin[0].SetReady (hostName, GameManager.instance.data.GetAvatar(hostAvatar));
		}
		numberFriendJoin = 1;
		numberFriendRefused = 0;

		// Guest i - 1 fills slot i; state 1 is ready, 2 refused, 0 waiting, and any other state
		// leaves the slot unchanged.
		for (int i = 1; i <= friendRoom.sizeFriend; i++) {
			switch (friendRoom.listFriend[i - 1].state) {
				case 1:
					listFriendJoin[i].SetReady (friendRoom.listFriend[i - 1].name, GameManager.instance.data.GetAvatar(friendRoom.listFriend[i - 1].avatar));
					numberFriendJoin++;
					break;
				case 2:
					listFriendJoin[i].SetRefused ();
					numberFriendRefused++;
					break;
				case 0:
					listFriendJoin[i].SetWaiting ();
					break;
			}
		}
		// True when every guest refused, e.g. sizeFriend 2 with two refusals; also true when
		// sizeFriend is 0.
		if (numberFriendRefused == friendRoom.sizeFriend) {
			StartCoroutine (WaitShowReInvite ());
		}
	}

	/// <summary>
	/// After one second asks whether to invite others: confirming leaves and requests the in-game
	/// friend list, declining only leaves.
	/// </summary>
	IEnumerator WaitShowReInvite () {
		yield return new WaitForSeconds (1);
		DialogBehaviour.Instance.ShowDialog ("MESSAGE", "No one join to your's battle room! Do you want to invite other friends?", 
			() => {
				ClickLeaveRoom ();
				GameManager.instance.gameConnector.friendProtocol.GetFriendIngameRequest ();
			}, () => { ClickLeaveRoom ();}
		);
		// Runs as this coroutine's last step, stopping all remaining timers and restarting the
		// refresh cooldown if it was running.
		instance.CloseActiveTime ();
	}

	public void ClearFriendJoinRoom () {
		// Slot 0 is not reset here; the next ActiveFriendJoinRoom rewrites it.
		for (int i = 1; i < 4; i++) {
			listFriendJoin[i].ResetInfo ();
		}
	}

    #region Put log GA
    public void PutGAInviteNumberFriends( int numnerInviteFriends) {
        switch (numnerInviteFriends) { 
            case 1: GAManager.TrackEvent("PVP", "Fiends","With1");
                break;
            case 2: GAManager.TrackEvent("PVP", "Fiends","With2");
                break;
            case 3: GAManager.TrackEvent("PVP", "Fiends","With3");
                break;
        }
    }

    /// <summary>
    /// Sent when an invitation is accepted, from ClickAcceptInvite.
    /// </summary>
    public void PutGAJoinRoomFriends()
    {
         GAManager.TrackEvent("PVP", "Fiends","Win");
    }
    #endregion
}
