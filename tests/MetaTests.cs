using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 11, 16, 17, 18, 22, 23 and 24: the profile, the daily gift, missions and achievements, the spin, the road map's
/// ad bonus, the settings and the local reminders, each from a logged-in player's lobby.
/// </summary>
public class MetaTests : IDisposable
{
	public void Dispose()
	{
		EngineHost.SendToAll("OnApplicationQuit");
		EngineHost.Reset();
	}

	/// <summary>
	/// A new device chooses its hero and name and lands in the lobby; returns its account on the server.
	/// </summary>
	private static Account Lobby(string name)
	{
		Phone.Start(Phone.NewDevice());
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "UIChooseCharacter"));
		EngineHost.Step(2);
		Phone.Run("call ChooseHeroLogin.ChooseHero 1", "type ifName " + name, "call ChooseHeroLogin.ClickConfirm");
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null));
		EngineHost.Step(2);
		return Phone.Server.Accounts.Find(SystemInfo.deviceUniqueIdentifier);
	}

	/// <summary>
	/// Job 11: the profile shows the player's stats; the first rename is free, the next costs 5 diamonds, then twice
	/// that each time, until the diamonds run short; an avatar or flag is chosen among the unlocked ones (op 15).
	/// </summary>
	[Fact]
	public void TheProfileRenamesFreeThenForDiamonds_AndChangesAvatarAndFlag()
	{
		Account account = Lobby("Bobby");
		string info = Phone.Run("tap btProfile", "wait 0.5", "show infoController");
		Assert.Contains("txtName text=\"Bobby\"", info);
		Assert.Contains("txtId text=\"ID: " + account.UserId + "\"", info);
		Assert.Contains("txtExp text=\"0/100\"", info);
		Assert.Contains("txtDiamond text=\"50\"", info);
		Assert.Contains("imgAvatar image=avatar1", info);
		Assert.Contains("imgFlag image=Brazil", info);

		// A two-letter name is refused before anything is sent.
		Assert.Contains("txtPrice text=\"Free first time\"", Phone.Run("tap btEditName", "wait 0.5", "show txtPrice"));
		Phone.Run("type txtField Al", "tap btConfirm");
		Assert.Equal("Your name must be 3-12 characters!", DialogBehaviour.Instance.txtMessage.text);
		Phone.Run("tap btOk", "type txtField Robert", "tap btConfirm", "wait 1");
		Assert.Equal("Change name successful!", DialogBehaviour.Instance.txtMessage.text);
		Assert.Equal("Robert", account.Name);
		Assert.Contains("txtName text=\"Robert\"", Phone.Run("show objLobby"));

		// Each paid rename doubles the price: 5, 10, 20; then 40 is more than the 15 diamonds left.
		foreach (int price in new[] { 5, 10, 20 })
		{
			Assert.Contains("txtPrice text=\"" + price + "\"", Phone.Run("tap btOk", "tap btEditName", "wait 0.5", "show txtPrice"));
			Phone.Run("type txtField Robert" + price, "tap btConfirm", "wait 1");
			Assert.Equal("Change name successful!", DialogBehaviour.Instance.txtMessage.text);
		}
		Assert.Equal(15, account.Diamond);
		Assert.Contains("txtDiamond text=\"15\"", Phone.Run("show infoController"));
		Assert.Contains("txtQuantityDiamond text=\"15\"", Phone.Run("show objLobby"));
		Phone.Run("tap btOk", "tap btEditName", "wait 0.5", "type txtField Rob", "tap btConfirm", "wait 1");
		Assert.Equal("Not enough diamonds! Get more?", DialogBehaviour.Instance.txtMessage.text);
		Assert.Equal("Robert20", account.Name);

		// Avatar 5 unlocks at level 3: a tip, nothing sent; avatar 3 and flag 2 are free at level 1.
		Phone.Run("tap btCancel", "tap btChangeAvatar", "wait 0.5", "tap btAvatar 5");
		Assert.Equal("Unlock with level 3", SceneUIController.instance.profileController.changeAvatarController.txtTip.text);
		Phone.Run("tap btAvatar 3", "wait 1", "tap btChangeFlag", "wait 0.5", "tap btFlag 2", "wait 1");
		info = Phone.Run("show infoController");
		Assert.Contains("imgAvatar image=avatar3", info);
		Assert.Contains("imgFlag image=Canada", info);
		Assert.Equal(3, account.AvatarId);
		Assert.Equal(2, account.FlagId);
		Assert.Equal(3, GameManager.instance.data.profile.avatarId);
	}
}
