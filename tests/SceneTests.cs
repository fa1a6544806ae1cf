using UnityEngine;
using Xunit;

public class SceneTests
{
	readonly InstallationScene scene;

	public SceneTests()
	{
		Host.Reset();
		scene = InstallationScene.Build();
	}

	[Fact]
	public void ClickingTheTitleHidesItAndShowsTheAreaTitle()
	{
		Host.Run(17f);
		Assert.True(Program.Click("title"));
		Host.Run(1f);
		Assert.False(scene.Title.On);
		Assert.True(scene.SunkenGarden.Alpha > 0.2f);
		Assert.Equal(0f, scene.Galleria.Alpha);
	}
}
