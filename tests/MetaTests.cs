using System;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The profile, the daily gift, missions and achievements, the spin, the road map's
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
	/// The profile shows the player's stats; the first rename is free, the next costs 5 diamonds, then twice
	/// that each time, until the diamonds run short; an avatar or flag is chosen among the unlocked ones (op 15).
	/// </summary>
	[Fact]
	public void TheProfileRenamesFreeThenForDiamonds_AndChangesAvatarAndFlag()
	{
		Account account = Phone.Lobby("Bobby");
		string info = Phone.Run("tap btProfile", "wait 0.5", "show infoController");
		Assert.Contains("txtName text=\"Bobby\"", info);
		Assert.Contains("txtId text=\"ID: " + account.UserId + "\"", info);
		Assert.Contains("txtExp text=\"0/100\"", info);
		Assert.Contains("txtDiamond text=\"50\"", info);
		Assert.Contains("imgAvatar image=avatar1", info);
		Assert.Contains("imgFlag image=Brazil", info);

		// Avatar 5 unlocks at level 3: a tip, nothing sent; avatar 3 and flag 2 are free at level 1. The name stays.
		Phone.Run("tap btChangeAvatar", "wait 0.5", "tap btAvatar#4");
		Assert.Equal("Unlock with level 3", SceneUIController.instance.profileController.changeAvatarController.txtTip.text);
		Phone.Run("tap btAvatar#2", "wait 1", "tap btChangeFlag", "wait 0.5", "tap btFlag#1", "wait 1");
		info = Phone.Run("show infoController");
		Assert.Contains("imgAvatar image=avatar3", info);
		Assert.Contains("imgFlag image=Canada", info);
		Assert.Contains("txtName text=\"Bobby\"", info);
		Assert.Null(Phone.Dialog());
		Assert.Equal(3, account.AvatarId);
		Assert.Equal(2, account.FlagId);
		Assert.Equal(3, GameManager.instance.data.profile.avatarId);

		// A two-letter name is refused before anything is sent.
		Assert.Contains("txtPrice text=\"Free first time\"", Phone.Run("tap btEditName", "wait 0.5", "show txtPrice"));
		Phone.Run("type txtField Al", "tap btConfirm");
		Assert.Equal("Your name must be 3-12 characters!", DialogBehaviour.Instance.txtMessage.text);
		Phone.Run("tap btOk", "type txtField Robert", "tap btConfirm", "wait 1");
		Assert.Equal("Change name successful!", DialogBehaviour.Instance.txtMessage.text);
		Assert.Equal("Robert", account.Name);
		Assert.Contains("txtName text=\"Robert\"", Phone.Run("show objLobby"));
		Assert.Contains("imgFlag image=Canada", Phone.Run("show infoController"));

		// Each paid rename doubles the price: 5, 10, 20; then 40 is more than the 15 diamonds left: OK leads to the diamonds.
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
		Assert.Equal("Not enough diamonds! Get more?", Phone.Dialog());
		Phone.Run("tap btOk", "wait 0.5");
		Assert.Equal("Robert20", account.Name);
		Assert.False(SceneUIController.instance.profileController.gameObject.activeSelf);
		Assert.True(SceneUIController.instance.shopIAPController.gameObject.activeSelf);
	}

	/// <summary>
	/// The same device started again: it logs straight into the lobby.
	/// </summary>
	internal static void Restart()
	{
		Phone.Start(EngineHost.DataPath);
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null));
		EngineHost.Step(2);
	}

	/// <summary>
	/// Today's gift (day 1, 100 coins) is claimed once (op 13); the other days only show their rewards.
	/// </summary>
	[Fact]
	public void TheDailyGiftIsClaimedOnce_AndTheOtherDaysOnlyShowTheirRewards()
	{
		Account account = Phone.Lobby("Gina");
		string gift = Phone.Run("tap btGift", "wait 0.5", "show DailyGiftController");
		Assert.Contains("txtBtReceive text=\"RECEIVE\"", gift);
		Assert.Contains("txtQuantity text=\"100\"", gift);
		Phone.Run("tap btReceive", "wait 1");
		Assert.Equal(1100, account.Coin);
		Assert.True(GameManager.instance.data.profile.isReciveDailyGift);
		Assert.Contains("txtBtReceive text=\"RECEIVED\"", Phone.Run("show DailyGiftController"));
		Assert.Contains("txtQuantityCoin text=\"1100\"", Phone.Run("show objLobby"));

		// A second tap sends nothing.
		Phone.Run("tap btReceive", "wait 1");
		Assert.Equal(1100, account.Coin);
		Assert.Equal(1100, GameManager.instance.data.profile.coin);

		// Day 3 shows its 5 diamonds without a receive button; day 7 its 20 diamonds and an item.
		gift = Phone.Run("tap btSelect#2", "wait 0.5", "show DailyGiftController");
		Assert.Contains("txtName text=\"Diamond\"", gift);
		Assert.Contains("txtQuantity text=\"5\"", gift);
		Assert.Contains("btReceive [hidden]", gift);
		gift = Phone.Run("tap btSelect#6", "wait 0.5", "show DailyGiftController");
		Assert.Contains("txtQuantity text=\"20\"", gift);
		Assert.Contains("txtQuantity text=\"x1\"", gift);
	}

	/// <summary>
	/// A player who bought in the shop (mission 10) and has a kill (achievement 1) claims both (ops 61, 66)
	/// from the missions screen; the second crosses a level, and the next start shows the same level and experience.
	/// </summary>
	[Fact]
	public void ADoneMissionAndAReachedAchievementAreClaimedOnce()
	{
		Account account = Phone.Lobby("Mila");
		account.MissionProgress[10] = 1;
		account.Statistics[1] = 1;
		account.Experience = 60;
		Restart();
		string missions = Phone.Run("tap btMisson", "wait 0.5", "show contentDailymission");
		Assert.Contains("txtProgress text=\"COMPLETE!\"", missions);
		Assert.Contains("txtProgress text=\"0/3\"", missions);

		// Mission 10 gives 150 coins, 30 experience and a power-up card; its coins and experience fly to the header, which
		// throws nothing.
		Assert.DoesNotContain("[exception]", Phone.Capture(() => Phone.Run("tap btMission#1", "wait 1")));
		Assert.Contains(10, account.MissionsRewarded);
		Assert.Equal(1150, account.Coin);
		Assert.Contains("txtProgress text=\"DONE!\"", Phone.Run("show contentDailymission"));
		string header = Phone.Run("show objLobby");
		Assert.Contains("txtQuantityCoin text=\"1150\"", header);
		Assert.Contains("txtExp text=\"90/100\"", header);

		// Achievement 1 gives 5 diamonds and 50 experience, once: level 2 at 40 of its 250.
		Phone.Run("tap btAchievementOff", "wait 0.5", "tap btMission#3", "wait 1");
		Assert.Contains(1, account.AchievementsRewarded);
		Assert.Equal(55, account.Diamond);
		Assert.Contains(1, GameManager.instance.data.profile.listAchievementRewarded);
		header = Phone.Run("show objLobby");
		Assert.Contains("txtQuantityDiamond text=\"55\"", header);
		Assert.Contains("txtExp text=\"40/250\"", header);
		Restart();
		header = Phone.Run("show objLobby");
		Assert.Contains("txtLevel text=\"2\"", header);
		Assert.Contains("txtExp text=\"40/250\"", header);
	}

	/// <summary>
	/// Sound and music turned off and the second control scheme are kept for the next start; Rate opens the
	/// store page.
	/// </summary>
	[Fact]
	public void SoundMusicAndControlSettings_AreKeptForTheNextStart()
	{
		Phone.Lobby("Sami");
		Phone.Run("tap btSetting", "wait 0.5", "tap btSoundOn", "tap btMusicOn", "call UISetting.Controll 1");
		Assert.Equal(0, SoundManager.instance.fxSound.volume);
		Assert.Equal(0, SoundManager.instance.bgMusic.volume);
		Assert.Contains("[open url] market://details?id=com.example.app", Phone.Capture(() => Phone.Run("tap btRate")));

		Restart();
		Assert.Equal(0, SoundManager.instance.fxSound.volume);
		Assert.Equal(0, SoundManager.instance.bgMusic.volume);
		string settings = Phone.Run("tap btSetting", "wait 0.5", "show UISetting");
		Assert.Contains("btSoundOn [hidden]", settings);
		Assert.Contains("btMusicOn [hidden]", settings);
		Assert.Equal(1, SceneUIController.instance.uiSetting.control.value);

		// Sound on again.
		Phone.Run("tap btSoundOff");
		Assert.Equal(1, SoundManager.instance.fxSound.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
	}

	/// <summary>
	/// Pausing the app schedules the reminders (come back, free spin, free chest, daily gift), coming back
	/// clears them; once today's gift is taken, the next pause leaves today's gift reminder out.
	/// </summary>
	[Fact]
	public void PausingSchedulesTheReminders_AndATakenGiftDropsItsReminder()
	{
		Phone.Lobby("Nora");
		EngineHost.SendToAll("OnApplicationPause", true);
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 8, 9 }, LocalNotification.scheduled.ConvertAll(n => n.id).ToArray());
		Assert.Equal(1, PlayerPrefs.GetInt("SendNoti"));
		EngineHost.SendToAll("OnApplicationPause", false);
		Assert.Empty(LocalNotification.scheduled);

		Phone.Run("tap btGift", "wait 0.5", "tap btReceive", "wait 1");
		EngineHost.SendToAll("OnApplicationPause", true);
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 9 }, LocalNotification.scheduled.ConvertAll(n => n.id).ToArray());
	}
}
