using System;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

/// <summary>
/// The hero's side of a match: what its HP running out does to a campaign level.
/// </summary>
public class MatchPlayerTests : IDisposable
{
	public void Dispose()
	{
		EngineHost.Reset();
	}

	/// <summary>
	/// Starts a phone from play/'s boot scene into the lobby (the data replies counted as CoreTests does), gives it the
	/// tables the data bundles would bring (the default hero's, one campaign level: an open board, the hero on cell 18,
	/// one pig in the far corner) and plays that level until the hero may move.
	/// </summary>
	private static MainManage StartCampaignLevel()
	{
		EngineHost.Reset();
		EngineHost.Pace = 0f;
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "match-player-test-" + Guid.NewGuid().ToString("N"));
		PlayerPrefs.SetInt("tutorial", 1);
		SceneTable.Register();
		EngineHost.Scenes[SceneTable.BootScene] = SceneTable.Boot;
		EngineHost.StartScene(SceneTable.BootScene);
		EngineHost.Step(2);
		GameManager manager = GameManager.instance;
		for (int i = 0; i < manager.numFileData; i++)
		{
			manager.LoadScene();
		}
		Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "UILobbyLanII", 5f));

		HeroBase<Default> hero = manager.data.infoDefault;
		hero.castSkill = 1f;
		hero.hp_upgrade = Five(400);
		hero.dmg_upgrade = Five(100);
		hero.speed_default = Five(120);
		hero.speed_max = Five(300);
		hero.speed_per_item = new System.Collections.Generic.List<float> { 10, 10, 10, 10, 10 };
		hero.bomb_quantity_default = Five(1);
		hero.bomb_quantity_max = Five(5);
		hero.bomb_radius_default = Five(2);
		hero.bomb_radius_max = Five(6);
		hero.bomb_delay = Five(3);
		hero.skill_cooldown = new System.Collections.Generic.List<float> { 10, 10, 10, 10, 10 };
		manager.data.listIconSkillCampaign = new Sprite[11];
		manager.typePlayer = TYPE_PLAYER_HEROS.DEFAULT_GIRL;
		manager.idSkinHero = -1;

		CampaignBase level = new CampaignBase();
		level.type = 0;
		level.time = 120;
		level.map = new int[187];
		level.position = 18;
		level.enemy = new System.Collections.Generic.List<EnemyCampaign>();
		level.drop_item = new DropItem();
		manager.listCampaignBase.Clear();
		manager.listCampaignBase.Add(level);
		manager.levelCamp = 0;
		manager.GetDataCampaign();
		Assert.True(EngineHost.RunUntil(() => MainManage.instance != null && MainManage.instance.isStart, 10f));
		return MainManage.instance;
	}

	private static System.Collections.Generic.List<int> Five(int value)
	{
		return new System.Collections.Generic.List<int> { value, value, value, value, value };
	}

	[Fact]
	public void TheHerosDeathOffersTheSaveMeAndThenLosesTheLevel()
	{
		MainManage main = StartCampaignLevel();
		PlayerBehavior hero = main.player;
		Assert.IsAssignableFrom<PlayerOffline>(hero);
		float hpMax = hero.characterInfo.GetHPMax();
		Assert.Equal(hpMax, hero.characterInfo.hp);

		// A hit that leaves HP: the hero lives on and the level goes on.
		hero.HP(hpMax / 4);
		Assert.Equal(hpMax * 3 / 4, hero.characterInfo.hp);
		Assert.False(hero.playerState.isDie);
		Assert.False(main.CheckStopGame());

		// The hit that takes the rest: the hero dies, the enemies cheer, the level stops on the save-me offer.
		hero.HP(hpMax);
		Assert.True(hero.playerState.isDie);
		Assert.True(main.isStop);
		Assert.False(main.isLose);
		foreach (Enemy enemy in main.campaignSceneManager.listMonster)
		{
			Assert.True(enemy.enemyState.isVictory);
		}
		// A dead hero takes no more damage and places no bomb.
		hero.HP(10);
		Assert.True(hero.characterInfo.hp <= 0);
		hero.PlaceBomb();
		Assert.Equal(0, hero.characterInfo.tempQuantityBomb);

		// Nobody saves the hero: when the offer runs out the level is lost and reported.
		Assert.True(EngineHost.RunUntil(() => main.isLose, 30f));
		Assert.False(main.isWin);
	}
}
