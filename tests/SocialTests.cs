using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using GameServer;
using GameServer.Handlers;
using GameServer.Sdk;
using UnityEngine;
using Xunit;

/// <summary>
/// The mail box, world chat, the event offers and the news banners, each used from the lobby as a
/// player does.
/// </summary>
public class SocialTests : IDisposable
{
	public void Dispose()
	{
		Phone.Close();
	}

	private static bool Shown(string name)
	{
		GameObject go = Play.Commands.Find(name);
		return go != null && go.activeInHierarchy;
	}

	[Fact]
	public void TheMailBoxOpens_ItsRewardIsClaimed_TheMailDeleted_AndANewMailLightsTheBadge()
	{
		Account account = Phone.Lobby("Mia");
		MailState welcome = account.Mails.Single();
		Assert.True(Shown("gNoteMail"));

		// The list (sub 1) opens the screen on its first mail, whose reward waits to be claimed.
		Phone.Run("tap btMail");
		Assert.True(Phone.RunUntil(() => Shown("MailItem(Clone)")));
		EngineHost.Step(2);
		string screen = Phone.Run("show MailUIController");
		Assert.Contains("txtTitle text=\"" + welcome.Subject + "\"", screen);
		Assert.Contains("txtFrom text=\"" + welcome.SenderName + "\"", screen);
		Assert.Contains("txtQuantity text=\"" + welcome.Rewards[0].Value + "\"", screen);
		MailUIController mail = SceneUIController.instance.mailUIController;
		Assert.True(mail.btReceive.gameObject.activeSelf);

		// Claim (sub 21): the coins land in the profile and the header, the reward popup opens, Receive becomes Delete.
		int coin = GameManager.instance.data.profile.coin;
		Phone.Run("call MailUIController.ClickReceive");
		Assert.True(Phone.RunUntil(() => GameManager.instance.data.profile.coin == coin + welcome.Rewards[0].Value));
		Assert.Equal(2, welcome.State);
		Assert.Equal(account.Coin, GameManager.instance.data.profile.coin);
		Assert.Contains("txtQuantityCoin text=\"" + account.Coin + "\"", Phone.Run("show objLobby"));
		Assert.True(SceneUIController.instance.rewardController.gameObject.activeSelf);
		Assert.False(mail.btReceive.gameObject.activeSelf);
		Assert.True(mail.btDelete.gameObject.activeSelf);

		// Delete (sub 30): the row goes, on the server too.
		Phone.Run("call MailUIController.ClickDelete");
		Assert.True(Phone.RunUntil(() => !Shown("MailItem(Clone)")));
		Assert.Empty(account.Mails);
		Phone.Run("call MailUIController.ClickExit");
		EngineHost.Step(2);
		Assert.False(Shown("gNoteMail"));

		// A mail put in the box tells the phone (sub 2): the badge lights. Opened, it is read (sub 20) at once.
		Phone.Server.Locked(() => Mail.Give(Phone.Server, account, new MailState { Subject = "Hello", Content = "See you in the arena.", SenderName = "Zed" }));
		Assert.True(Phone.RunUntil(() => Shown("gNoteMail")));
		Phone.Run("tap btMail");
		Assert.True(Phone.RunUntil(() => account.Mails.Single().State == 1));
		EngineHost.Step(2);
		screen = Phone.Run("show MailItem(Clone)");
		Assert.Contains("txtTitle text=\"Hello\"", screen);
		Assert.Contains("gNotify [hidden]", screen);
		Assert.Contains("txtContent text=\"See you in the arena.\"", Phone.Run("show MailUIController"));
		Phone.Run("call MailUIController.ClickExit");
		EngineHost.Step(2);
		Assert.False(Shown("gNoteMail"));
	}

	private static ElementUIEvent Row(int itemId)
	{
		return SceneUIController.instance.eventUIController.gEventContent.GetComponentsInChildren<ElementUIEvent>().Single(r => r.eventData.itemId == itemId);
	}

	[Fact]
	public void TheEventScreenListsTheOffers_AndAnOfferIsBoughtUpToItsLimit()
	{
		Account account = Phone.Lobby("Eve");
		Offer pack = Events.All().First(o => o.Type == 1 && o.Time > 0);
		Offer bonus = Events.All().First(o => o.Type == 2);
		Assert.True(Shown("objNoteEvent"));

		// The sale-off tab lists the offers of op 253: the coin pack at half its diamond price, the diamond pack with a fifth more.
		Phone.Run("tap btEvent");
		Assert.True(Phone.RunUntil(() => Shown("EventItem(Clone)")));
		EngineHost.Step(2);
		ShopCoin coins = (ShopCoin)GameManager.instance.listProduct[pack.ItemId];
		ElementUIEvent row = Row(pack.ItemId);
		Assert.Equal("-" + pack.Value + "%", row.txtSaleOff.text);
		Assert.Equal(ElementUIEvent.TypePrice.DIAMOND, row.typePrice);
		Assert.Equal(pack.Price(coins.diamond).ToString(), row.txtBtName.text);
		Assert.True(row.gIconDiamond.activeSelf);
		Assert.False(row.gIconCoin.activeSelf);
		Assert.Contains("0</color>", row.txtTitle.text);
		Assert.Equal("+" + bonus.Value + "%", Row(bonus.ItemId).txtSaleOff.text);
		ShopDaimond diamonds = GameManager.instance.data.listShopDaimond.First(d => d._id == bonus.ItemId);
		Assert.Equal(bonus.Quantity(diamonds.diamond).ToString(), Row(bonus.ItemId).uiRewards.Single().txtQuantity.text);

		// Bought (op 20): the coins land, the diamonds go, on the server and in the header; the row counts the purchase.
		int coin = account.Coin, diamond = account.Diamond;
		Phone.Run("tap btAction");
		Assert.True(Phone.RunUntil(() => pack.Bought(account) == 1 && GameManager.instance.data.profile.coin == account.Coin));
		EngineHost.Step(2);
		Assert.Equal(coin + coins.coin, account.Coin);
		Assert.Equal(diamond - pack.Price(coins.diamond), account.Diamond);
		string header = Phone.Run("show objLobby");
		Assert.Contains("txtQuantityCoin text=\"" + account.Coin + "\"", header);
		Assert.Contains("txtQuantityDiamond text=\"" + account.Diamond + "\"", header);
		Assert.True(SceneUIController.instance.rewardController.gameObject.activeSelf);
		Assert.Contains("1</color>", Row(pack.ItemId).txtTitle.text);

		// At its limit the offer can't be bought again.
		for (int i = 2; i <= pack.Time; i++)
		{
			Phone.Run("tap btAction");
			Assert.True(Phone.RunUntil(() => GameManager.instance.data.GetEventDataByItemId(pack.ItemId).GetTimed() == i));
			EngineHost.Step(2);
		}
		Assert.False(Row(pack.ItemId).btAction.interactable);
		Assert.Contains("can't be tapped now", Phone.Run("tap btAction"));
		Assert.Equal(pack.Time, pack.Bought(account));
	}

	[Fact]
	public void TheNewsTheServerPushesShowAsBanners_AndABannersActionOpensItsShop()
	{
		// The banner images come from the web service beside the server.
		string web = Phone.Server.WebAddress;
		SdkServer images = new SdkServer(Phone.Server);
		images.Start(0);
		try
		{
			Phone.Lobby("Nia");
			Phone.Run("tap btNew");
			Assert.True(Phone.RunUntil(() => Shown("NewsItem(Clone)")));
			NewsController news = SceneUIController.instance.newsController;
			ElementUINews[] banners = news.gNewItemContent.GetComponentsInChildren<ElementUINews>();
			Assert.Equal(2, banners.Length);
			Assert.True(Phone.RunUntil(() => banners.All(b => b.img.sprite != null), 10f));
			Assert.All(banners, b => Assert.Equal(1, b.img.sprite.texture.width));

			// The season banner (action 1) closes the news and opens the shop on its box tab.
			Phone.Run("tap btItem");
			EngineHost.Step(2);
			Assert.Null(SceneUIController.instance.newsController);
			Assert.True(SceneUIController.instance.canvasShop.activeSelf);
			Assert.True(SceneUIController.instance.shopController.tabFuncControler.listElement[1].objBgActive.activeSelf);
			Assert.Equal(ENUM_ACTION_UI.ID_SCENE_SHOP, SceneUIController.instance.actionUICurent);

			// A page of the news (sub-op 2) is read too: one news from the second.
			ALLATRO.App.News.NewsManager newsManager = GameManager.instance.gameConnector.newsManager;
			newsManager.GetNews(1, 1);
			Assert.True(Phone.RunUntil(() => newsManager.newsList.Count == 1, 5f));
		}
		finally
		{
			images.Stop();
			Phone.Server.WebAddress = web;
		}
	}


	private static ElementUIChat[] Lines()
	{
		return SceneUIController.instance.chatController.gChatItemContent.GetComponentsInChildren<ElementUIChat>();
	}

	[Fact]
	public void WorldChatGoesBetweenTwoPlayers_EmptyOrLongMessagesGetTheirNotice_AndAChatLineAddsAFriendOrChallengesHim()
	{
		Account account = Phone.Lobby("Cal");
		Phone.Run("tap btChat");
		EngineHost.Step(2);
		using (SecondPhone other = SecondPhone.NewPlayer("Zed"))
		{
			Account zed = Phone.Server.Accounts.All.Single(a => a.Name == "Zed");

			// Zed's message (op 255 sub 1) reaches this phone (sub 2): a line with his name.
			other.Run("tap btChat", "wait 1", "type inputMessage Hi Cal", "tap btSend");
			Assert.True(Phone.RunUntil(() => Lines().Any(l => l.txtContent.text == "Hi Cal"), 600f));
			ElementUIChat line = Lines().Single(l => l.txtContent.text == "Hi Cal");
			Assert.Equal("Zed", line.txtName.text);
			Assert.True(line.txtName.gameObject.activeSelf);
			Assert.Equal(zed.UserId, line.playerId);

			// This phone's answer comes back to it as its own line (the name hidden) and reaches Zed.
			Phone.Run("type inputMessage Hello Zed", "tap btSend");
			Assert.True(Phone.RunUntil(() => Lines().Any(l => l.txtContent.text == "Hello Zed"), 60f));
			Assert.False(Lines().Single(l => l.txtContent.text == "Hello Zed").txtName.gameObject.activeSelf);
			other.Run("wait 1", "show gChatItemContent");
			other.WaitFor("txtContent text=\"Hello Zed\"");

			// An empty message and one over 160 characters are not sent; each gets the notice.
			int lines = GameManager.instance.data.chatData.Count;
			EngineHost.Advance(2.5f);
			Phone.Run("type inputMessage   ", "tap btSend");
			EngineHost.Step(2);
			Assert.Equal("Your message cannot exceed 160 characters", NotificationController.instance.txtNotifyTemp.text);
			EngineHost.Advance(2f);
			Phone.Run("type inputMessage " + new string('a', 161), "tap btSend");
			EngineHost.Step(2);
			Assert.Equal("Your message cannot exceed 160 characters", NotificationController.instance.txtNotifyTemp.text);
			EngineHost.Advance(2f);
			Assert.Equal(lines, GameManager.instance.data.chatData.Count);

			// Zed's line: add him as a friend (op 151).
			line.btItem.onClick.Invoke();
			Assert.True(SceneUIController.instance.chatController.gActionContent.activeSelf);
			Phone.Run("tap btAddFriend");
			Assert.True(Phone.RunUntil(() => DialogBehaviour.Instance.panel.activeSelf, 10f));
			Assert.Equal("Friend added", DialogBehaviour.Instance.txtMessage.text);
			Assert.Contains(zed.UserId, account.Friends);

			// Zed's line: challenge him; the chat closes, a friend room (op 103) invites him and he gets the invitation (106).
			Phone.Run("tap btOk");
			EngineHost.Step(2);
			line.btItem.onClick.Invoke();
			Phone.Run("tap btBattle");
			Assert.False(SceneUIController.instance.chatController.gameObject.activeSelf);
			Assert.True(Phone.RunUntil(() => account.Room != null && RoomPVPController.instance.popupCreated.activeSelf, 10f));
			Assert.Equal(zed, account.Room.Guests.Single().Account);
			other.Run("wait 1", "show popupInvite");
			other.WaitFor("txtContentInvite text=\"Cal want to challenger you.");
		}
	}
}
