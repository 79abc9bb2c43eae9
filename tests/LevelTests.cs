using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J7, J8, J14: the Manager's menu, score, death and victory, and the flag, in a level.</summary>
public class LevelTests : EngineTest
{
	[Fact]
	public void InGameMenuButtonsOpenBoxesAndLoadLevels()
	{
		// The analytics object is made before the first frame so that frame's screen report is
		// caught, which Level() would step past.
		Application.LoadLevel("Level1");
		var analytics = Make("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		var menu = new LevelScene().menu;
		EngineHost.Step();
		Assert.Equal(new[] { "Level1 Level" }, analytics.screens);

		// Pause and Exit each open their own box with the shared pauseAnim clip, while Resume and
		// No close them, so after No neither box is active.
		menu.buttonFucntion("Pause");
		Assert.True(menu.pauseBox.activeSelf && menu.pauseBox.animation.IsPlaying("pauseAnim"));
		Assert.False(menu.quitBox.activeSelf);
		menu.buttonFucntion("Resume");
		Assert.False(menu.pauseBox.activeSelf);
		menu.buttonFucntion("Exit");
		Assert.True(menu.quitBox.activeSelf && menu.quitBox.animation.IsPlaying("pauseAnim"));
		menu.buttonFucntion("No");
		Assert.False(menu.pauseBox.activeSelf || menu.quitBox.activeSelf);

		// Replay reloads the same level and destroys the old scene, so the old menu reference
		// tests false under Unity's destroyed-object check. Next goes from Level1 to Level2, and
		// "level" opens the selection screen.
		menu.buttonFucntion("Replay");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.False(menu);
		Level().menu.buttonFucntion("Next");
		Assert.Equal("Level2", Application.loadedLevelName);
		Level("Level2").menu.buttonFucntion("level");
		Assert.Equal("level", Application.loadedLevelName);
		// Yes goes back to the main menu and destroys the MusicManager object on the way.
		var music = Make("MusicManager");
		Level().menu.buttonFucntion("Yes");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.False(music);
	}

	[Fact]
	public void ScoreFadesTheNextIconAndCountsDown()
	{
		var menu = Level().menu;
		// The menu consumes each raised score flag in one frame. The icon named after the current
		// count starts vanishing and the count drops by one: icon 5 fades as the count goes 5 to
		// 4, then icon 4 fades as it goes to 3.
		menu.score = true;
		EngineHost.Step();
		Assert.True(GameObject.Find("5").GetComponent<vanishingScript>().finisher);
		Assert.False(GameObject.Find("4").GetComponent<vanishingScript>().finisher);
		Assert.Equal(4, menu.enemyCounter);
		Assert.False(menu.score);
		menu.score = true;
		EngineHost.Step();
		Assert.True(GameObject.Find("4").GetComponent<vanishingScript>().finisher);
		Assert.Equal(3, menu.enemyCounter);
	}

	[Fact]
	public void DeathShowsTheDeathBoxASecondLaterAndLocksPauseAndExit()
	{
		var menu = Level().menu;
		// The death box appears about a second later: not yet at 0.9 s, shown by 1.1 s. Once dead,
		// Pause and Exit open nothing.
		menu.death = true;
		EngineHost.Run(0.9f);
		Assert.False(menu.deathBox.activeSelf);
		EngineHost.Run(0.2f);
		Assert.True(menu.deathBox.activeSelf && menu.deathBox.animation.IsPlaying("pauseAnim"));
		menu.buttonFucntion("Pause");
		menu.buttonFucntion("Exit");
		Assert.False(menu.pauseBox.activeSelf || menu.quitBox.activeSelf);
	}

	[Fact]
	public void NinjaReachingTheFlagShowsTheVictoryBoxOnce()
	{
		var level = Level();
		// The ninja is played to the flag at x = -20. After the victory box is hidden by hand,
		// another frame leaves it hidden.
		level.Play(new Vector3(-20, -2.7f, 0));
		EngineHost.Step();
		Assert.True(level.menu.victory);
		Assert.True(level.menu.victoryBox.activeSelf && level.menu.victoryBox.animation.IsPlaying("pauseAnim"));
		level.menu.victoryBox.SetActive(false);
		EngineHost.Step();
		Assert.False(level.menu.victoryBox.activeSelf);
	}
}
