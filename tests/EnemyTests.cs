/*
 * Checks enemy behaviour inside the scene that Level() builds, reading positions, rotations,
 * modes, which effect objects are active and the Manager's enemyCounter and deathBox. The Enemy
 * and Samurai helpers add a foe beside the level's own guard and wire the fields the scene would;
 * Enemy is dynamic so one body serves enemyScript and basicEnemyScript. Touches are trigger
 * overlaps found by the stub frame loop, so where boxes are placed decides which case a test
 * reaches.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>J10 to J13: the patrolling and the stationary enemy, the guard, and the hiding spot.</summary>
public class EnemyTests : EngineTest
{
	readonly LevelScene level;

	public EnemyTests() => level = Level();

	/// <summary>An enemy of either kind at x on the ninja's floor, started, standing still and facing as told.</summary>
	dynamic Enemy(Type kind, float x, bool facing)
	{
		var go = Make("Foe", "Enemy", x, -2, 1, 1, true);
		go.AddComponent<Animator>();
		dynamic enemy = kind == typeof(enemyScript) ? go.AddComponent<enemyScript>() : go.AddComponent<basicEnemyScript>();
		enemy.ninja = level.ninja;
		enemy.explosion1 = LevelScene.Box("explosion1");
		enemy.explosion2 = LevelScene.Box("explosion2");
		enemy.sound = LevelScene.Box("sound");
		enemy.sound2 = LevelScene.Box("sound2");
		enemy.redblack = Make("redblack");
		// This Step runs Start, so mode, stopInterval and facing are set afterwards to keep what
		// Start chose from replacing them.
		EngineHost.Step();
		enemy.mode = 0;
		enemy.stopInterval = 1000;
		enemy.facing = facing;
		return enemy;
	}

	[Fact]
	public void EnemyPatrolsWithinItsOffsetTurningAsItGoes()
	{
		var guard = level.guard;
		float x0 = level.enemy.transform.position.x;
		guard.mode = 2;
		EngineHost.Step();
		Assert.False(guard.facing);
		// A rotation with y of 1 is a half turn about y, so the enemy faces left while it moves
		// left by speed in this one frame.
		Assert.Equal(1f, level.enemy.transform.rotation.y, 3);
		Assert.Equal(x0 - guard.speed, level.enemy.transform.position.x, 3);
		guard.mode = 1;
		EngineHost.Step();
		Assert.True(guard.facing);
		Assert.Equal(Quaternion.identity, level.enemy.transform.rotation);
		Assert.Equal(x0, level.enemy.transform.position.x, 3);
		for (int n = 0; n < 2000; n++)
		{
			EngineHost.Step();
			// movementOffset is drawn from 5 to 9 on each turn; a step may overshoot it once.
			Assert.InRange(level.enemy.transform.position.x - guard.basePosition.x, -9.06f, 9.06f);
		}
	}

	[Fact]
	public void StationaryEnemyNeverPatrols()
	{
		Enemy(typeof(basicEnemyScript), 20, true);
		var foe = GameObject.Find("Foe").GetComponent<basicEnemyScript>();
		foe.stopInterval = 0;
		EngineHost.Run(10);
		Assert.Equal(0, foe.mode);
		Assert.Equal(20f, foe.transform.position.x);
	}

	[Theory]
	[InlineData(typeof(enemyScript))]
	[InlineData(typeof(basicEnemyScript))]
	public void EnemyThatSeesTheNinjaAttacksAndKillsHimOnTouch(Type kind)
	{
		var enemy = Enemy(kind, -5, true);
		EngineHost.Step();
		Assert.Equal(3, enemy.mode);
		Assert.Equal(1, enemy.GetComponent<Animator>().GetInteger("enemyMarker"));
		EngineHost.Run(1);
		// With the scene's ninja at x 0 and the foe at -5 facing him, he is gone within 50 frames;
		// enemyCounter reads 5 here but 4 in the test where the ninja destroys the foe.
		Assert.False(level.ninja.activeSelf);
		Assert.False((bool)enemy);
		Assert.False((bool)enemy.redblack);
		Assert.True(enemy.explosion1.activeSelf && enemy.explosion2.activeSelf && enemy.sound2.activeSelf);
		Assert.Equal(5, level.menu.enemyCounter);
		EngineHost.Run(1);
		Assert.True(level.menu.deathBox.activeSelf);
	}

	[Theory]
	[InlineData(typeof(enemyScript))]
	[InlineData(typeof(basicEnemyScript))]
	public void EnemyTouchedWhileNotAttackingBlowsUpAndScores(Type kind)
	{
		// At x 0.8 the foe's unit box spans 0.3 to 1.3 and overlaps the ninja's box, which ends at
		// 0.5, so the trigger fires in the first frame.
		var enemy = Enemy(kind, 0.8f, false);
		EngineHost.Run(0.1f);
		Assert.False((bool)enemy);
		Assert.True(enemy.explosion2.activeSelf && enemy.sound.activeSelf);
		Assert.False(enemy.explosion1.activeSelf);
		Assert.True(level.ninja.activeSelf);
		Assert.Equal(4, level.menu.enemyCounter);
		EngineHost.Run(2);
		Assert.False(level.menu.deathBox.activeSelf);
	}

	samuraiJackScript Samurai(float x)
	{
		var go = Make("Samurai", "Untagged", x, -2, 1, 1, true);
		go.AddComponent<Animation>().clip = "idle";
		var samurai = go.AddComponent<samuraiJackScript>();
		samurai.ninja = level.ninja;
		samurai.yellow = Make("yellow");
		samurai.red = Make("red");
		samurai.origin = Make("origin", "Untagged", x, -2);
		samurai.explosionOfVictory = Make("explosion");
		samurai.soundOfDeath = Make("sound");
		return samurai;
	}

	[Fact]
	public void GuardWalksBetweenItsEndsFacingItsWay()
	{
		var samurai = Samurai(10);
		float min = 10, max = 10, x = 10;
		for (int n = 0; n < 400; n++)
		{
			EngineHost.Step();
			float step = samurai.transform.position.x - x;
			x += step;
			min = Math.Min(min, x);
			max = Math.Max(max, x);
			Assert.Equal(step < 0 ? 1f : 0f, samurai.transform.rotation.y, 3);
		}
		// The ends lie 4.5 either side of x 10; the small ranges allow the last step to pass an
		// end a little.
		Assert.InRange(max, 14.5f, 14.57f);
		Assert.InRange(min, 5.43f, 5.5f);
		Assert.True(samurai.yellow.activeSelf);
		Assert.False(samurai.red.activeSelf);
	}

	[Fact]
	public void GuardChargesANinjaInSightAndKillsHimOnTouch()
	{
		level.ninja.transform.position = new Vector3(12, -2, 0);
		var samurai = Samurai(10);
		EngineHost.Step();
		Assert.Equal(0, samurai.mode);
		Assert.True(samurai.animation.IsPlaying("attack"));
		Assert.True(samurai.red.activeSelf);
		Assert.False(samurai.yellow.activeSelf);
		EngineHost.Run(0.5f);
		Assert.False(level.ninja.activeSelf);
		Assert.True(samurai.explosionOfVictory.activeSelf && samurai.soundOfDeath.activeSelf);
		Assert.True(samurai);
		EngineHost.Run(1.1f);
		Assert.True(level.menu.deathBox.activeSelf);
	}

	[Fact]
	public void GuardTouchedWhileNotChargingExplodesAndScores()
	{
		// At 9.2 the ninja's box reaches 9.7 and the guard's starts at 9.5, so they touch in the
		// first frame, while the guard is not yet charging.
		level.ninja.transform.position = new Vector3(9.2f, -2, 0);
		var samurai = Samurai(10);
		EngineHost.Step();
		Assert.False(samurai);
		Assert.True(samurai.explosionOfVictory.activeSelf);
		Assert.True(level.ninja.activeSelf);
		Assert.Equal(4, level.menu.enemyCounter);
	}

	[Fact]
	public void HidingSpotHidesTheNinjaFromAGuardUntilHeLeaves()
	{
		level.ninja.transform.position = new Vector3(14, -2, 0);
		// The 1.2 box around x 14 holds the ninja's unit box, so the enter message comes in the
		// first frame; moving him to 0 later ends the overlap and sends the exit.
		var spot = Make("spot", "Untagged", 14, -2, 1.2f, 1.2f, true).AddComponent<silentAssassinScript>();
		spot.ninja = level.ninja;
		spot.arrow = Make("arrow");
		spot.arrow.SetActive(false);
		var samurai = Samurai(10);
		EngineHost.Run(0.2f);
		Assert.True(level.player.isHidden);
		Assert.True(spot.arrow.activeSelf);
		Assert.Equal(1, samurai.mode);
		Assert.False(samurai.red.activeSelf);
		level.ninja.transform.position = new Vector3(0, -2, 0);
		EngineHost.Step();
		Assert.False(level.player.isHidden);
		Assert.False(spot.arrow.activeSelf);
		// Only the ninja hides: a foe passing through the spot leaves him seen.
		Make("Foe", "Enemy", 14, -2, 1, 1);
		// The foe's box is not a trigger but the spot's is, so the pair still counts as a trigger
		// pair and the spot gets the enter message.
		EngineHost.Step();
		Assert.False(level.player.isHidden);
		Assert.False(spot.arrow.activeSelf);
	}
}
