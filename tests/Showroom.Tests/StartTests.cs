using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void StartShowsTheLoginScreen()
	{
		Player.reset();
		Program.buildScene(new string[0]);
		Player.runFrame();
		Assert.NotNull(GameObject.Find("LoginUI/ClickBtn"));
	}
}
