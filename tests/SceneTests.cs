using System;
using System.IO;
using System.Linq;
using TMPro;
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

	void Do(params string[] command)
	{
		Program.Run(scene, command);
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

	[Fact]
	public void EAtThePortalTurnsTheHumanIntoTheBirdAndBackAndOnlyAHumanLeavingClosesIt()
	{
		Program.Click("title");
		Do("key", "W", "2");
		Do("key", "E");
		Assert.IsType<Bird>(scene.Player.Current);
		Assert.True(scene.Opening.activeSelf);
		Host.Run(0.5f);
		Assert.InRange(scene.SkyboxMaterial.GetFloat("_T"), 0.1f, 0.9f);
		Assert.InRange(scene.DoF.focusDistance.value, 10f, 20f);
		Host.Run(2.5f);
		Assert.Equal(new[] { 0f, 1f }, scene.Clouds.Select(c => c.Alpha));
		Assert.Equal(1f, scene.SkyboxMaterial.GetFloat("_T"));
		Assert.Equal(0f, scene.Map.Alpha);
		Assert.True(scene.DoF.focusDistance.value > 25f && scene.DoF.aperture.value < 2f && scene.DoF.focalLength.value > 80f);
		Do("key", "S", "0.5");
		Assert.True(scene.Opening.activeSelf);
		Do("key", "W", "0.5");
		Host.Run(1.5f);
		Do("key", "E");
		Assert.IsType<Human>(scene.Player.Current);
		Host.Run(3f);
		Assert.Equal(new[] { 1f, 0f }, scene.Clouds.Select(c => c.Alpha));
		Assert.Equal(0f, scene.SkyboxMaterial.GetFloat("_T"));
		Assert.Equal(1f, scene.Map.Alpha);
		Assert.True(scene.DoF.focusDistance.value < 7f && scene.DoF.aperture.value > 5f && scene.DoF.focalLength.value < 52f);
		Assert.True(scene.Opening.activeSelf);
		Do("key", "S", "1");
		Assert.False(scene.Opening.activeSelf);
	}

	[Fact]
	public void EAtThePedestalOpensTheTimelineOnTheAnchorAndCancelOrConfirmGiveTheCameraBack()
	{
		Program.Click("title");
		Do("key", "D", "2");
		Host.Run(0.4f);
		Assert.Equal(1f, scene.SearchSuggestion.Alpha);
		Do("key", "E");
		Assert.True(scene.Menu.On);
		Assert.Same(scene.PedestalAnchor, scene.Camera.Anchor);
		Assert.False(scene.Camera.Controllable);
		Assert.True(Program.Click("cancel"));
		Assert.False(scene.Menu.On);
		Assert.True(scene.Camera.Controllable);
		Do("key", "E");
		Do("slide", "1998", "2020");
		Assert.True(Program.Click("Concert"));
		Assert.Equal("2", scene.Count.text);
		Assert.True(Program.Click("confirm"));
		Host.Run(2.4f);
		Assert.False(scene.Camera.Controllable);
		Assert.Equal(0f, scene.SearchSuggestion.Alpha);
		Host.Run(0.2f);
		Assert.True(scene.Camera.Controllable);
		Assert.Equal(SYTAREXEventCategory.Exhibition | SYTAREXEventCategory.Workshop, scene.Tower.Category);
		Assert.Equal(new[] { "ev002", "ev007" }, scene.Tower.Events.Select(e => e.ID));
	}

	[Fact]
	public void EAtAHyperLinkOpensTheAdEventAndAsTheBirdTheTaggedEventInTheCurrentLanguage()
	{
		Program.Click("title");
		Do("key", "A", "2");
		Host.Run(0.4f);
		Assert.Equal(1f, scene.HyperLinkSuggestion.Alpha);
		Do("key", "E");
		Assert.Equal(scene.Tower.AdEvent.EnUrl, Application.LastUrl);
		Program.Click("ja");
		Do("key", "E");
		Assert.Equal(scene.Tower.AdEvent.JaUrl, Application.LastUrl);
		Do("key", "D", "2");
		Assert.Equal(0f, scene.HyperLinkSuggestion.Alpha);
		Program.Click("en");
		Do("key", "W", "2");
		Do("key", "E");
		Do("key", "S", "0.5");
		Do("key", "E");
		Assert.IsType<Bird>(scene.Player.Current);
		Assert.Equal(scene.Tag.Closest.EnUrl, Application.LastUrl);
	}

	[Fact]
	public void TheStartRunsTheVisitorsCommandsUntilEscapeQuits()
	{
		Host.Reset();
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetIn(new StringReader("click title\nslide 1999 2003\nlook\nkey Escape\nlook\n"));
		Console.SetOut(output);
		Program.Main();
		Console.SetOut(console);
		Assert.True(Application.IsQuit);
		Assert.Contains("years 1999-2003", output.ToString());
		Assert.Contains("menu: 1 events, confirm enabled", output.ToString());
		Assert.EndsWith("pressed Escape" + Environment.NewLine, output.ToString());
	}

	[Fact]
	public void LocalizeSwitchesTheTextsTheTagAndTheBrowsersPageAndTheCurtainRetiles()
	{
		var concert = scene.Menu.GetComponentsInChildren<TextMeshProUGUI>().First(t => t.transform.parent.name == "Concert");
		Assert.Equal("Concert", concert.text);
		Assert.Equal("https://news.example/en/news.html", scene.Browser.Url);
		Assert.Equal(0.5f, Host.Get<Vector4>(scene.Curtain, "st").y);
		Host.Set(scene.Browser, "width", 2048);
		Assert.True(Program.Click("ja"));
		Assert.Equal("コンサート", concert.text);
		Assert.Equal(scene.Tag.Closest.JaTitle, scene.Tag.GetComponent<TextMeshProUGUI>().text);
		Assert.Equal("https://news.example/news.html", scene.Browser.Url);
		Assert.Equal(1f, Host.Get<Vector4>(scene.Curtain, "st").y);
		var page = Host.Get<Texture2D>(scene.Curtain, "texture");
		UnityEngine.Object.Destroy(scene.Curtain.gameObject);
		Host.Frame();
		Assert.True(Program.Click("en"));
		Assert.Same(page, Host.Get<Texture2D>(scene.Curtain, "texture"));
	}
}
