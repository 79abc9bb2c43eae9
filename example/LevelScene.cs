// Builds in code what a level scene holds, with the scripts' fields wired as the engine would from
// the scene: camera, floor, branch, ninja, BlackMeteor prefab, enemy, flag, Manager and its boxes,
// and the enemy icons named 1 to 5.
using UnityEngine;
using UnityEngine.UI;

public class LevelScene
{
	public readonly GameObject cam, floor, branch, ninja, meteor, enemy, flag, manager;
	public readonly playerScript player;
	public readonly enemyScript guard;
	public readonly inGameMenu menu;

	public static GameObject Make(string name, string tag, float x, float y, float width = 0, float height = 0, bool trigger = false)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, 0);
		if (width > 0)
		{
			var box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.isTrigger = trigger;
		}
		return go;
	}

	/// <summary>A hidden object with an Animation, as the menu boxes, explosions and sounds are.</summary>
	public static GameObject Box(string name)
	{
		var go = Make(name, "Untagged", 0, 0);
		go.AddComponent<Animation>();
		go.SetActive(false);
		return go;
	}

	public LevelScene()
	{
		cam = Make("Main Camera", "MainCamera", 0, 0);
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		floor = Make("Floor", "Floor", 0, -4, 60, 2);
		branch = Make("Branch", "Branch", 8, 1, 4, 1);

		ninja = Make("Ninja", "Ninja", 0, -2, 1, 1);
		ninja.AddComponent<Animator>();
		player = ninja.AddComponent<playerScript>();
		meteor = Make("BlackMeteor", "Untagged", -40, -2);
		meteor.AddComponent<theBlackMuamba>().ninja = ninja;
		player.cam = cam;
		player.blackMuamba = meteor;

		enemy = Make("Enemy", "Enemy", 30, -2, 1, 1, true);
		enemy.AddComponent<Animator>();
		guard = enemy.AddComponent<enemyScript>();
		guard.ninja = ninja;
		guard.explosion1 = Box("explosion1");
		guard.explosion2 = Box("explosion2");
		guard.sound = Box("sound");
		guard.sound2 = Box("sound2");
		guard.redblack = Make("redblack", "Untagged", 30, -1);

		flag = Make("Flag", "Untagged", -20, -1.4f, 1, 2, true);
		flag.AddComponent<flagScript>();

		manager = Make("Manager", "Manager", 0, 0);
		menu = manager.AddComponent<inGameMenu>();
		menu.pauseBox = Box("pauseBox");
		menu.quitBox = Box("quitBox");
		menu.tutorialBox = Box("tutorialBox");
		menu.victoryBox = Box("victoryBox");
		menu.deathBox = Box("deathBox");
		menu.bomberJack = Box("bomberJack");
		menu.ninja = ninja;
		for (int i = 1; i <= 5; i++)
		{
			var icon = Make("" + i, "Untagged", 0, 0);
			icon.AddComponent<Image>();
			icon.AddComponent<vanishingScript>();
		}
	}

	/// <summary>Clicks a world point, then steps frames until the ninja's move ends; returns the mode the click chose.</summary>
	public int Play(Vector3 point)
	{
		EngineHost.Click(point);
		int mode = player.mode;
		for (int n = 0; n < 3000 && player.mode != 0; n++) EngineHost.Step();
		return mode;
	}
}
