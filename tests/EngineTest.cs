using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, a clock at zero and no saved preferences.</summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		InterstitialAds.shown = 0;
	}

	protected static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, float width = 0, float height = 0, bool trigger = false) =>
		LevelScene.Make(name, tag, x, y, width, height, trigger);

	/// <summary>Equal within Unity's tolerance for vectors.</summary>
	protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(expected == actual, $"expected {expected}, got {actual}");

	/// <summary>Loads a level and builds what its scene holds, then runs its first frame.</summary>
	protected static LevelScene Level(string name = "Level1")
	{
		Application.LoadLevel(name);
		var level = new LevelScene();
		EngineHost.Step();
		return level;
	}
}
