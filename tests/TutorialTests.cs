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

		// The last tap shows the gift and the game looks for its server: the login starts.
		Run("tap btTapToScreen");
		Assert.NotNull(GameManager.instance.gameConnector.connector);
		Assert.True(EngineHost.RunUntil(() => GameManager.instance.gameConnector.isConnected, 5f));
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial", 0));
	}
}
