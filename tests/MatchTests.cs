using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A campaign level played through the game's own code as a player plays it (the stick's axes, the bomb button), and
/// the rules the matches rest on: how far a blast reaches and how it sets off the bombs in its reach.
/// </summary>
public class MatchTests : IDisposable
{
	public void Dispose()
	{
		EngineHost.SetAxis("Horizontal", 0f);
		EngineHost.SetAxis("Vertical", 0f);
		EngineHost.Reset();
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
	/// Walls everywhere but a corridor: the hero on (0,0), free (0,1) and (0,2), a brick on (0,3), a way down at
	/// (1,0)-(2,0), and a pocket under (0,2) where the one enemy (a spider, id 1 of the enemy bundle) stands.
	/// </summary>
	[Fact]
	public void TheHeroWalksBombsABrickAndTheLastEnemyAndWinsTheLevel()
	{
		CampaignBase level = MatchLevel.Level(Cell(0, 0), 1);
		foreach (int free in new[] { Cell(0, 0), Cell(0, 1), Cell(0, 2), Cell(1, 0), Cell(2, 0), Cell(1, 2), Cell(2, 2) })
		{
			level.map[free] = 0;
		}
		level.map[Cell(0, 3)] = 4;
		MatchLevel.AddEnemy(level, 1, Cell(2, 2));
		MainManage main = MatchLevel.Start(level);
		PlayerBehavior hero = main.player;
		MapControl map = main.mapController;
		Enemy spider = main.campaignSceneManager.listMonster.Single();
		float hp = hero.characterInfo.hp;

		MatchLevel.Walk(hero, "Horizontal", 1f, Cell(0, 2));
		TapPlaceBomb(main);
		Bomb bomb = main.listBomb[Cell(0, 2)];
		Assert.NotNull(bomb);
		float placed = Time.time;
		// Out of the blast's lines: back left, then down.
		MatchLevel.Walk(hero, "Horizontal", -1f, Cell(0, 0));
		MatchLevel.Walk(hero, "Vertical", -1f, Cell(1, 0));
		MatchLevel.Walk(hero, "Vertical", -1f, Cell(2, 0));

		Assert.True(EngineHost.RunUntil(() => main.listBomb[Cell(0, 2)] == null, 5f));
		Assert.InRange(Time.time - placed, hero.characterInfo.timeBombExplosion - 0.1f, hero.characterInfo.timeBombExplosion + 0.1f);
		Assert.Equal(0, map.listNoteMap[Cell(0, 3)].value);
		Assert.False(map.listElement[Cell(0, 3)].activeSelf);
		Assert.True(spider.enemyState.isDie);
		Assert.Equal(hp, hero.characterInfo.hp);

		Assert.True(EngineHost.RunUntil(() => main.isWin, 5f));
		Assert.False(main.isLose);
		Assert.True(hero.playerState.isVictory);
		Assert.Equal(0, main.campaignSceneManager.numMonster);
		Assert.Equal(3, main.statisticDataIngame.star);
		Assert.Equal(1, main.statisticDataIngame.killedBotNum);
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
	/// The server stand-in's campaign bundle (op 30) fits the board: its first level plays with the enemies of the enemy
	/// bundle (op 43), the hero on its cell.
	/// </summary>
	[Fact]
	public void TheServersFirstCampaignLevelPlaysOnTheBoard()
	{
		MainManage main = MatchLevel.Start(null);
		CampaignBase level = GameManager.instance.campaignBase;
		Assert.Equal(3, GameManager.instance.listCampaignBase.Count);
		Assert.Equal(187, level.map.Length);
		Assert.Equal(level.position, main.player.indexCellPlayer);
		Assert.Equal(level.enemy.Count, main.campaignSceneManager.numMonster);
		EngineHost.Advance(3f);
		Assert.False(main.CheckStopGame());
	}
}
