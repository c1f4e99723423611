using System;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorials, driven by play/'s commands: the offline one a new phone plays before it logs in, and the item
/// tutorial of campaign level 2.
/// </summary>
public class TutorialTests : IDisposable
{
	private readonly StringWriter screen = new StringWriter();

	public void Dispose()
	{
		EngineHost.SendToAll("OnApplicationQuit");
		Boot.Stop();
		EngineHost.Reset();
	}

	private void Run(params string[] lines)
	{
		Commands commands = new Commands(screen);
		foreach (string line in lines)
		{
			commands.Run(line);
		}
	}

	private static int Step()
	{
		return TutorialController.instance.countStepTurorial;
	}

	[Fact]
	public void ANewPhonePlaysTheOfflineTutorialThenStartsTheLogin()
	{
		EngineHost.Reset();
		EngineHost.Pace = 0f;
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "tutorial-test-" + Guid.NewGuid().ToString("N"));
		Boot.Start(null, 1);
		Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Main" && MainManage.instance != null, 5f));
		Assert.True(GameManager.instance.isSceneTutorialOffline);
		Assert.Null(GameManager.instance.gameConnector.connector);
		IronManTutorial hero = Assert.IsType<IronManTutorial>(MainManage.instance.player);

		// The joystick layout, then the two texts of the lower box.
		Run("wait 1", "tap btConfirmLeft", "wait 6", "tap btNext", "tap btNext", "wait 1");
		Assert.Equal(3, Step());
		Assert.Equal(107, TutorialController.instance.indexTarGet);

		// Along the arrows to cell 107; a bomb there, away from it to 89; the skill flies the hero over the new wall.
		Run("axis Vertical -1", "wait 1.3", "axis Vertical 0", "axis Horizontal 1", "wait 0.3", "axis Horizontal 0");
		Assert.Equal(4, Step());
		Run("tap btPlaceBomb", "axis Horizontal -1", "wait 0.3", "axis Horizontal 0", "axis Vertical 1", "wait 0.35", "axis Vertical 0");
		Assert.Equal(89, hero.indexCellPlayer);
		Run("wait 5");
		Assert.Equal(6, Step());
		Run("tap btSkill", "axis Vertical -1", "wait 0.35", "axis Vertical 0", "axis Horizontal 1", "wait 1", "axis Horizontal 0");
		Assert.Equal(8, Step());
		Assert.Equal(109, hero.indexCellPlayer);

		// The blasts that get both monsters (hp 50, the hero's bombs do 70): the tutorial is won, with its local reward.
		Run("call MonsterMove.HP 70", "wait 5", "call MonsterMove.HP 70", "wait 8");
		Assert.True(MainManage.instance.isWin);
		Run("tap btTapToScreen", "wait 1", "show prefabCardReward");
		Assert.Contains("txtNameCard text=\"Bomb Timer\"", screen.ToString());
		Run("show uiReward");
		Assert.Contains("txtGold text=\"120\"", screen.ToString());
		Assert.Null(GameManager.instance.gameConnector.connector);

		// The last tap shows the gift and the game looks for its server (the server list): the login starts.
		Run("tap btTapToScreen");
		Assert.True(EngineHost.RunUntil(() => GameManager.instance.gameConnector.isConnected, 60f));
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial", 0));
	}

	/// <summary>
	/// The item tutorial of campaign level 2 as a new player meets it (level 1 won and the chest bought: the account is
	/// given them): the lobby's item steps equip the Bomb Timer and play the server stand-in's own level 2. The stick is
	/// held until a wall or the tutorial stops the hero.
	/// </summary>
	[Fact]
	public void ANewPlayerPlaysTheItemTutorialOfLevelTwoToItsEnd()
	{
		GameServer.Account account = Phone.Lobby("Tutty", a =>
		{
			a.Statistics[19] = 1;
			a.Campaign.Add(new GameServer.CampaignState { Id = 1, Star = 3 });
		});
		Assert.True(Tutorials.instance.isTutorialUseItem);
		Phone.Tap("tap btClosePanelTut", "call BoddyLobbyController.ClickCampaign", "call UIChooseLevelController.ChoseLevel 2", "tap btCampaignReady",
			"tap btClosePanelTut", "call UIChooseHeroCampaign.SetActiveListItem 0", "tap btChoice#0", "tap btEquip", "call ChooseCard.Close",
			"call UIChooseHeroCampaign.Play");
		Assert.True(Phone.RunUntil(() => EngineHost.ActiveScene == "Main" && MainManage.instance != null));
		Assert.True(GameManager.instance.isSceneTutorial);
		Assert.Equal(18, GameManager.instance.listIndexItemPlayer[0]);
		Assert.Contains("You are doing really well", Phone.Run("wait 1", "tap btConfirmLeft", "wait 5", "show objTxtDown"));
		DefaultTutorial hero = Assert.IsType<DefaultTutorial>(MainManage.instance.player);
		Assert.Contains("btItem0 [hidden]", Phone.Run("show uiControllerItem"));

		// Down to the brick on 126, a bomb, back up out of its reach: the brick's drop is pointed at; picked up, it stops
		// the hero and shows the item slot.
		Assert.Contains("This item can be very useful", Play(Hold("Vertical -1"), "tap btPlaceBomb", Hold("Vertical 1"), "wait 4", "show objTextUp"));
		Assert.Contains("This is a timed bomb", Play(Hold("Vertical -1"), "show objTextUp"));
		Assert.Equal(126, hero.indexCellPlayer);
		Assert.Contains("objHandTutorial", Phone.Run("show btItem0"));

		// The slot: the arrows lead to 145, where the timer bomb goes; away from it to 142, then the trigger.
		Assert.Contains("Follow the arrow!", Phone.Run("tap btItem0", "show objTextUp"));
		Assert.Contains("Place the timed bomb here", Play(Hold("Vertical -1"), Hold("Horizontal 1"), "show objTextUp"));
		Assert.Contains("Escape from the bomb's blast area", Phone.Run("tap btPlaceBomb", "show objTextUp"));
		Assert.NotNull(MainManage.instance.listBomb[145]);
		Assert.Contains("Ready? Tap here to trigger", Play(Hold("Horizontal -1"), "show objTextUp"));
		Assert.Equal(142, hero.indexCellPlayer);
		Assert.Contains("Brilliant!", Phone.Run("tap btActiveBombTimer", "wait 0.5", "show objTextUp"));
		Assert.All(MainManage.instance.campaignSceneManager.listMonster, m => Assert.Equal(m.characterInfo.GetHPMax() - hero.characterInfo.damage, m.characterInfo.hp));

		// Bombs from the same cell clear the islands: the level is won and reported (TutorialSceneManager.Win ends the
		// tutorial with SetTutEndMap02).
		for (int i = 0; i < 6 && !MainManage.instance.isWin; i++)
		{
			Play(Hold("Horizontal 1"), "tap btPlaceBomb", Hold("Horizontal -1"), "wait 3");
		}
		Assert.True(MainManage.instance.isWin);
		Assert.True(Phone.RunUntil(() => account.Campaign.Exists(c => c.Id == 2)));
	}

	/// <summary>
	/// Runs play/'s commands; a held stick is its three commands.
	/// </summary>
	private static string Play(params object[] lines)
	{
		return Phone.Run(lines.SelectMany(l => l as string[] ?? new[] { (string)l }).ToArray());
	}

	private static string[] Hold(string axis)
	{
		return new[] { "axis " + axis, "wait 1", "axis " + axis.Split(' ')[0] + " 0" };
	}
}
