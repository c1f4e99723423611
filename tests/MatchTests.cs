using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the matches rest on, played through the game's own code as a player plays it (the stick's axes, the bomb
/// button): how far a blast reaches and how it sets off the bombs in its reach; a hero's skill.
/// </summary>
public class MatchTests : IDisposable
{
	public void Dispose()
	{
		EngineHost.SetAxis("Horizontal", 0f);
		EngineHost.SetAxis("Vertical", 0f);
		Phone.Close();
	}

	private static int Cell(int row, int column)
	{
		return row * MatchLevel.Columns + column;
	}

	private static void TapPlaceBomb(MainManage main)
	{
		main.uiIngame.btPlaceBomb.onClick.Invoke();
	}

	/// <summary>
	/// An open board; the hero's bomb on (2,2) with range 2: a wall above stops its arm, a brick below breaks and
	/// stops it, to the left it reaches two cells and no further, and to the right it reaches the hero's second bomb
	/// on (2,3), which goes off with it, long before its own fuse, and reaches two cells on.
	/// </summary>
	[Fact]
	public void ABlastReachesItsRangeStopsAtWallsAndBricksAndSetsOffTheBombsInReach()
	{
		CampaignBase level = MatchLevel.Level(Cell(2, 2), 0);
		level.map[Cell(1, 2)] = 1;
		level.map[Cell(3, 2)] = 4;
		level.map[Cell(2, 6)] = 4;
		MainManage main = MatchLevel.Start(level);
		PlayerBehavior hero = main.player;
		MapControl map = main.mapController;
		hero.characterInfo.quantityBomb = 2;
		Assert.Equal(2, hero.characterInfo.rangeBombExplosion);

		TapPlaceBomb(main);
		Bomb first = main.listBomb[Cell(2, 2)];
		Assert.NotNull(first);
		// The reach, as the cells marked in it show: two cells left, none up past the wall, none down past the brick.
		Assert.Equal(-7, map.listNoteMap[Cell(2, 1)].value);
		Assert.Equal(-7, map.listNoteMap[Cell(2, 0)].value);
		Assert.Equal(-7, map.listNoteMap[Cell(2, 4)].value);
		Assert.Equal(0, map.listNoteMap[Cell(2, 5)].value);
		Assert.Equal(0, map.listNoteMap[Cell(0, 2)].value);
		Assert.Equal(0, map.listNoteMap[Cell(4, 2)].value);

		MatchLevel.Walk(hero, "Horizontal", 1f, Cell(2, 3));
		TapPlaceBomb(main);
		Bomb second = main.listBomb[Cell(2, 3)];
		Assert.NotNull(second);
		Assert.NotSame(first, second);
		float placedSecond = Time.time;
		MatchLevel.Walk(hero, "Vertical", -1f, Cell(3, 3));
		MatchLevel.Walk(hero, "Horizontal", 1f, Cell(3, 4));

		Assert.True(EngineHost.RunUntil(() => main.listBomb[Cell(2, 2)] == null, 5f));
		EngineHost.Step(2);
		Assert.Null(main.listBomb[Cell(2, 3)]);
		Assert.True(Time.time - placedSecond < hero.characterInfo.timeBombExplosion - 0.2f, "second bomb went off " + (Time.time - placedSecond) + " s after placing, fuse " + hero.characterInfo.timeBombExplosion);
		Assert.Equal(0, map.listNoteMap[Cell(3, 2)].value);
		Assert.Equal(1, map.listNoteMap[Cell(1, 2)].value);
		Assert.Equal(4, map.listNoteMap[Cell(2, 6)].value);
		Assert.Equal(0, hero.characterInfo.tempQuantityBomb);
		Assert.False(hero.playerState.isDie);
	}

	/// <summary>
	/// A player who owns Spider-Man (hero 17) plays the map's level 1, replaced by a corridor (5,2)-(5,5) walled all
	/// round, Spider-Man on (5,2) and a spider three cells along on (5,5). He casts his skill at once: only the right
	/// web flies (the other three meet walls), still on his cell (a web crosses a cell in 20 s at the heroes bundle's
	/// speed) when the spider walks up the corridor into it, and it hits the spider once: the spider (40 hp) loses the
	/// hero's damage (34) once and lives.
	/// </summary>
	[Fact]
	public void SpiderMansWebHitsAMonsterOnce()
	{
		Phone.Lobby("Peter", a =>
		{
			a.Heroes.Add(new HeroState { Id = 17, Level = 1, Star = 1 });
			a.Statistics[19] = 1;
		});
		CampaignBase level = MatchLevel.Level(Cell(5, 2), 1);
		level.id = 1;
		for (int column = 2; column <= 5; column++)
		{
			level.map[Cell(5, column)] = 0;
		}
		MatchLevel.AddEnemy(level, 1, Cell(5, 5));
		GameManager.instance.listCampaignBase[0] = level;
		Phone.Tap("call BoddyLobbyController.ClickCampaign", "call UIChooseLevelController.ChoseLevel 1", "tap btCampaignReady");
		Phone.Tap("call UIChooseHeroCampaign.ChooseHero " + (int)TYPE_PLAYER_HEROS.SPIDER_MAN);
		Phone.Run("call UIChooseHeroCampaign.Play");
		Assert.True(Phone.RunUntil(() => MainManage.instance != null && MainManage.instance.isStart));
		MainManage main = MainManage.instance;
		Assert.IsType<SpiderManOffline>(main.player);
		Enemy spider = main.campaignSceneManager.listMonster.Single();
		float hp = spider.characterInfo.hp;
		float damage = main.player.characterInfo.damage;
		Assert.True(hp > damage);

		Phone.Run("tap btSkill");
		Assert.True(EngineHost.RunUntil(() => spider.characterInfo.hp < hp, 20f));
		Phone.Run("wait 1");
		Assert.Equal(hp - damage, spider.characterInfo.hp);
		Assert.False(spider.enemyState.isDie);
	}
}
