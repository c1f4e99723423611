// The scene table's friend part: in the lobby the friend screen (its in-game and Facebook tabs) and the friend room's
// popups: the invite list, the invitation, the room with its four slots, the matching timer. FriendController and
// RoomPVPController live on one object that stays on, as the room's popups show over every lobby screen. In the settings
// layer the link-device panel, hidden until its button opens it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Play
{
	public static partial class SceneTable
	{
		static void FriendScreens(GameObject hub)
		{
			GameObject friends = Root("Friends", "FriendController", "RoomPVPController");
			// A row: name, rank, level, avatar, online or offline, busy, delete, the invite toggle.
			friends.Set("FriendController", "prefabFriend", EngineHost.BuildAsset(() =>
			{
				// Saved hidden: the lists show the rows they fill.
				GameObject row = Root("FriendRow", "FriendElement");
				row.SetActive(false);
				Part(row, "bgOnline", false);
				Part(row, "txtBusy", false);
				Part(row, "btnDelete", false, "Image", "Button");
				Part(row, "toggleSelect", false, "Toggle");
				// The invite toggle's value change calls the row's ChangeSelectFriend, as wired in the editor.
				row.transform.Find("toggleSelect").GetComponent<UnityEngine.UI.Toggle>().onValueChanged
					.AddListener(Wired<UnityAction<bool>>(row.GetComponent(Type("FriendElement")), nameof(SelectFriend)));
				return row.Set("FriendElement", "bgOnline", row.transform.Find("bgOnline").gameObject)
					.Set("FriendElement", "txtBusy", row.transform.Find("txtBusy").gameObject)
					.Set("FriendElement", "btnDelete", row.transform.Find("btnDelete").GetComponent(Type("Button")))
					.Set("FriendElement", "toggleSelect", row.transform.Find("toggleSelect").GetComponent(Type("Toggle")));
			}));
			// The friend screen the lobby's FRIEND tab opens: the tabs, add by id, the rows.
			GameObject screen = Part(friends, "canvasFriend", false);
			hub.Set("SceneUIController", "canvasFriend", screen);
			foreach (string tab in new[] { "btTapFriendIngameOff", "btTapFriendFBOff", "btLoginFB_TapFriend" })
			{
				friends.Set("FriendController", tab, Part(screen, tab, true, "Image", "Button").GetComponent(Type("Button")));
			}
			foreach (string part in new[] { "btTapFriendIngameOn", "btTapFriendFBOn", "panelLogginFB_TapFriend", "panelAddFriendIngame", "panelAddFriendFacebook", "contentFriend" })
			{
				friends.Set("FriendController", part, Part(screen, part, false));
			}
			GameObject add = screen.transform.Find("panelAddFriendIngame").gameObject;
			friends.Set("FriendController", "inputFieldIdPlayer", Part(add, "inputFieldIdPlayer", true, "InputField").GetComponent(Type("InputField")))
				.Set("FriendController", "btAddfriend", Part(add, "btAddfriend", true, "Image", "Button").GetComponent(Type("Button")))
				.Set("FriendController", "parentTransFriend", Part(screen.transform.Find("contentFriend").gameObject, "listFriend", true).transform);
			// The invite list the body's friend battle button opens, with the invite button and the Facebook login.
			GameObject invite = Part(friends, "contentInvite", false);
			friends.Set("FriendController", "contentInvite", invite)
				.Set("FriendController", "parentTransInvite", Part(invite, "listInvite", true).transform)
				.Set("FriendController", "parentTransInviteFacebook", Part(invite, "listInviteFacebook", true).transform)
				.Set("FriendController", "panelLogginFB", Part(invite, "panelLogginFB", false))
				.Set("RoomPVPController", "btnInvite", Part(invite, "btnInvite", true, "Image", "Button").GetComponent(Type("Button")));
			// The room's popups: the invitation a friend gets, the room the host made (host and three friends), the matching.
			GameObject invitation = Part(friends, "popupInvite", false);
			friends.Set("RoomPVPController", "popupInvite", invitation)
				.Set("RoomPVPController", "txtContentInvite", Part(invitation, "txtContentInvite", true, "Text").GetComponent(Type("Text")));
			GameObject room = Part(friends, "popupCreated", false);
			friends.Set("RoomPVPController", "popupCreated", room)
				.Set("RoomPVPController", "txtWaitingFriend", Part(room, "txtWaitingFriend", true, "Text").GetComponent(Type("Text")))
				.Set("RoomPVPController", "btnCloseRoom", Part(room, "btnCloseRoom", true, "Image", "Button").GetComponent(Type("Button")));
			Items(friends, "RoomPVPController", "listFriendJoin", new[] { "host", "friend1", "friend2", "friend3" }.Select(slot =>
				{
					GameObject place = Part(room, slot, true, "FriendInRoom");
					Part(place, "playerContent", false);
					place.Set("FriendInRoom", "playerContent", place.transform.Find("playerContent").gameObject);
					place.Set("FriendInRoom", "txtProgress", Part(place, "txtProgress", true, "Text").GetComponent(Type("Text")));
					return place.GetComponent(Type("FriendInRoom"));
				}));
			GameObject matching = Part(friends, "popupMatching", false);
			friends.Set("RoomPVPController", "popupMatching", matching)
				.Set("RoomPVPController", "txtTimeMatching", Part(matching, "txtTimeMatching", true, "Text").GetComponent(Type("Text")));
		}

		static void SelectFriend(Component row, bool on) => ((dynamic)row).ChangeSelectFriend();

		// The settings layer's link-device panel: the choice (old or new device), the old device's code and its time
		// left, the new device's code field and its OK (named btLinkOk, apart from the dialog's btOk).
		static void LinkDevicePanel()
		{
			Func<GameObject> settings = EngineHost.Prefabs["UI/SettingController"];
			EngineHost.Prefabs["UI/SettingController"] = () =>
			{
				GameObject layer = settings();
				GameObject link = Part(layer, "linkDeviceController", false, "LinkDeviceController");
				layer.Set("UISetting", "linkDeviceController", link.GetComponent(Type("LinkDeviceController")));
				GameObject info = Part(link, "objPanelInfo", true);
				GameObject old = Part(link, "objPanelOld", false);
				GameObject enter = Part(link, "objPanelNew", false);
				link.Set("LinkDeviceController", "objPanelInfo", info).Set("LinkDeviceController", "objPanelOld", old).Set("LinkDeviceController", "objPanelNew", enter)
					.Set("LinkDeviceController", "btOldDevice", Part(info, "btOldDevice", true, "Image", "Button").GetComponent(Type("Button")))
					.Set("LinkDeviceController", "btNewDevice", Part(info, "btNewDevice", true, "Image", "Button").GetComponent(Type("Button")))
					.Set("LinkDeviceController", "txtOldCode", Part(old, "txtOldCode", true, "Text").GetComponent(Type("Text")))
					.Set("LinkDeviceController", "txtTimeValid", Part(old, "txtTimeValid", true, "Text").GetComponent(Type("Text")))
					.Set("LinkDeviceController", "inputFied", Part(enter, "inputFied", true, "InputField").GetComponent(Type("InputField")))
					.Set("LinkDeviceController", "btOk", Part(enter, "btLinkOk", true, "Image", "Button").GetComponent(Type("Button")))
					.Set("LinkDeviceController", "imgCheckValid", Part(enter, "imgCheckValid", false, "Image").GetComponent(Type("Image")))
					.Set("LinkDeviceController", "btBack", Part(link, "btBack", false, "Image", "Button").GetComponent(Type("Button")));
				return layer;
			};
		}
	}
}
