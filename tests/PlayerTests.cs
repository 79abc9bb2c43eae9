using UnityEngine;
using Xunit;

public class PlayerTests : EngineTest
{
	[Fact]
	public void ClickOnTheFloorWalksTheNinjaThere()
	{
		var level = Level();
		Assert.Equal(1, level.Play(new Vector3(6, -2, 0)));
		Assert.InRange(level.ninja.transform.position.x, 5.7f, 6.3f);
		Assert.Equal(-2f, level.ninja.transform.position.y, 3);
		Assert.Equal(4, level.ninja.GetComponent<Animator>().GetInteger("state"));
	}
}
