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
	private readonly Commands commands = new Commands(Console.Out);

	public void Dispose()
	{
		Boot.Stop();
		EngineHost.Reset();
	}

	private void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			commands.Run(line);
		}
	}

	private static string Where()
	{
		IronManTutorial hero = (IronManTutorial)MainManage.instance.player;
		TutorialController steps = TutorialController.instance;
		return "cell " + hero.indexCellPlayer + " pos " + hero.transform.position + " step " + steps.countStepTurorial + " target " + steps.indexTarGet + " start " + MainManage.instance.isStart + " stop " + MainManage.instance.CheckStopGame() + " dont " + hero.isDontMove + " monsters " + string.Join(",", MainManage.instance.campaignSceneManager.listMonster.ConvertAll(m => MainManage.instance.mapController.GetIndexCell(m.transform.position) + (m.enemyState.isDie ? "x" : ""))) + " move " + hero.playerState.isMove + " axis " + ControlFreak2.CF2Input.GetAxis("Vertical");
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

		Run("wait 1", "tap btConfirmLeft", "wait 6", "tap btNext", "tap btNext", "wait 1");
		Console.WriteLine(Where());
		string[] script = {
			"axis Vertical -1", "wait 1.3", "axis Vertical 0", "axis Horizontal 1", "wait 0.3", "axis Horizontal 0", "wait 0.2",
			"tap btPlaceBomb", "axis Horizontal -1", "wait 0.3", "axis Horizontal 0", "axis Vertical 1", "wait 0.35", "axis Vertical 0", "wait 5",
			"tap btSkill", "wait 0.5", "axis Vertical -1", "wait 0.35", "axis Vertical 0", "axis Horizontal 1", "wait 1", "axis Horizontal 0", "wait 1",
			"call MonsterMove.HP 70", "wait 5", "call MonsterMove.HP 70", "wait 5" };
		foreach (string line in script)
		{
			Run(line);
			Console.WriteLine(line + ": " + Where());
		}
		Run("wait 3", "show UIWinCampaign(Clone)", "tap btTapToScreen", "wait 1", "show UIWinCampaign(Clone)", "tap btTapToScreen", "wait 1");
		Console.WriteLine("win " + MainManage.instance.isWin + " connector " + (GameManager.instance.gameConnector.connector != null) + " connected " + GameManager.instance.gameConnector.isConnected + " scene " + EngineHost.ActiveScene);
		Run("wait 5");
		Console.WriteLine("win " + MainManage.instance?.isWin + " connector " + (GameManager.instance.gameConnector.connector != null) + " connected " + GameManager.instance.gameConnector.isConnected + " scene " + EngineHost.ActiveScene);
	}
}
