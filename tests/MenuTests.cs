/*
 * Checks the screens outside the levels: the intro subtitles and their skip, the main menu, the
 * level selection's fades and the scene each button loads, the selection camera, the level
 * screen's tutorial offer, and the rate screen. Each test wires a script's public fields to bare
 * objects from Make or LevelScene.Box. It then moves the fixed clock with Step or Run. Results are
 * read from Application.loadedLevelName, Application.openedURLs, active flags, playing clips and
 * fade alphas.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J1 to J6: the intro, the main menu, the level selection and its camera and screen, the rate screen.</summary>
public class MenuTests : EngineTest
{
	/// <summary>
	/// Adds the analytics component whose screens list gathers each screen name the scripts report.
	/// </summary>
	static GoogleAnalytics Analytics() => Make("GoogleAnalytics").AddComponent<GoogleAnalytics>();

	[Fact]
	public void IntroShowsSixLinesThreeSecondsApartThenLoadsTheMenu()
	{
		var intro = Make("intro").AddComponent<sceneOne>();
		intro.thing = Make("subtitle").AddComponent<Text>();
		// The first line shows after the first frame, and the intro object is expected at z = 0.1.
		EngineHost.Run(0.04f);
		Assert.StartsWith("i am a proud son", intro.thing.text);
		Assert.Equal(0.1f, intro.transform.position.z, 4);
		// Five more lines follow, each between 2.97 and 3.01 s of fixed frames after the last. The
		// 200-frame cap ends the wait if a line never changes.
		for (int n = 0; n < 5; n++)
		{
			string line = intro.thing.text;
			int frames = 0;
			for (; intro.thing.text == line && frames < 200; frames++) EngineHost.Step();
			Assert.InRange(frames * Time.fixedDeltaTime, 2.97f, 3.01f);
		}
		Assert.StartsWith("now i must fight", intro.thing.text);
		// The menu loads three seconds after the sixth line: the intro is still loaded at 2.98 s,
		// and the menu is loaded by 3.00 s.
		EngineHost.Run(2.98f);
		Assert.Equal("intro", Application.loadedLevelName);
		EngineHost.Run(0.02f);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void HeldClickSkipsTheIntro()
	{
		Make("intro").AddComponent<sceneOne>().thing = Make("subtitle").AddComponent<Text>();
		EngineHost.Step();
		// Holding mouse button 0 for one frame loads the menu at once.
		Input.buttonsHeld.Add(0);
		EngineHost.Step();
		Assert.Equal("menu", Application.loadedLevelName);
	}

	/// <summary>
	/// Builds the main menu with the fields it drives: a quit box with an Animator, an animated
	/// menu box, and a fader whose renderer material alpha is the fade.
	/// </summary>
	static menuScript MainMenu()
	{
		var menu = Make("menu").AddComponent<menuScript>();
		menu.quitbox = Make("quitbox");
		menu.quitbox.AddComponent<Animator>();
		menu.menubox = LevelScene.Box("menubox");
		menu.fader = Make("fader");
		menu.fader.AddComponent<Renderer>();
		return menu;
	}

	[Fact]
	public void MainMenuPlaysRatesAndAsksBeforeQuitting()
	{
		Application.LoadLevel("menu");
		var analytics = Analytics();
		var menu = MainMenu();
		var fade = menu.fader.renderer.material;
		EngineHost.Step();
		Assert.True(menu.menubox.animation.IsPlaying("menuButtonAnim2"));
		Assert.False(menu.quitbox.activeSelf || menu.fader.activeSelf);
		Assert.Equal(0f, fade.color.a);
		Assert.Equal(new[] { "Main Menu" }, analytics.screens);

		// Escape is held for one frame only, so the quit box opens once. Opening it sets the
		// Animator's triggerer bool and switches the menu box to menuButtonAnim. No reverses both.
		Input.keysHeld.Add(KeyCode.Escape);
		EngineHost.Step();
		Input.keysHeld.Clear();
		Assert.True(menu.quitbox.GetComponent<Animator>().GetBool("triggerer"));
		Assert.True(menu.menubox.animation.IsPlaying("menuButtonAnim"));
		Assert.True(menu.quitbox.activeSelf);
		menu.buttons("No");
		Assert.False(menu.quitbox.activeSelf);
		Assert.True(menu.menubox.animation.IsPlaying("menuButtonAnim2"));

		// Rate and More each open one store page.
		menu.buttons("Rate");
		menu.buttons("More");
		Assert.Equal(2, Application.openedURLs.Count);
		Assert.All(Application.openedURLs, url => Assert.StartsWith("https://play.google.com/store/apps/", url));

		// Play fades the fader in and loads the selection screen only at about 1.5 s. At 1.48 s
		// the alpha is between 0.7 and 1 and the menu is still loaded.
		menu.buttons("Play");
		EngineHost.Run(1.48f);
		Assert.True(menu.fader.activeSelf);
		Assert.InRange(fade.color.a, 0.7f, 1f);
		Assert.Equal("menu", Application.loadedLevelName);
		EngineHost.Run(0.02f);
		Assert.Equal("level", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuYesDestroysTheMusicAndQuits()
	{
		var music = Make("MusicManager");
		var menu = MainMenu();
		EngineHost.Step();
		// Yes destroys the MusicManager by the next frame and asks the application to quit.
		menu.buttons("Yes");
		EngineHost.Step();
		Assert.False(music);
		Assert.True(Application.quitRequested);
	}

	/// <summary>
	/// Builds the selection screen with its fader hidden and runs one frame, in which the fader is
	/// expected to appear. The material is handed back so the fades can be read.
	/// </summary>
	static levelSelectionScript Selection(out Material fade)
	{
		Application.LoadLevel("level");
		var selection = Make("selection").AddComponent<levelSelectionScript>();
		selection.fader = Make("fader");
		selection.fader.SetActive(false);
		fade = selection.fader.AddComponent<Renderer>().material;
		EngineHost.Step();
		return selection;
	}

	[Fact]
	public void LevelSelectionFadesInThenFadesOutAndLoadsTheChosenScene()
	{
		var selection = Selection(out var fade);
		Assert.True(selection.fader.activeSelf);
		Assert.InRange(fade.color.a, 0.9f, 0.99f);
		// The opening fade runs from just under 1 down to 0 within three seconds. Choosing level 3
		// destroys the music, brings the fade back to full, and loads Level3 at about 2 s.
		EngineHost.Run(3);
		Assert.Equal(0f, fade.color.a);
		var music = Make("MusicManager");
		selection.levelFunction("3");
		EngineHost.Run(1.98f);
		Assert.False(music);
		Assert.Equal(1f, fade.color.a);
		Assert.Equal("level", Application.loadedLevelName);
		EngineHost.Run(0.02f);
		Assert.Equal("Level3", Application.loadedLevelName);

		// Each other button is tried on a fresh selection screen, because the last one loaded
		// another scene. Two seconds covers the fade.
		foreach (var (button, scene) in new[] { ("1", "Level1"), ("2", "Level2"), ("4", "Level4"), ("5", "Level5"), ("More", "rate"), ("Tutorial", "tutorial") })
		{
			Selection(out _).levelFunction(button);
			EngineHost.Run(2);
			Assert.Equal(scene, Application.loadedLevelName);
		}
	}

	[Fact]
	public void LevelCameraMovesTowardTheSliderOffsetAtTenUnitsASecond()
	{
		var cam = Make("Main Camera", "MainCamera", 1, 2);
		var script = cam.AddComponent<levelCameraScript>();
		EngineHost.Step();
		script.sliderFunc(2);
		Assert.Equal(10f, script.offsetCamera);
		EngineHost.Run(0.5f);
		Assert.Equal(6f, cam.transform.position.x, 3);
		EngineHost.Run(1);
		Near(new Vector3(11, 2, 0), cam.transform.position);
	}

	[Fact]
	public void LevelScreenOffersTheTutorialToANewPlayerAndTheBomberPanel()
	{
		Application.LoadLevel("level");
		var analytics = Analytics();
		var menu = new LevelScene().menu;
		// The box is given the clip it should play. With no Old preference it shows just after one
		// second.
		menu.tutorialBox.animation.clip = "tutorialAnim";
		EngineHost.Run(1);
		Assert.False(menu.tutorialBox.activeSelf);
		EngineHost.Step();
		Assert.True(menu.tutorialBox.activeSelf && menu.tutorialBox.animation.IsPlaying("tutorialAnim"));
		Assert.Equal(new[] { "Level Selection" }, analytics.screens);
		// Tutorial No and Close hide their boxes, Bomber opens its panel with pauseAnim, and
		// Tutorial Yes loads the tutorial scene.
		menu.buttonFucntion("Tutorial No");
		Assert.False(menu.tutorialBox.activeSelf);
		menu.buttonFucntion("Bomber");
		Assert.True(menu.bomberJack.activeSelf && menu.bomberJack.animation.IsPlaying("pauseAnim"));
		menu.buttonFucntion("Close");
		Assert.False(menu.bomberJack.activeSelf);
		menu.buttonFucntion("Tutorial Yes");
		Assert.Equal("tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void LevelScreenSparesAReturningPlayerAndEscapeGoesToTheMenu()
	{
		// Old = 2 marks a returning player, so even a tutorial box already shown is hidden within
		// two seconds. Escape then destroys the music and loads the menu.
		PlayerPrefs.SetInt("Old", 2);
		Application.LoadLevel("level");
		var menu = new LevelScene().menu;
		menu.tutorialBox.SetActive(true);
		var music = Make("MusicManager");
		EngineHost.Run(2);
		Assert.False(menu.tutorialBox.activeSelf);
		Input.keysHeld.Add(KeyCode.Escape);
		EngineHost.Step();
		Assert.False(music);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void RateScreenShowsItsPanelsAndGoesBack()
	{
		Application.LoadLevel("rate");
		var analytics = Analytics();
		var rate = Make("rate").AddComponent<rateScript>();
		rate.container1 = LevelScene.Box("container1");
		rate.container2 = LevelScene.Box("container2");
		// The first panel shows just after one second. Rate opens one page and swaps to the second
		// panel a second later.
		EngineHost.Run(1);
		Assert.False(rate.container1.activeSelf);
		EngineHost.Step();
		Assert.True(rate.container1.activeSelf && rate.container1.animation.IsPlaying("pauseAnim"));
		Assert.Equal(new[] { "Rate US Level" }, analytics.screens);

		rate.buttons("Rate");
		Assert.Single(Application.openedURLs);
		EngineHost.Run(1);
		Assert.False(rate.container1.activeSelf);
		Assert.True(rate.container2.activeSelf && rate.container2.animation.IsPlaying("pauseAnim"));
		// With the second panel hidden by hand, No shows it again a second later and shows one
		// interstitial ad. Back then loads the menu.
		rate.container2.SetActive(false);
		rate.buttons("No");
		EngineHost.Run(1);
		Assert.True(rate.container2.activeSelf);
		Assert.Equal(1, InterstitialAds.shown);
		rate.buttons("Back");
		Assert.Equal("menu", Application.loadedLevelName);
	}
}
