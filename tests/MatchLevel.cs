using System;
using System.Collections.Generic;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

/// <summary>
/// What the match tests share: a phone started from play/'s boot scene into the lobby, given the tables the data bundles
/// bring, playing one campaign level until the hero may move; and the hero walked by the joystick's axes.
/// </summary>
public static class MatchLevel
{
	public const int Columns = 17;

	/// <summary>
	/// A level of the fixed 17x11 board, every cell given (codes as MapControl.IntializeMap reads them), the hero on
	/// heroCell, no enemies yet.
	/// </summary>
	public static CampaignBase Level(int heroCell, int fill)
	{
		CampaignBase level = new CampaignBase();
		level.type = 0;
		level.time = 120;
		level.map = new int[187];
		for (int i = 0; i < level.map.Length; i++)
		{
			level.map[i] = fill;
		}
		level.position = heroCell;
		level.enemy = new List<EnemyCampaign>();
		level.drop_item = new DropItem();
		return level;
	}

	public static void AddEnemy(CampaignBase level, int id, int cell)
	{
		level.enemy.Add(new EnemyCampaign { id = id, position = cell, level = 1, minX = 0, maxX = 16, minY = 0, maxY = 10 });
	}

	/// <summary>
	/// Starts a phone into the lobby (the data replies counted as CoreTests does), gives it the default hero's table
	/// and the server stand-in's enemy and campaign bundles (as op 43 and op 30 bring them), and plays the level
	/// (level 0 replaced by the one given, if any) until the hero may move.
	/// </summary>
	public static MainManage Start(CampaignBase level)
	{
		EngineHost.Reset();
		EngineHost.Pace = 0f;
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "match-test-" + Guid.NewGuid().ToString("N"));
		UnityEngine.Random.InitState(7);
		PlayerPrefs.SetInt("tutorial", 1);
		// No server: the phone boots alone whatever an earlier test pointed the table at, as a developer's phone on port 0
		// (a released one would log in on the server that the SDK stand-in's list names).
		SceneTable.Port = 0;
		SceneTable.Register();
		EngineHost.Scenes[SceneTable.BootScene] = SceneTable.Boot;
		EngineHost.StartScene(SceneTable.BootScene);
		GameManager.instance.gameConnector.typeServer = TYPE_SERVER.DEVELOP;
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
		hero.speed_per_item = new List<float> { 10, 10, 10, 10, 10 };
		hero.bomb_quantity_default = Five(1);
		hero.bomb_quantity_max = Five(5);
		hero.bomb_radius_default = Five(2);
		hero.bomb_radius_max = Five(6);
		hero.bomb_delay = Five(3);
		hero.skill_cooldown = new List<float> { 10, 10, 10, 10, 10 };
		manager.data.listIconSkillCampaign = new Sprite[11];
		manager.typePlayer = TYPE_PLAYER_HEROS.DEFAULT_GIRL;
		manager.idSkinHero = -1;

		new EnemyDataInbound()._Deserialize(Bundle("enemies"));
		new ListCampaignInbound()._Deserialize(Bundle("campaign"));
		if (level != null)
		{
			manager.listCampaignBase[0] = level;
		}
		manager.levelCamp = 0;
		manager.GetDataCampaign();
		Assert.True(EngineHost.RunUntil(() => MainManage.instance != null && MainManage.instance.isStart, 10f));
		return MainManage.instance;
	}

	/// <summary>
	/// A data bundle of the server stand-in as the client's loader reads it back (its fields after opcode and version).
	/// </summary>
	private static UnifiedNetwork.ByteBuf Bundle(string name)
	{
		byte[] bytes = GameServer.GameData.Bytes(GameServer.GameData.File(name).GetProperty("data"));
		UnifiedNetwork.ByteBuf buffer = new UnifiedNetwork.ByteBuf(bytes.Length + 1);
		buffer.PutByteArray(bytes);
		return buffer;
	}

	private static List<int> Five(int value)
	{
		return new List<int> { value, value, value, value, value };
	}

	/// <summary>
	/// Holds the stick on one axis until the hero stands on the cell's centre, then lets go.
	/// </summary>
	public static void Walk(PlayerBehavior hero, string axis, float value, int cell)
	{
		MapControl map = MainManage.instance.mapController;
		EngineHost.SetAxis(axis, value);
		bool arrived = EngineHost.RunUntil(() => hero.indexCellPlayer == cell && Vector3.Distance(Flat(hero.transform.position), Flat(map.listPositionCell[cell])) < 0.05f, 5f);
		EngineHost.SetAxis(axis, 0f);
		EngineHost.Step();
		Assert.True(arrived, "the hero did not reach cell " + cell + " (at " + hero.indexCellPlayer + ")");
	}

	private static Vector3 Flat(Vector3 v)
	{
		return new Vector3(v.x, 0f, v.z);
	}
}
