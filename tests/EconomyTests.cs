using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop and its chests, from the lobby by play/'s commands.
/// </summary>
public class EconomyTests : IDisposable
{
	public void Dispose()
	{
		Phone.Close();
	}

	/// <summary>
	/// The item tab's third tile (item 20, 140 coins) is bought: the coins go down on the server and in the
	/// header, the item is owned; a bomb style the wallet can't pay gets its dialog and nothing is sent.
	/// </summary>
	[Fact]
	public void TheShopSellsAnItemForCoins_AndRefusesWhatTheWalletCannotPay()
	{
		Account account = Phone.Lobby("Shoppy");
		int held = Phone.Owned(20);
		Phone.Tap("call UILobbyController.ClickBtMenuRight SHOP", "tap btNormal#2", "tap btActive");
		Assert.Contains("txtCoin text=\"140\"", Phone.Tap("show details"));
		Phone.Tap("tap btBuy");
		Assert.True(Phone.RunUntil(() => Phone.Dialog() != null, 5f));
		Assert.Equal("Successful purchase!", Phone.Dialog());
		Assert.Equal(860, account.Coin);
		Assert.Contains("txtQuantityCoin text=\"860\"", Phone.Tap("show objLobby"));
		Assert.Equal(held + 1, Phone.Owned(20));
		Assert.Equal(held + 1, account.Items.Find(i => i.Id == 20).Quantity);
		DataInventory inventory = SceneUIController.instance.dataInventory;
		Assert.Equal(held + 1, inventory.listDataItemInventory[inventory.hashMapItem[20]].quantity);

		// The bomb style tab's second tile costs 1500 coins.
		Phone.Tap("tap btOk", "tap btClose", "tap btTab#3", "tap btNormal#1", "tap btActive", "tap btBuy");
		Assert.Equal("Not enough coin! Get more?", Phone.Dialog());
		EngineHost.Advance(1f);
		Assert.Equal(860, account.Coin);
		Assert.Equal(0, Phone.Owned(31));
	}

	/// <summary>
	/// A level-2 player buys a bomb effect with diamonds; an owned effect is not sold twice.
	/// </summary>
	[Fact]
	public void ABombEffectIsBoughtWithDiamonds_AndNotSoldTwice()
	{
		Account account = Phone.Lobby("Bomby", a =>
		{
			a.Level = 2;
			a.Diamond = 200;
		});
		Phone.Tap("call UILobbyController.ClickBtMenuRight SHOP", "tap btTab#2", "tap btNormal#1", "tap btActive", "tap btBuy");
		Assert.True(Phone.RunUntil(() => Phone.Dialog() != null, 5f));
		Assert.Equal(120, account.Diamond);
		Assert.Equal(1, Phone.Owned(36));
		Assert.Contains("txtQuantityDiamond text=\"120\"", Phone.Tap("tap btOk", "show objLobby"));
		Phone.Tap("tap btNormal#1", "tap btActive");
		Assert.Contains("btBuy [hidden]", Phone.Tap("show details"));
	}

	/// <summary>
	/// The second shop chest (50 diamonds), which the new player's lobby tutorial points at, is bought and
	/// opened: the chest shows its cards one a tap, then all of them; the cards and coins are in the profile and the
	/// inventory. Holding that price again later does not bring the tutorial back.
	/// </summary>
	[Fact]
	public void AChestIsBoughtAndOpened_ItsCardsLandInTheInventory()
	{
		Account account = Phone.Lobby("Chesty");
		Assert.True(Tutorials.instance.isTutorialOpenBox);
		int coin = account.Coin;
		Phone.Tap("call UILobbyController.ClickBtMenuRight SHOP", "tap btTab#1", "tap btNormal#1", "tap btActive", "tap btBuy");
		Assert.True(Phone.RunUntil(() => SceneUIController.instance.openChestController != null && SceneUIController.instance.openChestController.gameObject.activeSelf, 5f));
		Assert.Equal(0, account.Diamond);
		Assert.Contains("txtQuantityDiamond text=\"0\"", Phone.Tap("show objLobby"));
		OpenChestController chest = SceneUIController.instance.openChestController;
		Assert.True(chest.uiInfoChestNormal.gameObject.activeSelf || chest.uiInfoChestSpecial.gameObject.activeSelf);
		// One card a tap, then the grid of every card.
		for (int i = 0; i < 10 && !chest.gReward.activeSelf; i++)
		{
			Assert.True(Phone.RunUntil(() => chest.btNext.enabled));
			Phone.Tap("tap btNext");
		}
		Assert.True(chest.gReward.activeSelf);
		EngineHost.Advance(5f);
		int cards = chest.gRewardContent.transform.childCount;
		Assert.True(cards >= 2);
		Assert.True(chest.btReceive.gameObject.activeSelf);
		chest.btReceive.onClick.Invoke();
		Assert.False(chest.gameObject.activeSelf);

		// What the server gave is what the client holds.
		Profile profile = GameManager.instance.data.profile;
		Assert.Equal(account.Coin, profile.coin);
		Assert.True(account.Coin > coin);
		DataInventory inventory = SceneUIController.instance.dataInventory;
		foreach (var item in account.Items.Where(i => GameManager.instance.listProduct[i.Id].group == 9))
		{
			Assert.Equal(item.Quantity, Phone.Owned(item.Id));
			Assert.Equal(item.Quantity, inventory.listDataHeroCard[inventory.hashMapCardHero[item.Id]].quantity);
		}
		Assert.Contains(account.Items, i => GameManager.instance.listProduct[i.Id].group == 10);
		Assert.False(Tutorials.instance.isTutorialOpenBox);

		Phone.Server.Locked(() => account.Diamond = 50);
		MetaTests.Restart();
		EngineHost.Advance(2f);
		Assert.Equal(50, GameManager.instance.data.profile.diamond);
		Assert.False(Tutorials.instance.isTutorialOpenBox);
	}
}
