// Does the engine's part for one level: loads Level1, builds what its scene holds, then plays the
// clicks given as world points ("6,-2") on the frame loop and prints what each did.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		EngineHost.Reset();
		Application.LoadLevel("Level1");
		var level = new LevelScene();
		EngineHost.Step();

		foreach (var arg in args)
		{
			var xy = arg.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			int mode = level.Play(new Vector3(xy[0], xy[1], 0));
			Console.WriteLine($"click {arg}: mode {mode} ({Describe(mode)}), ninja at {level.ninja.transform.position}, mode now {level.player.mode}");
		}

		var menu = level.menu;
		var up = new[] { menu.pauseBox, menu.quitBox, menu.tutorialBox, menu.victoryBox, menu.deathBox, menu.bomberJack }
			.Where(b => b.activeSelf).Select(b => b.name).ToArray();
		Console.WriteLine($"Manager: enemies left {menu.enemyCounter}, death {menu.deathBox.activeSelf}, victory {menu.victoryBox.activeSelf}, "
			+ $"boxes up: {(up.Length > 0 ? string.Join(", ", up) : "none")}; loaded level {Application.loadedLevelName}");
	}

	static string Describe(int mode) => mode switch
	{
		0 => "nothing to do",
		1 => "walk",
		2 => "jump",
		3 => "walk, then jump",
		5 => "drop",
		6 => "jump",
		10 => "walk along the branch",
		_ => "move",
	};
}
