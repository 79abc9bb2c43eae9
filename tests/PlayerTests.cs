/*
 * Checks how the ninja answers clicks on a Level1 scene that the constructor builds fresh for each
 * test: floor walks, branch jumps, drops, walks along a branch and ignored clicks. Each test
 * compares the number level.Play returns with the case it expects. EngineHost.Click only delivers
 * a click, after which the Animator's state, player.mode, the meteor count and the camera are
 * read.
 */
using UnityEngine;
using Xunit;

/// <summary>J9: the ninja's clicks, from the floor and from a branch, on the level scene.</summary>
public class PlayerTests : EngineTest
{
	readonly LevelScene level;

	public PlayerTests() => level = Level();

	Vector3 Ninja => level.ninja.transform.position;
	int State => level.ninja.GetComponent<Animator>().GetInteger("state");
	/// <summary>
	/// Counts theBlackMuamba objects minus one, so zero reads as no meteor spawned.
	/// </summary>
	static int Meteors => Object.FindObjectsOfType<theBlackMuamba>().Length - 1;

	void StandOnBranch()
	{
		// Puts the ninja on the branch point (8, 2.5) and runs a frame so the player sees the new
		// position.
		level.ninja.transform.position = new Vector3(8, 2.5f, 0);
		EngineHost.Step();
	}

	[Fact]
	public void ClickOnTheFloorWalksTheNinjaThere()
	{
		// A floor click ends within 0.3 of x = 6 on the floor line y = -2, with Animator state 4.
		Assert.Equal(1, level.Play(new Vector3(6, -2, 0)));
		Assert.InRange(Ninja.x, 5.7f, 6.3f);
		Assert.Equal(-2f, Ninja.y, 3);
		Assert.Equal(4, State);
	}

	[Fact]
	public void WalkStrikesWhenAnEnemyIsNear()
	{
		// An enemy 1.5 units ahead turns the walk into a strike, state 3.
		Make("near", "Enemy", 1.5f, -2, 0.5f, 0.5f);
		EngineHost.Click(new Vector3(6, -2, 0));
		Assert.Equal(3, State);
	}

	[Fact]
	public void NearBranchIsJumpedOntoWithOneMeteorAndTheCameraGoesDown()
	{
		// From (6, -2) the branch point is near enough to jump at once: mode 2 and one meteor two
		// units below the ninja. The ninja is on the point a frame later, and the camera drops by
		// camTranslate the frame after.
		level.ninja.transform.position = new Vector3(6, -2, 0);
		EngineHost.Click(new Vector3(8, 2.5f, 0));
		Assert.Equal(2, level.player.mode);
		Assert.Equal(1, Meteors);
		Assert.Equal(new Vector3(6, -4, 0), GameObject.Find("BlackMeteor(Clone)").transform.position);
		EngineHost.Step();
		Assert.Equal(new Vector3(8, 2.5f, 0), Ninja);
		EngineHost.Step();
		Assert.Equal(-level.player.camTranslate, level.cam.transform.position.y, 3);
	}

	[Fact]
	public void FarHigherBranchIsWalkedTowardThenJumpedOnto()
	{
		// From the start (0, -2) the ninja first walks toward (9.5, 2.5), then jumps onto it,
		// leaving one meteor.
		Assert.Equal(3, level.Play(new Vector3(9.5f, 2.5f, 0)));
		Assert.Equal(new Vector3(9.5f, 2.5f, 0), Ninja);
		Assert.Equal(1, Meteors);
	}

	[Fact]
	public void BranchFiveOrMoreUnitsHigherIsOutOfReach()
	{
		// Clicking the top of a branch centred at y = 5 returns 0 and leaves the ninja at its
		// start.
		Make("high", "Branch", 20, 5, 4, 1);
		Assert.Equal(0, level.Play(new Vector3(20, 6.5f, 0)));
		Assert.Equal(new Vector3(0, -2, 0), Ninja);
	}

	[Fact]
	public void FromABranchTheFloorStraightBelowIsADropAndTheCameraGoesUp()
	{
		StandOnBranch();
		float camY = level.cam.transform.position.y;
		// A floor click half a unit beside the branch drops the ninja straight to (8.5, -2). A
		// frame later the camera rises by camTranslate.
		Assert.Equal(5, level.Play(new Vector3(8.5f, -2, 0)));
		Assert.Equal(new Vector3(8.5f, -2, 0), Ninja);
		EngineHost.Step();
		Assert.Equal(camY + level.player.camTranslate, level.cam.transform.position.y, 3);
	}

	[Fact]
	public void FromABranchTheFloorUnderAnotherBranchIsWalkedDownTo()
	{
		// The floor under another branch at x = 2 is walked to, with one meteor, rather than
		// dropped to.
		Make("other", "Branch", 2, 1, 2, 1);
		StandOnBranch();
		Assert.Equal(1, level.Play(new Vector3(2, -2, 0)));
		Assert.InRange(Ninja.x, 1.7f, 2.3f);
		Assert.Equal(1, Meteors);
	}

	[Fact]
	public void FromABranchTheFloorTenUnitsBelowIsTooFar()
	{
		// With the floor moved to y = -14, a click at y = -12 is 14.5 below the ninja and is
		// refused.
		level.floor.transform.position = new Vector3(0, -14, 0);
		StandOnBranch();
		Assert.Equal(0, level.Play(new Vector3(2, -12, 0)));
	}

	[Fact]
	public void ClickOnTheSameBranchWalksAlongIt()
	{
		StandOnBranch();
		// A click on the same branch walks along it at y = 2.5 with no meteor.
		Assert.Equal(10, level.Play(new Vector3(9.5f, 2.5f, 0)));
		Assert.InRange(Ninja.x, 9.2f, 9.8f);
		Assert.Equal(2.5f, Ninja.y, 3);
		Assert.Equal(0, Meteors);
	}

	[Fact]
	public void AnotherBranchWithinFiveUnitsIsJumpedOnto()
	{
		Make("second", "Branch", 12, 3, 2, 1);
		StandOnBranch();
		Assert.Equal(2, level.Play(new Vector3(12, 4.5f, 0)));
		Assert.Equal(new Vector3(12, 4.5f, 0), Ninja);
	}

	[Fact]
	public void FartherBranchIsJumpedOntoOnlyWhenThe360SearchLandsOnIt()
	{
		// The branch at x = 30 is not reached from x = 8, so that click returns 0. The wide branch
		// centred at 16 spans x = 18, and a click there is jumped onto.
		Make("wide", "Branch", 16, 2, 6, 1);
		Make("far", "Branch", 30, 2, 2, 1);
		StandOnBranch();
		Assert.Equal(0, level.Play(new Vector3(30, 3.5f, 0)));
		Assert.Equal(2, level.Play(new Vector3(18, 3.5f, 0)));
		Assert.Equal(new Vector3(18, 3.5f, 0), Ninja);
		Assert.Equal(1, Meteors);
	}

	[Fact]
	public void CanvasClicksClicksOverNothingAndClicksWhileMovingAreIgnored()
	{
		// A click over a Canvas-tagged object and a click over nothing both leave mode 0, and the
		// empty click writes no error. A second floor click made while walking is dropped, so the
		// ninja ends near x = 6, not -6.
		Make("button", "Canvas", 3, 0, 2, 2);
		EngineHost.Click(new Vector3(3, 0, 0));
		Assert.Equal(0, level.player.mode);
		var stderr = System.Console.Error;
		var errors = new System.IO.StringWriter();
		System.Console.SetError(errors);
		EngineHost.Click(new Vector3(3, -10, 0));
		System.Console.SetError(stderr);
		Assert.Equal("", errors.ToString());
		Assert.Equal(0, level.player.mode);
		EngineHost.Click(new Vector3(6, -2, 0));
		EngineHost.Click(new Vector3(-6, -2, 0));
		for (int n = 0; n < 300 && level.player.mode != 0; n++) EngineHost.Step();
		Assert.InRange(Ninja.x, 5.7f, 6.3f);
	}

	[Fact]
	public void NinjaFacesTheClick()
	{
		// Facing left sets facing false and rotation y to 1, and facing right sets facing true and
		// rotation y back to 0.
		level.Play(new Vector3(-6, -2, 0));
		Assert.False(level.player.facing);
		Assert.Equal(1f, level.ninja.transform.rotation.y, 3);
		level.Play(new Vector3(-2, -2, 0));
		Assert.True(level.player.facing);
		Assert.Equal(0f, level.ninja.transform.rotation.y, 3);
	}
}
