/*
 * Drives one effect script at a time on the stub frame loop and checks its result frame by frame,
 * with each frame worth 0.02 s, so Run(s) steps s / 0.02 times. Each test builds its own objects
 * through Make, wires the fields a scene would set, then alternates Step or Run with asserts on
 * positions, colours or flags.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J15 to J20: the effects, each as its header comment or code says.</summary>
public class EffectTests : EngineTest
{
	[Fact]
	public void IconFadesToClearOnlyOnceFinished()
	{
		var icon = Make("5");
		var image = icon.AddComponent<Image>();
		var vanish = icon.AddComponent<vanishingScript>();
		EngineHost.Run(1);
		Assert.Equal(1f, image.color.a);
		vanish.finisher = true;
		EngineHost.Step();
		Assert.Equal(1 - 0.03f, image.color.a, 4);
		EngineHost.Run(5);
		Assert.InRange(image.color.a, 0f, 0.01f);
	}

	[Fact]
	public void ShaderFaderBlinksTheTintEveryAlphaSeconds()
	{
		var glow = Make("glow");
		var material = glow.AddComponent<Renderer>().material;
		glow.AddComponent<shaderFaderScript>().alpha = 0.5f;
		EngineHost.Step();
		Assert.Equal(0f, material.GetColor("_TintColor").a);
		// Run(0.48) is 24 frames, so with the first Step the clock stands at 0.50 s and the tint
		// is still clear; the next 2 frames reach 0.54 s, past the 0.5 s alpha, and the tint
		// shows.
		EngineHost.Run(0.48f);
		Assert.Equal(0f, material.GetColor("_TintColor").a);
		EngineHost.Run(0.04f);
		Assert.Equal(1f, material.GetColor("_TintColor").a);
		EngineHost.Run(0.52f);
		Assert.Equal(0f, material.GetColor("_TintColor").a);
	}

	[Fact]
	public void SparkleGoesBackAndForthBetweenItsEnds()
	{
		var sparkle = Make("sparkle").AddComponent<sparkleScript>();
		sparkle.left = Make("left");
		sparkle.right = Make("right", "Untagged", 1, 0);
		sparkle.speed = 1;
		EngineHost.Run(0.5f);
		Assert.Equal(0.5f, sparkle.transform.position.x, 3);
		EngineHost.Run(0.5f);
		Assert.Equal(1f, sparkle.transform.position.x, 3);
		EngineHost.Run(0.5f);
		Assert.InRange(sparkle.transform.position.x, 0.5f, 0.99f);
		EngineHost.Run(0.5f);
		Assert.InRange(sparkle.transform.position.x, 0f, 0.06f);
	}

	[Fact]
	public void OnlyAMeteorCloneRisesAndThenDestroysItself()
	{
		var prefab = Make("BlackMeteor");
		var rise = prefab.AddComponent<theBlackMuamba>();
		rise.distance = 1;
		// Destroy only takes effect at a frame's end, so the clone still tests true after these
		// 150 frames and is gone after one more.
		var clone = (GameObject)Object.Instantiate(prefab, new Vector3(2, 0, 0), Quaternion.identity);
		Assert.Equal("BlackMeteor(Clone)", clone.name);
		EngineHost.Run(1);
		Near(new Vector3(2, 1, 0), clone.transform.position);
		EngineHost.Run(2);
		Assert.True(clone);
		EngineHost.Step();
		Assert.False(clone);
		Assert.True(prefab);
		Near(new Vector3(0, 1, 0), prefab.transform.position);
	}

	[Fact]
	public void Full360CirclesTheNinjaAndWrapsPast360()
	{
		var ninja = Make("Ninja", "Ninja", 3, 4);
		var circle = Make("circle").AddComponent<theFull360>();
		circle.ninja = ninja;
		EngineHost.Step();
		Near(new Vector3(3 + 5 * Mathf.Cos(Mathf.Deg2Rad), 4 + 5 * Mathf.Sin(Mathf.Deg2Rad), 0), circle.transform.position);
		Assert.Equal(3, circle.degrees);
		circle.degrees = 361;
		EngineHost.Step();
		Assert.Equal(3, circle.degrees);
		Near(new Vector3(3 + 5 * Mathf.Cos(Mathf.Deg2Rad), 4 + 5 * Mathf.Sin(Mathf.Deg2Rad), 0), circle.transform.position);
	}

	[Fact]
	public void CameraPutsThePointerUnderAHeldClick()
	{
		var cam = Make("Main Camera", "MainCamera", 1, 1);
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(1, 1, -10);
		var pointer = Make("pointer");
		var animator = pointer.AddComponent<Animator>();
		cam.AddComponent<cameraScript>().pointer = pointer;
		Input.mousePosition = new Vector3(2, 3, 0);
		EngineHost.Step();
		// With no button held the pointer stays at the origin; once held, the mouse (2, 3)
		// measured from the camera at (1, 1) lands at (3, 4), with z dropped to 0.
		Assert.Equal(new Vector3(0, 0, 0), pointer.transform.position);
		Input.buttonsHeld.Add(0);
		EngineHost.Step();
		Assert.Equal(new Vector3(3, 4, 0), pointer.transform.position);
		Assert.True(animator.GetBool("triggerer"));
	}
}
