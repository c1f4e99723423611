using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// From the lobby, against the server stand-in: a campaign level chosen on the map and played with the
/// equipped hero, a PVE match against the AI heroes, a PVP match between two players.
/// </summary>
public class MatchJobsTests : IDisposable
{
	public void Dispose()
	{
		EngineHost.SetAxis("Horizontal", 0f);
		EngineHost.SetAxis("Vertical", 0f);
		EngineHost.SendToAll("OnApplicationQuit");
		EngineHost.Reset();
	}

	private static int Cell(int row, int column)
	{
		return row * MatchLevel.Columns + column;
	}

	private static bool InLobby()
	{
		return EngineHost.ActiveScene == "UILobbyLanII" && SceneUIController.instance != null;
	}

	/// <summary>
	/// A new player in the lobby (hero chosen, name given) who has opened a chest once, so the lobby's chest tutorial,
	/// which holds the campaign button back, is over, and has cleared the first levels given: the account is given them
	/// and the phone started again (with its rating, mmr, given too).
	/// </summary>
	private static Account LobbyPlayer(string name, int levelsCleared = 0, int mmr = 0)
	{
		string device = Phone.NewDevice();
		Phone.Start(device);
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "UIChooseCharacter"));
		EngineHost.Step(2);
		Phone.Run("call ChooseHeroLogin.ChooseHero 1", "type ifName " + name, "call ChooseHeroLogin.ClickConfirm");
		Assert.True(Phone.RunUntil(InLobby));
		Account account = Phone.Server.Accounts.Find(SystemInfo.deviceUniqueIdentifier);
		account.Statistics[19] = 1;
		account.Mmr = mmr;
		for (int id = 1; id <= levelsCleared; id++)
		{
			account.Campaign.Add(new CampaignState { Id = id, Star = 3 });
		}
		Phone.Start(device);
		Assert.True(Phone.RunUntil(InLobby));
		EngineHost.Step(2);
		return account;
	}

	/// <summary>
	/// A level on the map (the first, unless id says another), replaced (as MatchTests' corridor) by walls everywhere but
	/// the hero's row (0,0)-(0,2) with a brick on (0,3), a way down at (1,0)-(2,0) and a pocket under (0,2) where its one
	/// spider stands; the default hero's bombs reach two cells and kill a spider at once, as there.
	/// </summary>
	private static void CorridorAsLevel(int id = 1)
	{
		CampaignBase level = MatchLevel.Level(Cell(0, 0), 1);
		level.id = id;
		foreach (int free in new[] { Cell(0, 0), Cell(0, 1), Cell(0, 2), Cell(1, 0), Cell(2, 0), Cell(1, 2), Cell(2, 2) })
		{
			level.map[free] = 0;
		}
		level.map[Cell(0, 3)] = 4;
		MatchLevel.AddEnemy(level, 1, Cell(2, 2));
		GameManager.instance.listCampaignBase[id - 1] = level;
		GameManager.instance.data.infoDefault.bomb_radius_default = Enumerable.Repeat(2, 5).ToList();
		GameManager.instance.data.infoDefault.dmg_upgrade = Enumerable.Repeat(100, 5).ToList();
	}

	/// <summary>
	/// The map's level 1 (or id), its Ready, the hero screen's Play: the level loads with the equipped hero.
	/// </summary>
	private static MainManage PlayLevel(int id = 1)
	{
		Phone.Run("call BoddyLobbyController.ClickCampaign", "wait 0.5", "call UIChooseLevelController.ChoseLevel " + id, "wait 0.5", "tap btCampaignReady", "wait 0.5");
		Assert.True(SceneUIController.instance.chooseHeroCampaign.gameObject.activeSelf);
		Phone.Run("call UIChooseHeroCampaign.Play");
		Assert.True(Phone.RunUntil(() => MainManage.instance != null && MainManage.instance.isStart));
		return MainManage.instance;
	}

	/// <summary>
	/// As MatchTests plays the corridor: along the row, a bomb by the brick, out of its lines while it goes off.
	/// </summary>
	private static void BombTheSpider(PlayerBehavior hero)
	{
		MatchLevel.Walk(hero, "Horizontal", 1f, Cell(0, 2));
		Phone.Run("tap btPlaceBomb");
		MatchLevel.Walk(hero, "Horizontal", -1f, Cell(0, 0));
		MatchLevel.Walk(hero, "Vertical", -1f, Cell(1, 0));
		MatchLevel.Walk(hero, "Vertical", -1f, Cell(2, 0));
	}

	[Fact]
	public void ACampaignLevelChosenOnTheMapIsWonAndItsStarsAndRewardsLandInTheProfile()
	{
		Account account = LobbyPlayer("Cora");
		int coin = account.Coin;
		CorridorAsLevel();
		MainManage main = PlayLevel();
		Assert.Equal(TYPE_MODE.CAMPAIGN, GameManager.instance.type_Mode);
		Assert.IsType<DefaultOffline>(main.player);

		BombTheSpider(main.player);
		Assert.True(Phone.RunUntil(() => main.isWin, 10f));

		// The spider's death icon shows a second after it dies and hides again 2 s later, back in its pool.
		Func<bool> deathIconShown = () => EngineHost.SceneObjects().Any(o => o.name.StartsWith("MotionDie") && o.activeInHierarchy);
		Assert.True(Phone.RunUntil(deathIconShown, 3f));
		Phone.Run("wait 3");
		Assert.False(deathIconShown());

		// Op 31 answers the rewards; the win panel shows them.
		Assert.True(Phone.RunUntil(() => main.isComplete, 10f));
		int reward = GameServer.Handlers.Products.Lobby("campaignCoinPerStar") * 3;
		UIRewardCampaignWin panel = main.campaignSceneManager.uiSceneCampain.uiRewardCampaignWin;
		Assert.True(panel.gameObject.activeInHierarchy);
		Assert.Equal(3, main.statisticDataIngame.star);
		Assert.Equal(reward.ToString(), panel.uiReward.txtGold.text);
		Assert.Equal(3, account.Campaign.Single(c => c.Id == 1).Star);
		Assert.Equal(coin + reward, account.Coin);
		Assert.Equal(account.Coin, GameManager.instance.data.profile.coin);
		Assert.Equal(3, GameManager.instance.data.profile.listCampaign.Single().star);

		// The level's gifts (two power-up cards 64, five diamonds) land at once; the chest shows them a tap each, then
		// offers the video, whose op 38 pays the level's coins again.
		Assert.Equal(2, GameServer.Handlers.Products.Quantity(account, 64));
		Assert.Equal(55, account.Diamond);
		Assert.Equal(55, GameManager.instance.data.profile.diamond);
		Assert.Equal("2", panel.uiReward.txtQuantityCard.text);
		Phone.Tap("wait 1", "tap btTapToScreen", "wait 1", "tap btTapToScreen", "wait 1");
		Assert.True(panel.btWatchVideo.gameObject.activeSelf);
		Phone.Tap("tap btWatchVideo");
		Assert.True(Phone.RunUntil(() => account.Coin == coin + 2 * reward, 5f));
		Assert.True(Phone.RunUntil(() => GameManager.instance.data.profile.coin == account.Coin, 5f));
		// A video paying diamonds, or a card the chest already shows, is merged into that card and lands in the profile.
		foreach (GameServer.Handlers.Reward bonus in new[] { new GameServer.Handlers.Reward { Type = 2, Quantity = 3 }, new GameServer.Handlers.Reward { Type = 3, Id = 64, Quantity = 2 } })
		{
			Writer reply = new Writer();
			GameServer.Handlers.Products.Write(bonus, reply);
			Phone.Server.Push(account.Session, 38, reply);
		}
		Assert.True(Phone.RunUntil(() => Phone.Owned(64) == 4, 5f));
		Assert.Equal(58, GameManager.instance.data.profile.diamond);

		// Back to the map: the lobby comes first, with the item tutorial of level 2 (a first level won, the starter item
		// 18 in the bag) pointing at the campaign button; the map shows level 1's three stars, level 2 open with none.
		Phone.Run("call EventClickButtonComplete.ChooseMap");
		Assert.True(Phone.RunUntil(InLobby));
		EngineHost.Step(2);
		Assert.True(Tutorials.instance.isTutorialUseItem);
		Phone.Run("call BoddyLobbyController.ClickCampaign");
		Assert.True(SceneUIController.instance.canvasChooseLevel.activeSelf);
		UIChooseLevelController map = UIChooseLevelController.instance;
		Assert.Equal(2, map.levelCampaignUnlock);
		Assert.True(map.listElementChoseLevel[0].starGold[2].activeSelf);
		Assert.False(map.listElementChoseLevel[0].starGold[0].activeSelf);
		Assert.DoesNotContain(map.listElementChoseLevel[1].starGold, star => star.activeSelf);
	}

	/// <summary>
	/// The corridor as level 2, whose chest (Iron's ten cards) holds no diamonds: a video paying diamonds adds their card,
	/// the chest's last; the tap after it ends the chest without the video offer.
	/// </summary>
	[Fact]
	public void AVideosDiamondCardIsTheChestsLast()
	{
		Account account = LobbyPlayer("Dora", 3);
		CorridorAsLevel(2);
		MainManage main = PlayLevel(2);
		BombTheSpider(main.player);
		Assert.True(Phone.RunUntil(() => main.isComplete, 15f));
		UIRewardCampaignWin panel = main.campaignSceneManager.uiSceneCampain.uiRewardCampaignWin;
		Assert.Equal("1", panel.uiReward.txtQuantityCard.text);
		Phone.Tap("wait 1", "tap btTapToScreen", "wait 1");
		Assert.True(panel.btWatchVideo.gameObject.activeSelf);
		Writer reply = new Writer();
		GameServer.Handlers.Products.Write(new GameServer.Handlers.Reward { Type = 2, Quantity = 3 }, reply);
		Phone.Server.Push(account.Session, 38, reply);
		Assert.True(Phone.RunUntil(() => !panel.btWatchVideo.gameObject.activeSelf, 5f));
		Phone.Tap("tap btTapToScreen", "wait 1", "tap btTapToScreen", "wait 1");
		Assert.False(panel.btWatchVideo.gameObject.activeSelf);
		Assert.False(panel.btTapToScreen.gameObject.activeSelf);
	}

	/// <summary>
	/// The hero stays on his own bomb (its blast does the table's 100 of his 100 hp).
	/// </summary>
	private static void DieOnOwnBomb(MainManage main)
	{
		Phone.Run("tap btPlaceBomb");
		Assert.NotNull(main.listBomb[main.player.indexCellPlayer]);
		Assert.True(Phone.RunUntil(() => main.campaignSceneManager.uiSceneCampain.saveMe.gameObject.activeSelf, 10f));
		Assert.True(main.player.playerState.isDie);
		Assert.False(main.isLose);
	}

	[Fact]
	public void DyingOffersSaveMe_DiamondsReviveTheHero_ClosingItLosesTheLevel()
	{
		Account account = LobbyPlayer("Sam");
		int diamond = account.Diamond;
		// The corridor with the spider walled into its pocket.
		CorridorAsLevel();
		GameManager.instance.listCampaignBase[0].map[Cell(1, 2)] = 1;
		MainManage main = PlayLevel();
		UISaveMeControl saveMe = main.campaignSceneManager.uiSceneCampain.saveMe;

		// The offer: 10 diamonds, or an ad (the ad slots are loaded).
		DieOnOwnBomb(main);
		Assert.Equal("10", saveMe.txtDiamond.text);
		Assert.True(saveMe.btnVideo.interactable);
		Phone.Run("call UISaveMeControl.ClickSaveDiamon");
		Assert.True(Phone.RunUntil(() => !main.player.playerState.isDie && !saveMe.gameObject.activeSelf, 5f));
		Assert.Equal(diamond - 10, account.Diamond);
		Assert.Equal(account.Diamond, GameManager.instance.data.profile.diamond);
		Assert.Equal(main.player.characterInfo.GetHPMax(), main.player.characterInfo.hp);

		// The second offer costs twice as much; closing it loses the level: op 31 with no stars, the lose panel.
		Assert.True(Phone.RunUntil(() => !main.isStop && !main.player.characterInfo.isNeverDie, 10f));
		DieOnOwnBomb(main);
		Assert.Equal("20", saveMe.txtDiamond.text);
		Phone.Run("call UISaveMeControl.CloseSave");
		Assert.True(main.isLose);
		Assert.True(Phone.RunUntil(() => main.isComplete, 5f));
		Assert.True(main.campaignSceneManager.uiSceneCampain.uiRewardCampaignLose.gameObject.activeInHierarchy);
		Assert.Equal(0, main.statisticDataIngame.star);
		Assert.Empty(account.Campaign);
		Assert.Empty(GameManager.instance.data.profile.listCampaign);
		Assert.Equal(diamond - 10, account.Diamond);
	}

	/// <summary>
	/// PVE from the lobby's PVE button and the hero screen's Play: op 100's match in "Main" after "PVPLoading".
	/// </summary>
	private static MainManage PlayPve()
	{
		Phone.Run("call BoddyLobbyController.ClickPVE", "wait 0.5");
		Assert.True(SceneUIController.instance.chooseHeroCampaign.gameObject.activeSelf);
		Phone.Run("call UIChooseHeroCampaign.Play");
		bool loading = false;
		Assert.True(Phone.RunUntil(() =>
		{
			loading |= EngineHost.ActiveScene == "PVPLoading";
			return EngineHost.ActiveScene == "Main" && MainManage.instance != null && MainManage.instance.isStart;
		}, 20f));
		Assert.True(loading);
		Assert.Equal(TYPE_MODE.PVE, GameManager.instance.type_Mode);
		return MainManage.instance;
	}

	[Fact]
	public void APveMatchAgainstTheAiHeroes_TheHeroDiesOnHisBombAndLoses()
	{
		// Three levels cleared: PVE is open (config: unlockPvpLevel 3).
		Account account = LobbyPlayer("Pia", 3);
		int coin = account.Coin;
		// The default hero's bombs do 100, his hp (as the heroes bundle gives it).
		GameManager.instance.data.infoDefault.dmg_upgrade = Enumerable.Repeat(100, 5).ToList();
		MainManage main = PlayPve();
		// The hero and op 100's three bots, each an AI hero on its spawn cell.
		Assert.Equal(4, main.pveSceneManager.listPlayerPVE.Count);
		PlayerBehavior[] bots = main.pveSceneManager.listPlayerPVE.Skip(1).ToArray();
		Assert.All(bots, bot => Assert.NotNull(bot.GetComponent<PlayerPVEMove>()));
		Vector3[] spawned = bots.Select(bot => bot.transform.position).ToArray();
		Phone.Run("wait 3");
		Assert.Contains(bots, bot => Vector3.Distance(bot.transform.position, spawned[Array.IndexOf(bots, bot)]) > 0.3f);

		// The hero stays on his bomb (100 of his 100 hp): lost, op 110 (result 3) answers the loser's rewards, the result panel shows it.
		Phone.Run("tap btPlaceBomb");
		Assert.True(Phone.RunUntil(() => main.isLose, 10f));
		Assert.True(Phone.RunUntil(() => main.isComplete, 10f));
		PVPResultController result = UnityEngine.Object.FindObjectOfType<PVPResultController>();
		Assert.True(result.lose.activeSelf);
		Assert.False(result.win.activeSelf);
		int reward = 10;
		Assert.Equal(coin + reward, account.Coin);
		Assert.Equal(account.Coin, GameManager.instance.data.profile.coin);

		// The result screen's Replay: op 100 again, the next match against the AI heroes.
		Phone.Tap("tap btReplay");
		Assert.True(Phone.RunUntil(() => MainManage.instance != null && MainManage.instance != main && MainManage.instance.isStart, 20f));
		Assert.Equal(4, MainManage.instance.pveSceneManager.listPlayerPVE.Count);
	}


	/// <summary>
	/// Ann (the phone) presses PVP (1 vs 1) and Play on the hero screen: op 101, matching. Ben (the rival on the wire)
	/// joins with the default hero: the two are paired (109). Ben is ready (111) at once, before the phone's match is up;
	/// the server starts it (112) when the phone's hero is up and ready too, so the phone's match starts.
	/// </summary>
	private static MainManage PairForPvp(Account account, WireClient rival)
	{
		Phone.Run("call BoddyLobbyController.ClickPVP 1", "wait 0.5");
		Assert.True(SceneUIController.instance.chooseHeroCampaign.gameObject.activeSelf);
		Phone.Run("call UIChooseHeroCampaign.Play");
		Assert.True(Phone.RunUntil(() => account.Queued));
		rival.Send(101, new Writer().PutByte(1).PutByte(1).PutByte(0).PutByte(0).PutByte(0).PutByte(0).PutByte(0));
		Assert.True(SpinWait.SpinUntil(() => rival.Got(109).Count > 0, 5000));
		rival.Send(111, new Writer());
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "Main" && MainManage.instance != null && MainManage.instance.onlineSceneManage != null));
		Assert.Equal(TYPE_MODE.PVP, GameManager.instance.type_Mode);
		Assert.Equal("Ben", GameManager.instance.data.pvpInfo.listPlayer[1].name);
		MainManage main = MainManage.instance;
		Assert.True(Phone.RunUntil(() => main.onlineSceneManage.isReady && main.isStart, 5f));
		Assert.Single(rival.Got(112));
		return main;
	}

	private static Account Rival()
	{
		return Phone.Server.Accounts.Create("rival-" + Guid.NewGuid().ToString("N"), 0, 1, "Ben");
	}

	[Fact]
	public void TwoPlayersArePairedForPvp_BombsGoOffOnTheServer_TheLeaverIsPenalisedAndTheOtherWins()
	{
		// Ann's rating is 25, just the leave's penalty.
		Account account = LobbyPlayer("Ann", 3, 25);
		using (WireClient rival = new WireClient(Rival()))
		{
			MainManage main = PairForPvp(account, rival);

			// Ann walks from her spawn (cell 18) to the next cell: her moves go to the server (130), which relays them.
			PlayerBehavior ann = main.player;
			MatchLevel.Walk(ann, "Horizontal", 1f, 19);
			Assert.True(Phone.RunUntil(() => rival.Got(130).Count > 0 && account.Match.Fighters.Single(f => f.Account == account).Cell == 19, 5f));

			// Ann's bomb where she stands: the server places it (131 to both) and sets it off after its fuse (134 to
			// both), her hp from the server's count.
			float hp = ann.characterInfo.hp;
			Phone.Run("tap btPlaceBomb");
			Assert.True(Phone.RunUntil(() => rival.Got(134).Count > 0));
			Assert.Single(rival.Got(131));
			Assert.True(Phone.RunUntil(() => ann.characterInfo.hp < hp, 5f));
			Assert.False(ann.playerState.isDie);

			// Ann pauses and leaves (102): her penalty (147: all her 25 rating), its dialog, then the lobby; Ben is told (113) and wins.
			Phone.Tap("tap btPause", "tap btLeave");
			Assert.True(Phone.RunUntil(() => Phone.Dialog() != null && Phone.Dialog().StartsWith("You abandoned the match."), 5f));
			Assert.Equal("You abandoned the match.\n-25 Rank", Phone.Dialog());
			Assert.Equal(0, account.Mmr);
			Assert.Equal(0, GameManager.instance.data.profile.mmr);
			Assert.True(Phone.RunUntil(() => rival.Got(113).Count > 0, 5f));
			Assert.Null(account.Match);
			Phone.Tap("tap btOk");
			Assert.True(Phone.RunUntil(InLobby));
		}
	}

	[Fact]
	public void APvpRivalDiesOnHisBombs_TheServerEndsTheMatch_AndThePhoneShowsTheWin()
	{
		Account account = LobbyPlayer("Ann", 3);
		Account other = Rival();
		using (WireClient rival = new WireClient(other))
		{
			MainManage main = PairForPvp(account, rival);
			int coin = account.Coin;
			PlayerBehavior ben = main.onlineSceneManage.dicPlayerPVP[2];

			// Ben stays on his spawn and sets his bombs off there at once (131, then 134): 20 of his 100 hp each, the
			// fifth kills him (146), the server ends the match (108): Ann wins, her result screen says so.
			Fighter benFighter = account.Match.Fighters.Single(f => f.Account == other);
			for (int bomb = 1; bomb <= 5; bomb++)
			{
				rival.Send(131, new Writer().PutShort((short)benFighter.Cell));
				Assert.True(Phone.RunUntil(() => rival.Got(131).Count == bomb, 5f));
				rival.Send(134, new Writer());
				Assert.True(Phone.RunUntil(() => rival.Got(134).Count == bomb, 5f));
			}
			Assert.Single(rival.Got(146));
			Assert.True(Phone.RunUntil(() => ben.playerState.isDie && UnityEngine.Object.FindObjectOfType<PVPResultController>() != null, 10f));
			PVPResultController result = UnityEngine.Object.FindObjectOfType<PVPResultController>();
			Assert.True(Phone.RunUntil(() => result.win.activeSelf, 5f));
			Assert.False(result.lose.activeSelf);
			Assert.False(main.player.playerState.isDie);
			Assert.Null(account.Match);
			Assert.Equal(coin + 100, account.Coin);

			// The result screen's Home: the lobby, with the win's coins counted.
			Phone.Tap("tap btHome");
			Assert.True(Phone.RunUntil(InLobby));
			EngineHost.Step(2);
			Assert.Contains("txtQuantityCoin text=\"" + account.Coin + "\"", Phone.Run("show objLobby"));
		}
	}
}
