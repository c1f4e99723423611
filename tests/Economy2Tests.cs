using System;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using UnityEngine;
using Xunit;

/// <summary>
/// Heroes and cards, the loadout, the free and battle chests, the IAP screen, from the lobby by play/'s
/// commands.
/// </summary>
public class Economy2Tests : IDisposable
{
	public void Dispose()
	{
		Phone.Close();
	}

	/// <summary>
	/// Ten Iron cards unlock Iron (hero 11, the third hero tile) for no coins; the default hero's upgrade screen
	/// takes its twenty cards and 2000 coins to star 2 and then shows the next star's cost.
	/// </summary>
	[Fact]
	public void AHeroIsUnlockedFromItsCards_AndAStarIsRaisedOnTheUpgradeScreen()
	{
		Account account = Phone.Lobby("Heroic", a =>
		{
			Products.AddItem(a, 61, 10);
			Products.AddItem(a, 58, 25);
			a.Coin = 3000;
		});
		Phone.Tap("call UILobbyController.ClickBtMenuRight CARD", "tap btCard#2", "tap btUnlock");
		Assert.True(Phone.RunUntil(() => GameManager.instance.data.profile.GetStarHero(11) == 1, 5f));
		Assert.Equal(1, account.Heroes.Find(h => h.Id == 11).Star);
		Assert.Equal(0, Products.Quantity(account, 61));
		Assert.Equal(0, Phone.Owned(61));
		Assert.Contains("icon image=hero2", Phone.Tap("show cardsHero"));

		Phone.Tap("tap btCard#0", "tap btUpGrades");
		string screen = Phone.Tap("show UpgradeHero");
		Assert.Contains("txtProgress text=\"25/20\"", screen);
		Assert.Contains("txtGoldUprage text=\"2000\"", screen);
		Assert.Contains("txtHpBonus text=\"+20\"", screen);
		Phone.Tap("tap btUpgrate");
		Assert.True(Phone.RunUntil(() => GameManager.instance.data.profile.GetStarHero(1) == 2, 5f));
		EngineHost.Advance(5f);
		screen = Phone.Tap("show UpgradeHero");
		Assert.Contains("star1 image", screen);
		Assert.Contains("star2 [hidden]", screen);
		Assert.Contains("txtHp text=\"120\"", screen);
		Assert.Contains("txtProgress text=\"5/50\"", screen);
		Assert.Contains("txtGoldUprage text=\"5000\"", screen);
		Assert.Contains("btUpgrate [hidden]", screen);
		Assert.Equal(2, account.Heroes.Find(h => h.Id == 1).Star);
		Assert.Equal(1000, account.Coin);
		Assert.Equal(5, Products.Quantity(account, 58));
		Assert.Equal(5, Phone.Owned(58));
		Assert.Contains("txtQuantityCoin text=\"1000\"", Phone.Tap("show txtQuantityCoin"));
	}

	/// <summary>
	/// Five common damage cards (64) and 500 coins combine into a rare one (65) from the power-up tab's details;
	/// the result panel shows it; four cards are one too few.
	/// </summary>
	[Fact]
	public void PowerUpCardsAreCombinedIntoTheNextTier_AndTooFewCardsAreRefused()
	{
		Account account = Phone.Lobby("Combiner", a =>
		{
			Products.AddItem(a, 64, 5);
			Products.AddItem(a, 67, 4);
			a.Coin = 600;
		});
		string details = Phone.Tap("call UILobbyController.ClickBtMenuRight CARD", "tap btCardTab#2", "tap btCard#0", "tap btUpGrades", "show detailsPowerUp");
		Assert.Contains("txtUpgrades text=\"5/5\"", details);
		Assert.Contains("txtCoin text=\"500\"", details);
		Phone.Tap("tap btCombine");
		Assert.True(Phone.RunUntil(() => Phone.Owned(65) == 1, 5f));
		string result = Phone.Tap("show panelCombined");
		Assert.Contains("iconPowerup image=powerUp1", result);
		Assert.Contains("txtBonus text=\"+10%\"", result);
		Assert.Equal(1, Products.Quantity(account, 65));
		Assert.Equal(0, Products.Quantity(account, 64));
		Assert.Equal(0, Phone.Owned(64));
		Assert.Equal(100, account.Coin);
		Assert.Contains("txtQuantityCoin text=\"100\"", Phone.Tap("show txtQuantityCoin"));
		string cards = Phone.Tap("show cardsPowerUp");
		Assert.Contains("txtQuantity text=\"0/5\"", cards);
		Assert.Contains("txtQuantity text=\"1/10\"", cards);

		// Four bomb quantity cards (67): the tile offers only its info, whose combine button says what is missing.
		Phone.Tap("tap btCloseUpgrades", "tap btCard#3");
		ElementItemInventory tile = SceneUIController.instance.controllerInventory.powerUpCardController.listElementCard[3];
		Assert.False(tile.objBtUpgrades.activeSelf);
		Assert.True(tile.objBtInfo.activeSelf);
		Phone.Tap("tap btInfo", "tap btCombine");
		Assert.Equal("Not enough card! Get more?", Phone.Dialog());
		Assert.Equal(4, Products.Quantity(account, 67));
	}

	/// <summary>
	/// On the hero choice before a campaign level, three items, three power-up cards, a bomb style and a bomb
	/// effect are equipped on the default hero, and Iron gets its skin (the default hero has none); the loadout is
	/// kept on the phone for each hero and comes back on the next start.
	/// </summary>
	[Fact]
	public void TheLoadoutIsEquippedHeroByHero_AndKeptOnThePhone()
	{
		Account account = Phone.Lobby("Loader", a =>
		{
			foreach (int id in new[] { 18, 19, 20, 64, 67, 70, 31, 36, 4 })
			{
				Products.AddItem(a, id, 2);
			}
			a.Heroes.Add(new HeroState { Id = 11, Level = 1, Star = 1 });
			a.Statistics[19] = 1;
		});
		string device = EngineHost.DataPath;
		Phone.Tap("call BoddyLobbyController.ClickCampaign", "call UIChooseLevelController.ChoseLevel 1", "tap btCampaignReady");
		Phone.Tap("call UIChooseHeroCampaign.SetActiveListItem 0", "tap btChoice#0", "tap btEquip", "tap btChoice#1", "tap btEquip", "tap btChoice#2", "tap btEquip", "call ChooseCard.Close");
		Phone.Tap("call UIChooseHeroCampaign.SetActiveListPowerCard 0", "tap btChoice#0", "tap btEquip", "tap btChoice#1", "tap btEquip", "tap btChoice#2", "tap btEquip", "call ChooseCard.Close");
		Phone.Tap("call UIChooseHeroCampaign.SetActiveBombStyle", "tap btChoice#0", "tap btEquip", "call ChooseCard.Close");
		Phone.Tap("call UIChooseHeroCampaign.SetActiveBombFx", "tap btChoice#0", "tap btEquip", "call ChooseCard.Close");
		Phone.Tap("call UIChooseHeroCampaign.SetActiveSkin");
		Assert.Equal("Default hero doesn't have a costume", Phone.Dialog());
		GameManager game = GameManager.instance;
		Assert.Equal(new[] { 18, 19, 20 }, game.listIndexItemPlayer.OrderBy(i => i).ToArray());
		Assert.Equal(new[] { 64, 67, 70 }, game.listIndexPowerup.OrderBy(i => i).ToArray());
		Assert.Equal(31, game.idStyleBombHero);
		Assert.Equal(36, game.idFXbombHero);
		string screen = Phone.Tap("tap btOk", "show item2", "show powerupCard2", "show bombStyle", "show bombFx");
		Assert.DoesNotContain("panelIcon [hidden]", screen);
		Assert.Contains("icon image=bombStyle1", screen);
		Assert.Contains("icon image=bombFx1", screen);

		// Iron (his hero tile's tap) starts empty and takes its skin.
		TYPE_PLAYER_HEROS first = game.typePlayer;
		Phone.Tap("call UIChooseHeroCampaign.ChooseHero " + (int)TYPE_PLAYER_HEROS.IRON_MAN);
		Assert.Equal(-1, game.listIndexItemPlayer[0]);
		Phone.Tap("call UIChooseHeroCampaign.SetActiveSkin", "tap btChoice#0", "tap btEquip", "call ChooseCard.Close");
		Assert.Equal(4, game.idSkinHero);
		Assert.Equal(TYPE_PLAYER_HEROS.IRON_MAN, game.typePlayer);

		// The next start: both heroes' loadouts are read back from the phone.
		Phone.Start(device);
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null));
		EngineHost.Step(2);
		Phone.Tap("call BoddyLobbyController.ClickCampaign", "call UIChooseLevelController.ChoseLevel 1", "tap btCampaignReady");
		Assert.Equal(4, GameManager.instance.idSkinHero);
		Phone.Tap("call UIChooseHeroCampaign.ChooseHero " + (int)first);
		Assert.Equal(new[] { 18, 19, 20 }, GameManager.instance.listIndexItemPlayer.OrderBy(i => i).ToArray());
		Assert.Equal(new[] { 64, 67, 70 }, GameManager.instance.listIndexPowerup.OrderBy(i => i).ToArray());
		Assert.Equal(36, GameManager.instance.idFXbombHero);
	}

	/// <summary>
	/// The free chest is opened (its cards land in the profile) and then counts down from four hours; an ad
	/// takes 30 minutes off; a tap while it counts down shows the chest's info instead. The battle chest, its ten
	/// crowns won, is opened and starts its hour; then a tap shows its info.
	/// </summary>
	[Fact]
	public void TheFreeAndBattleChestsOpen_ThenCountDown_AndAnAdShortensTheFreeOne()
	{
		Account account = Phone.Lobby("Chester", a => a.WinChestScore = 10);
		Assert.DoesNotContain("gOpen [hidden]", Phone.Tap("show uiChestFree"));
		int coin = account.Coin;
		Phone.Tap("tap btOpenFree");
		Assert.True(Phone.RunUntil(() => SceneUIController.instance.openChestController != null && SceneUIController.instance.openChestController.gameObject.activeSelf, 5f));
		Receive();
		Assert.True(account.Coin > coin);
		Assert.Equal(account.Coin, GameManager.instance.data.profile.coin);
		Assert.Contains("txtQuantityCoin text=\"" + account.Coin + "\"", Phone.Tap("show txtQuantityCoin"));
		string chest = Phone.Tap("show uiChestFree");
		Assert.Contains("gOpen [hidden]", chest);
		Assert.Contains("txtTime text=\"03:5", chest);
		Assert.Contains("txtVideoTime text=\"-30m\"", chest);
		ChestFreeProfile free = GameManager.instance.data.profile.chestFree;
		int countdown = (int)free.countdown;
		EngineHost.Advance(10f);
		Assert.InRange(countdown - (int)free.countdown, 9, 11);

		// The ad plays to its end and the server takes half an hour off.
		countdown = (int)free.countdown;
		Phone.Tap("tap btVideoAdsFree");
		Assert.True(Phone.RunUntil(() => account.FreeChestVideos == 2, 5f));
		EngineHost.Advance(1f);
		// The phone runs ten times faster than the server's clock, whose wait it takes over: a little less than 30 minutes.
		Assert.InRange(countdown - (int)free.countdown, 1700, 1805);
		Assert.Contains("txtTime text=\"03:2", Phone.Tap("show uiChestFree"));
		Assert.Equal(2, free.countWatchVideo);

		// Counting down: a tap shows what the chest holds: 1-2 hero cards, 50-100 gold.
		string info = Phone.Tap("tap btOpenFree", "show ChestInfoUIController");
		Assert.Contains("gCardHero\n    txtQuantity text=\"1-2\"", info);
		Assert.Contains("gCardGold\n    txtQuantity text=\"50-100\"", info);
		Phone.Tap("tap btClose");

		coin = account.Coin;
		Phone.Tap("tap btOpenWin");
		Assert.True(Phone.RunUntil(() => SceneUIController.instance.openChestController.gameObject.activeSelf, 5f));
		Receive();
		Assert.True(account.Coin > coin);
		Assert.Equal(0, account.WinChestScore);
		chest = Phone.Tap("show uiChestWin");
		Assert.Contains("gOpen [hidden]", chest);
		Assert.Contains("txtTime text=\"00:5", chest);
		// Below its crowns, a tap shows the battle chest's: 100-200 gold.
		Assert.Contains("gCardGold\n    txtQuantity text=\"100-200\"", Phone.Tap("tap btOpenWin", "show ChestInfoUIController"));
	}

	/// <summary>
	/// From the header's coin button, the second coin pack (5500 coins for 50 diamonds) is bought; a diamond
	/// pack goes to the store, which answers unpaid: no diamonds. The one-time offer (op 19 at login) opens by itself
	/// when the lobby shows again with the store's price, its buy reaches the store and fails the same way, and it closes.
	/// </summary>
	[Fact]
	public void CoinPacksAreBoughtWithDiamonds_TheStoreAnswersUnpaid_AndTheOfferOpensAndCloses()
	{
		Account account = Phone.Lobby("Buyer", a =>
		{
			a.Diamond = 60;
			a.Statistics[19] = 1;
		});
		string packs = Phone.Tap("call UILobbyController.ClickAddCoin", "show gridCoin");
		Assert.Contains("txtQuantityRecieve text=\"5500\"", packs);
		Assert.Contains("txtPrice text=\"50\"", packs);
		Phone.Tap("tap btPack#1", "tap btBuyPack");
		Assert.Equal("Do you want to buy coin package?", Phone.Dialog());
		Phone.Tap("tap btOk");
		Assert.True(Phone.RunUntil(() => Phone.Dialog() == "Buy coin successful!", 5f));
		Assert.Equal(10, account.Diamond);
		Assert.Equal(6500, account.Coin);
		string header = Phone.Tap("show objLobby");
		Assert.Contains("txtQuantityCoin text=\"6500\"", header);
		Assert.Contains("txtQuantityDiamond text=\"10\"", header);

		// Too few diamonds left for it: its dialog leads to the diamond packs.
		Phone.Tap("tap btOk", "tap btPack#1", "tap btBuyPack");
		Assert.Equal("Not enough diamond! Get more?", Phone.Dialog());
		Phone.Tap("tap btOk");
		Assert.Contains("txtQuantityRecieve text=\"550\"", Phone.Tap("show gridDiamond"));
		Phone.Tap("tap btPack#0", "tap btBuyPack");
		Assert.True(Phone.RunUntil(() => Phone.Dialog() == "Fail purchase", 5f));
		EngineHost.Advance(1f);
		Assert.Equal(10, account.Diamond);
		Assert.Equal(10, GameManager.instance.data.profile.diamond);

		// Back to the lobby from the shop: the offer shows; its purchase fails unpaid; it closes.
		Phone.Tap("tap btOk", "tap btCloseIAP", "call UILobbyController.ClickBtMenuRight SHOP", "call UILobbyController.ClickBtMenuRight BATTLE");
		IAPUiOntime offer = SceneUIController.instance.iapOntimeController;
		Assert.True(offer.gameObject.activeInHierarchy);
		Assert.True(SceneUIController.instance.boddyLobbyController.btIAPOnTime.gameObject.activeSelf);
		Assert.Equal("$4.99", offer.txtQuantityCoin.text);
		Phone.Tap("tap btBuyOffer");
		Assert.True(Phone.RunUntil(() => Phone.Dialog() == "Fail purchase", 5f));
		Phone.Tap("tap btOk", "tap btCloseOffer");
		Assert.False(offer.gameObject.activeInHierarchy);
		Assert.Equal(10, account.Diamond);
	}

	/// <summary>
	/// Taps through an opened chest's cards to its grid, and takes them.
	/// </summary>
	private void Receive()
	{
		OpenChestController chest = SceneUIController.instance.openChestController;
		for (int i = 0; i < 10 && !chest.gReward.activeSelf; i++)
		{
			EngineHost.Advance(4.5f);
			Phone.Tap("tap btNext");
		}
		Assert.True(chest.gReward.activeSelf);
		EngineHost.Advance(5f);
		Phone.Tap("tap btReceive");
		Assert.False(chest.gameObject.activeSelf);
	}
}
