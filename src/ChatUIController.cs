/*
 * Drives the world chat panel: it shows up to twenty message rows built from a prefab, sends the
 * player's typed text through the game connector's chat manager, and offers add-friend and
 * battle-invite actions on a tapped row. While enabled it receives new messages through the
 * connector's callbackNewMessage. On disable it drops that callback, hides the action panel and
 * destroys all rows. Init must run before AddChatItem, since Init creates the row list and replays
 * messages kept in GameManager data. A shared countDown limits sends to one every two seconds, and
 * uiSelected holds the row whose action panel is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChatUIController : MonoBehaviour
{
	public Button btClose;

	public Button btSend;

	public Button btAddFriend;

	public Button btBattle;

	[Space(10f)]
	public InputField inputMessage;

	public ScrollRect scrollChat;

	[Space(10f)]
	public GameObject gChatItemPrefab;

	public GameObject gChatItemContent;

	[Space(10f)]
	public GameObject gActionContent;

	/// <summary>
	/// Rows currently shown, oldest first; AddChatItem keeps this at no more than twenty entries.
	/// </summary>
	private List<ElementUIChat> uiChatItems;

	/// <summary>
	/// Seconds left before another send is allowed; Update counts it down to zero or just below.
	/// </summary>
	private float countDown;

	/// <summary>
	/// Row picked in ClickToPlayer; add-friend and battle read its playerId.
	/// </summary>
	private ElementUIChat uiSelected;

	private void Awake()
	{
	}

	private void Start()
	{
		btClose.onClick.AddListener(delegate
		{
			ClickExit();
		});
		btSend.onClick.AddListener(delegate
		{
			ClickSend();
		});
		btAddFriend.onClick.AddListener(delegate
		{
			ClickAddFriend();
		});
		btBattle.onClick.AddListener(delegate
		{
			ClickBattle();
		});
	}

	private void Update()
	{
		if (countDown > 0f)
		{
			countDown -= Time.deltaTime;
		}
	}

	private void OnEnable()
	{
		// Plain assignment replaces any other handler on the connector callback, so this panel is
		// the only receiver while enabled.
		GameManager.instance.gameConnector.callbackNewMessage = new GameConnector.CallBackClass<ChatData>(CallbackNewMessage);
	}

	private void OnDisable()
	{
		GameManager.instance.gameConnector.callbackNewMessage -= new GameConnector.CallBackClass<ChatData>(CallbackNewMessage);
		// The action panel is moved back under the scroll view's parent first, since it may sit
		// inside a row that ClearAllMessage is about to destroy.
		HideGroupAction();
		// Rows are destroyed here, so a reopened panel shows nothing until Init or new messages
		// add rows again.
		ClearAllMessage();
	}

	private void ClickExit()
	{
		SceneUIController.instance.CloseCanvasChat();
	}

	private void ClickSend()
	{
		string text = inputMessage.text.Trim();
		// Length is checked after trimming, so whitespace-only input counts as empty and falls to
		// the else branch.
		if (text.Length >= 1 && text.Length <= 160)
		{
			if (countDown > 0f)
			{
				NotificationController.instance.AddNotify("Do not spamming chat. Please!");
				return;
			}
			// The two-second throttle is armed only once a message is accepted, so a rejected send
			// does not block the next one.
			countDown = 2f;
			inputMessage.text = string.Empty;
			GameManager.instance.gameConnector.chatManager.ChatWorld(text);
		}
		else
		{
			NotificationController.instance.AddNotify("Your message cannot exceed 160 characters");
		}
	}

	private void ClickAddFriend()
	{
		// In the shown code, uiSelected is set only by ClickToPlayer, which is also what shows
		// these action buttons.
		GameManager.instance.gameConnector.friendProtocol.AddFriendByUserIdRequest(new FriendOutbound
		{
			userId = uiSelected.playerId
		});
	}

	private void ClickBattle()
	{
		SceneUIController.instance.CloseCanvasChat();
		// The invite list is replaced with just the selected player before ClickInvite runs.
		RoomPVPController.instance.listIdInvite = new List<long>
		{
			uiSelected.playerId
		};
		RoomPVPController.instance.ClickInvite();
	}

	public void CallbackNewMessage(ChatData data)
	{
		AddChatItem(data);
	}

	public void Init()
	{
		uiChatItems = new List<ElementUIChat>();
		if (GameManager.instance.data.chatData == null)
		{
			return;
		}
		foreach (ChatData chatDatum in GameManager.instance.data.chatData)
		{
			AddChatItem(chatDatum);
		}
	}

	public void AddChatItem(ChatData data)
	{
		// Any open action panel is closed first because the row it is attached to may be the one
		// removed below.
		HideGroupAction();
		// With 20 rows shown, the oldest is destroyed before the new one is added, leaving 20
		// again.
		if (uiChatItems.Count >= 20)
		{
			UnityEngine.Object.Destroy(uiChatItems[0].gameObject);
			uiChatItems.RemoveAt(0);
		}
		// Own messages jump the scroll view to normalized (0,0), its bottom-left corner, so the
		// sender sees the new row.
		if (data.playerId == GameManager.instance.data.profile.userId)
		{
			scrollChat.normalizedPosition = new Vector2(0f, 0f);
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(gChatItemPrefab);
		// Passing false keeps the prefab's local layout under the content object.
		gameObject.transform.SetParent(gChatItemContent.transform, false);
		ElementUIChat component = gameObject.GetComponent<ElementUIChat>();
		component.LoadContent(data.playerId, data.playerName, data.message, data.playerId == GameManager.instance.data.profile.userId);
		uiChatItems.Add(component);
	}

	private void ClearAllMessage()
	{
		uiChatItems = new List<ElementUIChat>();
		foreach (Transform item in gChatItemContent.transform)
		{
			UnityEngine.Object.Destroy(item.gameObject);
		}
	}

	private void HideGroupAction()
	{
		gActionContent.SetActive(false);
		// Parking the panel outside the rows keeps it alive when rows are destroyed.
		gActionContent.transform.SetParent(scrollChat.transform.parent);
	}

	public void ClickToPlayer(ElementUIChat uiItem)
	{
		HideGroupAction();
		uiSelected = uiItem;
		// Attached to the row's name text, the panel follows that row while scrolling; the
		// (130,30) offset is in the name's local space.
		gActionContent.transform.SetParent(uiItem.txtName.transform);
		gActionContent.transform.localPosition = new Vector3(130f, 30f, 0f);
		gActionContent.SetActive(true);
	}
}
