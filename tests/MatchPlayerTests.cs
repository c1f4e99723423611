using System;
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

	[Fact]
	public void TheHerosDeathOffersTheSaveMeAndThenLosesTheLevel()
	{
		// An open board, the hero on cell 18, no enemies.
		MainManage main = MatchLevel.Start(MatchLevel.Level(18, 0));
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
