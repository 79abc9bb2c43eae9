/*
 * Checks the tutorial controller, its named trigger objects and its guide triggers. The
 * constructor loads the tutorial scene and makes the shared objects: the ninja, spawn1 at x = 50,
 * a screen whose material alpha is the fade (starting at 0), an end object and the text the
 * triggers write. Triggers sit along x and are set off by moving the ninja onto one for a frame.
 * Each trigger's name picks the behaviour checked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J21 to J23: the tutorial screen, its triggers and its guide triggers.</summary>
public class TutorialTests : EngineTest
{
	readonly GameObject ninja, spawn1, screen, end;
	readonly Material fade;
	readonly Text text;

	public TutorialTests()
	{
		Application.LoadLevel("tutorial");
		ninja = Make("Ninja", "Ninja", 0, 0, 1, 1);
		spawn1 = Make("spawn1", "Untagged", 50, 0);
		screen = Make("screen");
		fade = screen.AddComponent<Renderer>().material;
		fade.color = new Color(0, 0, 0, 0);
		end = Make("end");
		text = Make("buttonText").AddComponent<Text>();
	}

	[Fact]
	public void TutorialButtonsLeadToTheFadeThatMovesTheNinjaToSpawn()
	{
		var analytics = Make("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		var tutorial = Make("tutorial").AddComponent<tutorialScript>();
		(tutorial.screen, tutorial.ninja, tutorial.spawn1) = (screen, ninja, spawn1);
		tutorial.button1 = Make("button1");
		tutorial.button2 = LevelScene.Box("button2");
		tutorial.button3 = LevelScene.Box("button3");
		tutorial.button4 = LevelScene.Box("button4");
		tutorial.touchImage = Make("touch").AddComponent<Image>();
		tutorial.touchImage.color = new Color(1, 1, 1, 0);
		EngineHost.Step();
		Assert.Equal(0f, fade.color.a);
		Assert.Equal(new[] { "Tutorial" }, analytics.screens);

		// The touch hint stays clear for the first second, is nearly opaque by four seconds, and
		// fades again by five.
		EngineHost.Run(1);
		Assert.Equal(0f, tutorial.touchImage.color.a);
		EngineHost.Run(3);
		float shown = tutorial.touchImage.color.a;
		Assert.InRange(shown, 0.9f, 0.99f);
		EngineHost.Run(1);
		Assert.InRange(tutorial.touchImage.color.a, 0.1f, shown - 0.5f);

		// Each lesson button hides itself and shows the next a second later. Half a second after
		// the fourth appears, the screen is fully faded and the ninja is at spawn1. The fade
		// clears 1.5 s after that.
		tutorial.buttonFunction("Simple Run");
		Assert.False(tutorial.button1.activeSelf);
		EngineHost.Run(1);
		Assert.True(tutorial.button2.activeSelf);
		tutorial.buttonFunction("Simple Jump");
		Assert.False(tutorial.button2.activeSelf);
		EngineHost.Run(1);
		Assert.True(tutorial.button3.activeSelf);
		tutorial.buttonFunction("Simple Jump Down");
		Assert.False(tutorial.button3.activeSelf);
		EngineHost.Run(1);
		Assert.True(tutorial.button4.activeSelf);
		EngineHost.Run(0.5f);
		Assert.Equal(1f, fade.color.a);
		Assert.Equal(spawn1.transform.position, ninja.transform.position);
		EngineHost.Run(1.5f);
		Assert.Equal(0f, fade.color.a);

		// Restart reloads the tutorial, which destroys this controller.
		tutorial.buttonFunction("Restart");
		Assert.Equal("tutorial", Application.loadedLevelName);
		Assert.False(tutorial);
	}

	[Fact]
	public void SkipAndEscapeLeaveTheTutorialForTheLevelScreen()
	{
		// Skip loads the level screen at once, and Escape held for a frame does the same. The two
		// exits together are expected to show two interstitial ads.
		Make("tutorial").AddComponent<tutorialScript>().buttonFunction("Skip");
		Assert.Equal("level", Application.loadedLevelName);

		Application.LoadLevel("tutorial");
		var tutorial = Make("tutorial").AddComponent<tutorialScript>();
		tutorial.screen = Make("screen");
		tutorial.screen.AddComponent<Renderer>();
		Input.keysHeld.Add(KeyCode.Escape);
		EngineHost.Step();
		Assert.Equal("level", Application.loadedLevelName);
		Assert.Equal(2, InterstitialAds.shown);
	}

	/// <summary>
	/// Makes a trigger collider with the given name at x, wired to the shared end, screen, ninja,
	/// spawn1 and text.
	/// </summary>
	tutorialColliderScript Trigger(string name, float x)
	{
		var trigger = Make(name, "Untagged", x, 0, 1, 1, true).AddComponent<tutorialColliderScript>();
		(trigger.end, trigger.screen, trigger.ninja, trigger.spawn1, trigger.buttonText) = (end, screen, ninja, spawn1, text);
		return trigger;
	}

	/// <summary>
	/// Moves the ninja onto the trigger at x and runs one frame so the overlap is seen.
	/// </summary>
	void Enter(float x)
	{
		ninja.transform.position = new Vector3(x, 0, 0);
		EngineHost.Step();
	}

	[Fact]
	public void TutorialTriggersSayTheirLinesAndHideOrShow()
	{
		// A lone theEnd leaves end shown, but once the other triggers exist, end is hidden on the
		// next frame.
		Trigger("theEnd", 40);
		EngineHost.Step();
		Assert.True(end.activeSelf);
		var top = Trigger("theTop", 10);
		var floor = Trigger("floorCollider", 20);
		var branch = Trigger("branchCollider", 30);
		EngineHost.Step();
		Assert.False(end.activeSelf);
		// floorCollider writes its line and stays. branchCollider hides itself. theTop writes its
		// line, hides itself and shows end again.
		Enter(20);
		Assert.Equal("improvise.", text.text);
		Assert.True(floor.gameObject.activeSelf);
		Enter(30);
		Assert.False(branch.gameObject.activeSelf);
		Enter(10);
		Assert.Equal("Now go back down", text.text);
		Assert.False(top.gameObject.activeSelf);
		Assert.True(end.activeSelf);
	}

	[Fact]
	public void EasyEndFadesOutToSpawnAndSpawnpointFadesBackIn()
	{
		// easyEndCollider fades the screen out over about 1.5 s and moves the ninja to spawn1.
		// There the ninja lands on the spawnpoint trigger at x = 50, which sets the next line and
		// clears the fade within 1.5 s more.
		Trigger("easyEndCollider", 10);
		Trigger("spawnpoint", 50);
		EngineHost.Step();
		Enter(10);
		Assert.Equal("Excelent", text.text);
		EngineHost.Run(1.1f);
		Assert.InRange(fade.color.a, 0.05f, 0.9f);
		EngineHost.Run(0.4f);
		Assert.Equal(1f, fade.color.a);
		Assert.Equal(spawn1.transform.position, ninja.transform.position);
		Assert.Equal("Now reach the top", text.text);
		EngineHost.Run(1.5f);
		Assert.Equal(0f, fade.color.a);
	}

	[Fact]
	public void AnyOtherTriggerSaysPerfectRemembersThePlayerAndLoadsTheLevelScreen()
	{
		// A rock on the trigger leaves the text empty, but the ninja sets it. About two seconds
		// later, with the fade full, Old goes from unset to 2 and the level screen loads.
		Trigger("goal", 10);
		Make("rock", "Untagged", 10, 0, 1, 1);
		EngineHost.Run(3);
		Assert.Equal("", text.text);
		Enter(10);
		Assert.Equal("\n\nPerfect", text.text);
		EngineHost.Run(1.98f);
		Assert.Equal(1, PlayerPrefs.GetInt("Old", 1));
		Assert.Equal(1f, fade.color.a);
		EngineHost.Step();
		Assert.Equal(2, PlayerPrefs.GetInt("Old", 1));
		Assert.Equal("level", Application.loadedLevelName);
	}

	[Fact]
	public void GuideTriggersSetTheTextAndHideThemselvesForTheNinjaOnly()
	{
		// Each guide sits ten units farther along with a rock on it. The rock changes neither the
		// text nor the guide. The ninja's entry sets the listed line, with null meaning the text
		// is unchanged, and hides every guide but down4. The inactive spawn is shown, and about
		// 1.5 s later the ninja at x = 100 is moved onto it.
		var spawn = Make("spawn", "Untagged", 50, 5);
		spawn.SetActive(false);
		var cases = new (string name, string line, bool stays)[]
		{
			("down1", "Keep Going...", false), ("down2", "Take it easy...", false), ("down3", "that is the way...", false),
			("down5", "", false), ("down6", "", false), ("down7", "", false), ("down", "", false), ("down0", null, false),
			("down9", null, false), ("down4", "perfection.", true),
		};
		for (int i = 0; i < cases.Length; i++)
		{
			var guide = Make(cases[i].name, "Untagged", 10 * (i + 1), 0, 1, 1, true).AddComponent<downColliderScript>();
			(guide.msg, guide.ninja, guide.spawn) = (text, ninja, spawn);
			Make("rock", "Untagged", 10 * (i + 1), 0.5f, 1, 1);
			text.text = "before";
			EngineHost.Step();
			Assert.Equal("before", text.text);
			Assert.True(guide.gameObject.activeSelf);
			Enter(10 * (i + 1));
			Assert.Equal(cases[i].line ?? "before", text.text);
			Assert.Equal(cases[i].stays, guide.gameObject.activeSelf);
		}
		Assert.True(spawn.activeSelf);
		EngineHost.Run(1.46f);
		Assert.Equal(new Vector3(100, 0, 0), ninja.transform.position);
		EngineHost.Run(0.04f);
		Assert.Equal(spawn.transform.position, ninja.transform.position);
	}
}
