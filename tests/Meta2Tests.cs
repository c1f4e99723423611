using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The spin (free, then after an ad) and the road map's ad bonus, each from a logged-in player's lobby.
/// </summary>
public class Meta2Tests : IDisposable
{
	public void Dispose()
	{
		EngineHost.SendToAll("OnApplicationQuit");
		EngineHost.Reset();
	}

	/// <summary>
	/// The profile holds what the server gave: the same coins, diamonds and items.
	/// </summary>
	private static void AssertSameRewards(Account account)
	{
		Profile profile = GameManager.instance.data.profile;
		Assert.Equal(account.Coin, profile.coin);
		Assert.Equal(account.Diamond, profile.diamond);
		foreach (ItemState item in account.Items)
		{
			Assert.Equal(item.Quantity, profile.listItem.FindAll(i => i.id == item.Id).ConvertAll(i => i.quantity).Sum());
		}
		string header = Phone.Run("show objLobby");
		Assert.Contains("txtQuantityCoin text=\"" + account.Coin + "\"", header);
		Assert.Contains("txtQuantityDiamond text=\"" + account.Diamond + "\"", header);
	}

	/// <summary>
	/// An item prize opens the chest screen with its card; the player taps through it.
	/// </summary>
	private static void CloseChestIfOpened()
	{
		OpenChestController chest = SceneUIController.instance.openChestController;
		if (chest != null && chest.gameObject.activeSelf)
		{
			Assert.Equal("x1", chest.uiInfoChestNormal.txtQuantityCard.text);
			Phone.Run("tap btNext", "wait 2", "tap btReceive", "wait 0.5");
			Assert.False(chest.gameObject.activeSelf);
		}
	}

	/// <summary>
	/// The free spin (op 70 type 1) stops on the server's slot and its prize lands in the profile; the screen
	/// then offers the video spin, which plays an ad and spins again (type 2); then both wait, and a tap only tells the
	/// player there is no spin left.
	/// </summary>
	[Fact]
	public void AFreeSpinThenAVideoSpin_AddTheServersPrizes_ThenNoSpinIsLeft()
	{
		Account account = Phone.Lobby("Spinny");
		Assert.Contains("txtTalk text=\"Touch here to spin!\"", Phone.Run("tap btSpin", "wait 0.5", "show txtTalk"));
		SpinController spin = SceneUIController.instance.spinController;
		Assert.Equal(8, spin.listGifts.Count);
		Assert.Equal("100", spin.listGifts[0].quantityGift.text);

		Phone.Run("call SpinController.ClickSpin", "wait 4");
		Assert.True(account.SpinFreeAt > DateTime.UtcNow.AddMinutes(239));
		Assert.Equal(240 * 60, GameManager.instance.data.profile.spin.countdownFreeSpin, 5f);
		AssertSameRewards(account);
		CloseChestIfOpened();
		Assert.True(spin.gVideo.activeSelf);
		Assert.Equal("Watch video to have spin!", spin.txtTalk.text);

		Phone.Run("call SpinController.ClickSpin", "wait 4");
		Assert.True(account.SpinVideoAt > DateTime.UtcNow.AddMinutes(9));
		AssertSameRewards(account);
		CloseChestIfOpened();
		Assert.False(spin.gFree.activeSelf || spin.gVideo.activeSelf);
		Assert.StartsWith("00:09:5", spin.txtTime.text);

		Phone.Run("call SpinController.ClickSpin", "wait 0.5");
		Assert.Equal("You have no spin left", spin.txtTalk.text);
	}

	/// <summary>
	/// A player who cleared levels 1 and 2 sees the ad badge on level 2 of the map (level 3, the next to play, has
	/// none yet); its panel shows the 200 coins of data/roadmapads.json; the video plays and op 75 gives them; the badge
	/// is gone, also after the next start.
	/// </summary>
	[Fact]
	public void TheRoadMapBadgeOnAClearedLevel_GivesItsCoinsAfterTheVideo_Once()
	{
		Account account = Phone.Lobby("Rhoda");
		account.Campaign.Add(new CampaignState { Id = 1, Star = 3 });
		account.Campaign.Add(new CampaignState { Id = 2, Star = 2 });
		MetaTests.Restart();
		Phone.Run("call BoddyLobbyController.ClickCampaign", "wait 1");
		UIChooseLevelController map = UIChooseLevelController.instance;
		Assert.True(map.listElementChoseLevel[1].gAds.activeSelf);
		Assert.False(map.listElementChoseLevel[0].gAds.activeSelf);
		Assert.False(map.listElementChoseLevel[2].gAds.activeSelf);

		string panel = Phone.Run("tap btAds", "wait 0.5", "show RoadMapAdsController");
		Assert.Contains("icon image=sprCoin", panel);
		Assert.Contains("txtQuantity text=\"200\"", panel);
		Phone.Run("tap btViewVideo", "wait 1");
		Assert.Equal(1200, account.Coin);
		Assert.Contains(2, account.RoadMapAdsReceived);
		Assert.Equal(1200, GameManager.instance.data.profile.coin);
		Assert.Contains(2, GameManager.instance.data.profile.listRoadMapAdReceiveds);
		Assert.False(map.listElementChoseLevel[1].gAds.activeSelf);

		MetaTests.Restart();
		Phone.Run("call BoddyLobbyController.ClickCampaign", "wait 1");
		Assert.False(UIChooseLevelController.instance.listElementChoseLevel[1].gAds.activeSelf);
		Assert.Equal(1200, GameManager.instance.data.profile.coin);
	}
}
