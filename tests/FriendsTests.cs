using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The friend list with its online marks, add and delete; a friend room from the invitation to
/// the match; moving an account to another device with a link code. The phone is one player; the others are
/// accounts in the server stand-in's state, online through a plain connection speaking the game's wire.
/// </summary>
public class FriendsTests : IDisposable
{
	private readonly List<IDisposable> others = new List<IDisposable>();

	public void Dispose()
	{
		EngineHost.SendToAll("OnApplicationQuit");
		EngineHost.Reset();
		foreach (IDisposable other in others)
		{
			other.Dispose();
		}
	}

	/// <summary>
	/// A player who has played before: a device with its id, past the offline tutorial, and the server's account for
	/// it, past the lobby's chest tutorial (statistic 19: a chest bought), so the lobby's screens open.
	/// </summary>
	private static Account Player(string name, out string device)
	{
		device = Phone.NewDevice();
		Directory.CreateDirectory(device);
		string id = Guid.NewGuid().ToString("N").Substring(0, 16);
		File.WriteAllText(Path.Combine(device, "device-id"), id);
		File.WriteAllText(Path.Combine(device, "PlayerPrefs.json"), "{\"tutorial\":[\"i\",\"1\"]}");
		Account account = null;
		Phone.Server.Locked(() =>
		{
			account = Phone.Server.Accounts.Create(id, Config.FEMALE, 0, name);
			account.Statistics[19] = 1;
		});
		return account;
	}

	private static Account Player(string name)
	{
		string device;
		return Player(name, out device);
	}

	private static void Friends(Account one, Account other)
	{
		Phone.Server.Locked(() =>
		{
			one.Friends.Add(other.UserId);
			other.Friends.Add(one.UserId);
		});
	}

	/// <summary>
	/// The phone starts on the device and comes to the lobby.
	/// </summary>
	private static void Lobby(string device)
	{
		Phone.Start(device);
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null && FriendController.instance != null));
		EngineHost.Step(2);
	}

	/// <summary>
	/// Another player's phone where its screen does not matter: a plain connection that shakes hands and logs in by
	/// the account's device id, then keeps every message it is sent.
	/// </summary>
	private WireClient Online(Account account)
	{
		WireClient other = new WireClient(account);
		others.Add(other);
		Assert.True(SpinWait.SpinUntil(() => account.Session != null, 5000));
		return other;
	}


	/// <summary>
	/// A second phone whose screen matters: play/'s start in its own process on its own device, against the test's
	/// server stand-in, fed play's commands on its standard input; what it prints is kept.
	/// </summary>
	private SecondPhone Start(string device)
	{
		SecondPhone phone = new SecondPhone(device);
		others.Add(phone);
		return phone;
	}


	private static FriendElement Row(Transform rows, string name)
	{
		return rows.GetComponentsInChildren<FriendElement>(true).FirstOrDefault(row => row.gameObject.activeSelf && row.txtName.text == name);
	}

	[Fact]
	public void TheFriendListAddsByIdAndDeletes_TheInviteListShowsWhoIsOnline_AndTheFacebookTabStaysSignedOut()
	{
		string device;
		Account ann = Player("Ann", out device);
		Account ben = Player("Ben");
		Account cat = Player("Cat");
		Account dan = Player("Dan");
		Friends(ann, cat);
		Friends(ann, dan);
		WireClient benPhone = Online(ben);
		Online(dan);
		Phone.Server.Locked(() => dan.Queued = true);
		Lobby(device);
		Transform rows = FriendController.instance.parentTransFriend;

		// The FRIEND tab: the list (150) with Cat and Dan.
		Phone.Run("call UILobbyController.ClickFriend");
		Assert.True(Phone.RunUntil(() => Row(rows, "Cat") != null && Row(rows, "Dan") != null, 5f));
		Assert.True(SceneUIController.instance.canvasFriend.activeSelf);
		Assert.Equal(2, rows.GetComponentsInChildren<FriendElement>(false).Length);
		Assert.Equal("1", Row(rows, "Cat").txtLevel.text);

		// Add Ben by his id (151): "Friend added", and its OK reloads the list, Ben in it.
		Phone.Run("type inputFieldIdPlayer " + ben.UserId, "tap btAddfriend");
		Assert.True(Phone.RunUntil(() => DialogBehaviour.Instance.panel.activeSelf, 5f));
		Assert.Equal("Friend added", DialogBehaviour.Instance.txtMessage.text);
		Assert.Contains(ben.UserId, ann.Friends);
		Assert.Contains(ann.UserId, ben.Friends);
		Phone.Run("tap btOk");
		Assert.True(Phone.RunUntil(() => Row(rows, "Ben") != null, 5f));

		// The same id again: the server refuses, and its dialog says so.
		Phone.Run("tap btAddfriend");
		Assert.True(Phone.RunUntil(() => DialogBehaviour.Instance.txtMessage.text == "You are already friends or friend list is full", 5f));
		Phone.Run("tap btOk");

		// Delete Cat (154) after the confirmation: the list comes back without her.
		Row(rows, "Cat").btnDelete.onClick.Invoke();
		Assert.Equal("Are you sure to delete this friend?", DialogBehaviour.Instance.txtMessage.text);
		Phone.Run("tap btOk");
		Assert.True(Phone.RunUntil(() => DialogBehaviour.Instance.txtMessage.text == "Remove friend successful!", 5f));
		Assert.DoesNotContain(cat.UserId, ann.Friends);
		Assert.DoesNotContain(ann.UserId, cat.Friends);
		Phone.Run("tap btOk");
		Assert.True(Phone.RunUntil(() => Row(rows, "Cat") == null && Row(rows, "Ben") != null, 5f));

		// The Facebook tab: signed out, so its login panel, and the login fails.
		Phone.Run("tap btTapFriendFBOff");
		Assert.True(FriendController.instance.panelLogginFB_TapFriend.activeSelf);
		Assert.False(FriendController.instance.panelAddFriendFacebook.activeSelf);
		Phone.Run("tap btLoginFB_TapFriend");
		Assert.True(Phone.RunUntil(() => DialogBehaviour.Instance.txtMessage.text == "Login failed!", 5f));
		Phone.Run("tap btOk");

		// The body's friend battle: the invite list (150) with the online marks (155), Ben free to invite, Dan busy.
		Phone.Run("call UILobbyController.ClickFight", "tap btFriendBattle");
		Transform invite = FriendController.instance.parentTransInvite;
		Assert.True(Phone.RunUntil(() => Row(invite, "Ben") != null && Row(invite, "Ben").bgOnline.activeSelf, 5f));
		Assert.True(FriendController.instance.contentInvite.activeSelf);
		Assert.True(FriendController.instance.panelLogginFB.activeSelf);
		Assert.True(Row(invite, "Ben").toggleSelect.gameObject.activeSelf);
		Assert.True(Row(invite, "Dan").txtBusy.activeSelf);
		Assert.False(Row(invite, "Dan").toggleSelect.gameObject.activeSelf);

		// Refresh (150 again) holds for 10 s. Ann invites Ben, who refuses (104): the room's "no one joined" dialog stops
		// the room's timers while the refresh still holds; 10 s later the refresh is back all the same.
		RoomPVPController room = RoomPVPController.instance;
		Phone.Run("call RoomPVPController.ClickRefreshFriendInvite");
		Assert.True(Phone.RunUntil(() => Row(invite, "Ben") != null && Row(invite, "Ben").toggleSelect.gameObject.activeSelf, 5f));
		Phone.Run("tap toggleSelect#0", "tap btnInvite");
		Assert.True(SpinWait.SpinUntil(() => benPhone.Got(106).Count > 0, 5000));
		Reader invitation = benPhone.Got(106)[0];
		Assert.Equal(0, invitation.GetByte());
		benPhone.Send(104, new Writer().PutShort(invitation.GetShort()).PutBool(false));
		Assert.True(Phone.RunUntil(() => Phone.Dialog() == "No one join to your's battle room! Do you want to invite other friends?", 5f));
		Assert.False(room.isRefresh);
		Phone.Run("tap btOk");
		EngineHost.Advance(11f);
		Assert.True(room.isRefresh);

		// Ann invites Ben again and closes the room before its 30 s run out: its countdown stops with it.
		Assert.True(Phone.RunUntil(() => Row(invite, "Ben") != null && Row(invite, "Ben").toggleSelect.gameObject.activeSelf, 5f));
		Phone.Run("tap toggleSelect#0", "tap btnInvite");
		Assert.True(Phone.RunUntil(() => room.popupCreated.activeSelf, 5f));
		Phone.Run("tap btnCloseRoom");
		EngineHost.Advance(32f);
		Assert.Null(Phone.Dialog());
	}

	[Fact]
	public void TheOldDeviceShowsItsCodeCountingDown_AndTheNewDeviceEntersItAndTakesTheAccountOver()
	{
		string oldDevice, newDevice;
		Account ann = Player("Ann", out oldDevice);
		Account zed = Player("Zed", out newDevice);
		Lobby(oldDevice);

		// Settings → link device → old device: the code (17) and the time it lives, counting down.
		Phone.Run("call BoddyLobbyController.ClickSetting");
		Assert.True(Phone.RunUntil(() => SceneUIController.instance.uiSetting != null, 2f));
		EngineHost.Step(2);
		Phone.Run("tap btLinkDevice");
		EngineHost.Step(2);
		Phone.Run("tap btOldDevice");
		LinkDeviceController link = SceneUIController.instance.uiSetting.linkDeviceController;
		Assert.True(Phone.RunUntil(() => link.txtOldCode.text != "", 5f));
		Assert.Equal(ann.LinkCode, link.txtOldCode.text);
		Assert.Equal("5 MIN 0 SEC", link.txtTimeValid.text);
		EngineHost.Advance(2.5f);
		Assert.Equal("4 MIN 58 SEC", link.txtTimeValid.text);

		// The new device, its own player's lobby: settings → link device → new device; a wrong code is refused (18).
		SecondPhone second = Start(newDevice);
		Assert.True(second.Printed("[scene] UILobbyLanII"), second.ToString());
		second.Run("wait 1", "call BoddyLobbyController.ClickSetting", "wait 0.5", "tap btLinkDevice", "wait 0.5", "tap btNewDevice",
			"type inputFied WRONG1", "tap btLinkOk", "wait 1", "show txtMessage");
		Assert.True(second.Printed("txtMessage text=\"Change Account Fail!\""));
		Assert.Same(zed, Phone.Server.Accounts.Find(zed.DeviceId));

		// The right code: the account is the new device's, and the old device is told it logged in elsewhere.
		second.Run("tap btOk", "type inputFied " + link.txtOldCode.text, "tap btLinkOk", "wait 1", "show txtMessage");
		Assert.True(second.Printed("txtMessage text=\"Change Account sucess!\""));
		Assert.Same(ann, Phone.Server.Accounts.Find(zed.DeviceId));
		Assert.True(Phone.RunUntil(() => DialogBehaviour.Instance.txtMessage.text == "Your account is logged into from another device. Sign into this device?", 5f));

		// The new device's next start logs Ann in.
		second.Run("quit");
		Lobby(newDevice);
		Assert.Contains("txtName text=\"Ann\"", Phone.Run("show objLobby"));
	}

	[Fact]
	public void AFriendGetsTheRoomsInvitationAndAccepts_TheRoomShowsBoth_AndTheFriendMatchStartsOnBothPhones()
	{
		string hostDevice, friendDevice;
		Account ann = Player("Ann", out hostDevice);
		Account ben = Player("Ben", out friendDevice);
		Friends(ann, ben);
		SecondPhone friend = Start(friendDevice);
		Lobby(hostDevice);
		Assert.True(friend.Printed("[scene] UILobbyLanII"), friend.ToString());
		Assert.True(SpinWait.SpinUntil(() => ben.Session != null, 5000));

		// The host: friend battle → the invite list (150, 155) → select Ben → invite (103): the room, Ben waiting.
		Phone.Run("tap btFriendBattle");
		Transform invite = FriendController.instance.parentTransInvite;
		Assert.True(Phone.RunUntil(() => Row(invite, "Ben") != null && Row(invite, "Ben").toggleSelect.gameObject.activeSelf, 5f));
		Assert.Contains("[tap] btnInvite can't be tapped now", Phone.Run("tap btnInvite"));
		Phone.Run("tap toggleSelect#0", "tap btnInvite");
		RoomPVPController room = RoomPVPController.instance;
		Assert.True(Phone.RunUntil(() => room.popupCreated.activeSelf && room.listFriendJoin[1].txtProgress.text == "Waiting", 5f));
		Assert.False(FriendController.instance.contentInvite.activeSelf);
		Assert.Equal("Ann", room.listFriendJoin[0].txtProgress.text);
		Assert.Equal(TypeFriendRoom.HOST, room.typeFriendRoom);

		// The friend gets the invitation (106) with its countdown and accepts (104).
		// It reaches the friend's phone over the network: look until it shows.
		Assert.True(SpinWait.SpinUntil(() =>
		{
			friend.Run("show popupInvite");
			return friend.Printed("txtContentInvite text=\"Ann want to challenger you. Beat him!", 1);
		}, 30000), friend.ToString());
		friend.Run("call RoomPVPController.ClickAcceptInvite");

		// The room shows both (105), then the match starts for both (109, mode 3: friends).
		Assert.True(Phone.RunUntil(() => room.listFriendJoin[1].txtProgress.text == "Ben", 5f));
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "PVPLoading", 10f));
		Assert.Equal(3, GameManager.instance.data.pvpInfo.modeID);
		Assert.Equal(new[] { "Ann", "Ben" }, GameManager.instance.data.pvpInfo.listPlayer.Select(player => player.name).OrderBy(name => name));
		Assert.True(friend.Printed("[scene] PVPLoading"), friend.ToString());

		// Each loads the match and is ready (111) once its hero is up; the server starts it (112) on both phones.
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "Main" && MainManage.instance != null && MainManage.instance.isStart, 30f));
		friend.WaitFor("[waiting] ready");
		friend.Run("wait 1", "tap btPause", "show pauseController");
		Assert.True(friend.Printed("pauseController <"), friend.ToString());
	}
}
