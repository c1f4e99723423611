using System;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorials: the offline one a new phone plays before it logs in, driven by play/'s commands.
/// </summary>
public class TutorialTests : IDisposable
{
	private readonly StringWriter screen = new StringWriter();

	public void Dispose()
	{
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

	private static System.Collections.Generic.List<int> Five(int value)
	{
		return new System.Collections.Generic.List<int> { value, value, value, value, value };
	}

	/// <summary>
	/// The item tutorial of the second campaign level (ChooseCard.Close sets isSceneTutorial), from the lobby with the
	/// tables the data bundles would bring (as MatchPlayerTests): the tutorial hero on cell 125 of an open board with a
	/// brick on cell 126, whose fixed drop is the item the tutorial points at.
	/// </summary>
	[Fact]
	public void TheItemTutorialPointsAtTheDropAndThenAtTheItemSlot()
	{
		EngineHost.Reset();
		EngineHost.Pace = 0f;
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "tutorial-test-" + Guid.NewGuid().ToString("N"));
		PlayerPrefs.SetInt("tutorial", 1);
		Boot.Start(null, 1);
		EngineHost.Step(2);
		GameManager manager = GameManager.instance;
		for (int i = 0; i < manager.numFileData; i++)
		{
			manager.LoadScene();
		}
		Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "UILobbyLanII", 5f));
		HeroBase<Default> info = manager.data.infoDefault;
		info.hp_upgrade = Five(400);
		info.dmg_upgrade = Five(100);
		info.speed_default = Five(120);
		info.speed_max = Five(300);
		info.speed_per_item = new System.Collections.Generic.List<float> { 10, 10, 10, 10, 10 };
		info.bomb_quantity_default = Five(1);
		info.bomb_quantity_max = Five(5);
		info.bomb_radius_default = Five(2);
		info.bomb_radius_max = Five(6);
		info.bomb_delay = Five(3);
		info.skill_cooldown = new System.Collections.Generic.List<float> { 10, 10, 10, 10, 10 };
		CampaignBase level = new CampaignBase();
		level.type = 0;
		level.time = 120;
		level.map = new int[187];
		level.map[126] = 5;
		level.position = 125;
		level.enemy = new System.Collections.Generic.List<EnemyCampaign>();
		level.drop_item = new DropItem();
		manager.listCampaignBase.Clear();
		manager.listCampaignBase.Add(level);
		manager.listCampaignBase.Add(level);
		manager.levelCamp = 1;
		manager.isSceneTutorial = true;
		manager.GetDataCampaign();
		Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Main" && MainManage.instance != null, 5f));
		DefaultTutorial hero = Assert.IsType<DefaultTutorial>(MainManage.instance.player);

		// The joystick layout; the tutorial's first text comes after 4.6 s.
		Run("wait 1", "tap btConfirmLeft", "wait 5", "show objTxtDown");
		Assert.Equal(2, TutorialController.instance.tutorialMap);
		Assert.Contains("You are doing really well", screen.ToString());

		// A bomb next to the brick, away from the blast: the brick's fixed drop appears and the tutorial points at it.
		Run("tap btPlaceBomb", "axis Vertical 1", "wait 0.35", "axis Vertical 0", "axis Horizontal -1", "wait 0.35", "axis Horizontal 0", "wait 4",
			"show objTextUp");
		Assert.Contains("This item can be very useful", screen.ToString());

		// Picked up, it stops the hero and points at the first item slot.
		Run("axis Horizontal 1", "wait 0.35", "axis Horizontal 0", "axis Vertical -1", "wait 0.35", "axis Vertical 0", "axis Horizontal 1", "wait 0.35",
			"axis Horizontal 0", "wait 0.5", "show objTextUp");
		Assert.Equal(126, hero.indexCellPlayer);
		Assert.Contains("This is a timed bomb. It can explode on your activation. Tap to use it", screen.ToString());
		Assert.True(hero.isDontMove);
		Assert.True(MainManage.instance.tutorialSceneManager.uiSceneTutorial.objItem1.activeSelf);
	}
}
