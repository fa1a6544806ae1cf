/*
 * Runs the installation as a text loop. Main builds the scene once, then passes each non-blank
 * input line, split on spaces, to Run. Run dispatches key, click, slide, wait and look commands
 * against the scene and the Host clock, and Main prints the one-line or multi-line result. The
 * loop stops at end of input or once Application.IsQuit is set.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the installation's scene, then reads a visitor's commands, one a line.
/// </summary>
public static class Program
{
	public static void Main()
	{
		var scene = InstallationScene.Build();
		string line;
		while (!Application.IsQuit && (line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries drops repeated spaces, so a blank line yields no arguments and is
			// skipped.
			var args = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (args.Length > 0)
			{
				Console.WriteLine(Run(scene, args));
			}
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Runs one command and says what came of it.
	/// </summary>
	public static string Run(InstallationScene scene, string[] args)
	{
		// Missing arguments throw IndexOutOfRangeException, and unparsable numbers or key names
		// throw from Parse; nothing here catches them.
		switch (args[0])
		{
			case "key":
				var key = (KeyCode)Enum.Parse(typeof(KeyCode), args[1], true);
				Host.Press(key);
				// The key stays held for the given number of seconds, or for one 60 Hz frame of
				// 1/60 s when none is given, before it is released.
				Host.Run(args.Length > 2 ? Number(args[2]) : 1f / 60);
				Host.Release(key);
				Host.Frame();
				return "pressed " + key;
			case "click":
				return Click(args[1]) ? "clicked " + args[1] : "can't click " + args[1];
			case "slide":
				scene.Slider.SetValues(Number(args[1]), Number(args[2]));
				Host.Frame();
				return string.Format("years {0}-{1}", scene.Slider.Values.minValue, scene.Slider.Values.maxValue);
			case "wait":
				Host.Run(Number(args[1]));
				return "waited " + args[1];
			case "look":
				return Look(scene);
		}
		return "unknown command " + args[0];
	}

	/// <summary>
	/// Clicks the button of that name while it is interactable and its menu, if any, is up.
	/// </summary>
	public static bool Click(string name)
	{
		// Matches the first button whose object name equals name, ignoring case.
		var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => string.Equals(b.name, name, StringComparison.OrdinalIgnoreCase));
		if (button == null || !button.interactable)
		{
			return false;
		}
		Menu menu = null;
		// Walks up from the button to the nearest Menu ancestor, so a button inside a hidden menu
		// is refused.
		for (var t = button.transform; t != null && menu == null; t = t.parent)
		{
			menu = t.GetComponent<Menu>();
		}
		if (menu != null && !menu.On)
		{
			return false;
		}
		button.onClick.Invoke();
		Host.Frame();
		return true;
	}

	static string Alpha(CanvasGroupFader fader)
	{
		return fader.Alpha.ToString("0.00", CultureInfo.InvariantCulture);
	}

	public static string Look(InstallationScene s)
	{
		// Player.Current is the character in control; the report gives its type name and its
		// position to one decimal place.
		var p = s.Player.Current.transform.position;
		var cubes = s.Pedestal.GetComponentsInChildren<PedestalCube>().Select(c => c.name);
		var tag = s.Tag.GetComponent<TMPro.TextMeshProUGUI>();
		return string.Join(Environment.NewLine,
			string.Format(CultureInfo.InvariantCulture, "character: {0} at ({1:0.0}, {2:0.0}, {3:0.0})", s.Player.Current.GetType().Name, p.x, p.y, p.z),
			string.Format("title: {0}, timeline menu: {1}", s.Title.On ? "up" : "down", s.Menu.On ? "up" : "down"),
			string.Format("menu: {0} events, confirm {1}", s.Count.text, s.Confirm.interactable ? "enabled" : "disabled"),
			string.Format(CultureInfo.InvariantCulture, "tower: {0} events, alpha {1:0.00}", s.Tower.Events.Count, s.Tower.Alpha),
			"pedestal: " + string.Join(", ", cubes),
			string.Format(CultureInfo.InvariantCulture, "tag: \"{0}\" alpha {1:0.00}", tag.text, tag.color.a),
			string.Format("sunken garden {0}, galleria {1}, hyperlink {2}, search {3}, map {4}", Alpha(s.SunkenGarden), Alpha(s.Galleria), Alpha(s.HyperLinkSuggestion), Alpha(s.SearchSuggestion), Alpha(s.Map)),
			"language: " + s.Master.Lang);
	}
}
