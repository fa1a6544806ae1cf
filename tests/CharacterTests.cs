/*
 * Tests character movement, portals, hyperlinks, areas and faders by building a scene of inactive
 * GameObjects, activating them together and advancing simulated time through Host. The constructor
 * calls Host.Reset, so each test starts from empty shared state. Add records every object it makes
 * in roots, so a test can set all fields first and switch everything on at once, usually through
 * Load. Load wires a human, a bird, input, a portal and a PlayerController, then runs one frame
 * before any assertion. Walk holds one key for a span of simulated time, then runs one more frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CharacterTests
{
	readonly List<GameObject> roots = new List<GameObject>();
	Human human;
	Bird bird;
	PlayerInput input;
	PlayerController player;
	Portal portal;

	/// <summary>
	/// xUnit makes a new instance for each test, so this resets the shared Host before every one;
	/// AssemblyInfo turns off parallel runs, so two tests never touch that shared state at once.
	/// </summary>
	public CharacterTests()
	{
		Host.Reset();
	}

	/// <summary>
	/// The object starts inactive so its position and fields are in place before any of its
	/// start-up code runs. The fields array alternates names and values, as in "speed", 3f, and is
	/// passed unchanged to InstallationScene.Add.
	/// </summary>
	T Add<T>(string name, Vector3 at, params object[] fields) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = at;
		roots.Add(go);
		return InstallationScene.Add<T>(go, fields);
	}

	/// <summary>
	/// Add&lt;Transform&gt; gives a bare object, because every GameObject already has a Transform;
	/// the fader component is then attached to it.
	/// </summary>
	CanvasGroupFader Fader(string name)
	{
		return InstallationScene.Fader<CanvasGroupFader>(Add<Transform>(name, Vector3.zero).gameObject);
	}

	/// <summary>
	/// Every root made so far is activated here, including faders and areas a test added before
	/// calling Load. Valid is set only after activation, and the single frame that follows lets the
	/// new objects run once before the test checks anything.
	/// </summary>
	void Load(Vector3 humanAt, Vector3 portalAt)
	{
		human = Add<Human>("Human", humanAt, "speed", 3f);
		bird = Add<Bird>("Bird", new Vector3(0f, 1f, 0f), "speed", 6f);
		input = Add<PlayerInput>("PlayerInput", Vector3.zero);
		portal = Add<Portal>("Portal", portalAt, "radius", 2f);
		player = Add<PlayerController>("PlayerController", Vector3.zero, "portal", portal, "human", human, "bird", bird);
		roots.ForEach(r => r.SetActive(true));
		input.Valid = true;
		Host.Frame();
	}

	/// <summary>
	/// The key stays down for the whole span; the frame after Release runs with the key up.
	/// </summary>
	static void Walk(KeyCode key, float seconds)
	{
		Host.Press(key);
		Host.Run(seconds);
		Host.Release(key);
		Host.Frame();
	}

	/// <summary>
	/// Each area spans half its size on each side of its centre, so the garden covers z from -4 to
	/// 4 and the galleria covers -16 to -8. The human starts at z = -6, between the two, so both
	/// titles stay hidden. Holding W for 1 s at speed 3 moves it to about z = -3, inside the
	/// garden. The garden title is fully shown within 3 s, gone again 13 s later, and the galleria
	/// title never appears.
	/// </summary>
	[Fact]
	public void WalkingIntoAnAreaFadesItsTitleInAndOut()
	{
		var garden = Fader("sunken garden title");
		var galleria = Fader("galleria title");
		Add<AreaController>("AreaController", Vector3.zero, "sunkenGarden", garden, "galleria", galleria,
			"sunkenGardenArea", Add<Area>("sunken garden", Vector3.zero, "size", new Vector3(8f, 4f, 8f)),
			"galleriaArea", Add<Area>("galleria", new Vector3(0f, 0f, -12f), "size", new Vector3(8f, 4f, 8f)));
		Load(new Vector3(0f, 0f, -6f), new Vector3(0f, 0f, 6f));
		Host.Run(1f);
		Assert.Equal(0f, garden.Alpha);
		Walk(KeyCode.W, 1f);
		Host.Run(3f);
		Assert.Equal(1f, garden.Alpha);
		Host.Run(13f);
		Assert.Equal(0f, garden.Alpha);
		Assert.Equal(0f, galleria.Alpha);
	}

	/// <summary>
	/// With input invalid, W moves nothing. With it valid, D for 1 s at speed 3 takes the human to
	/// about x = 3, while the bird follows behind at its own height of 1. W is then left held: once
	/// input turns invalid halfway through, the human stops where it is. The key is never released,
	/// which is harmless only because the next test calls Host.Reset.
	/// </summary>
	[Fact]
	public void HeldKeysWalkOnlyTheActiveCharacterAndOnlyWhileInputIsValid()
	{
		Load(Vector3.zero, new Vector3(0f, 0f, 6f));
		input.Valid = false;
		Walk(KeyCode.W, 1f);
		Assert.Equal(Vector3.zero, human.transform.position);
		input.Valid = true;
		Walk(KeyCode.D, 1f);
		Assert.InRange(human.transform.position.x, 2.9f, 3.1f);
		Assert.InRange(bird.transform.position.x, 0.5f, 2.8f);
		Assert.Equal(1f, bird.transform.position.y);
		Host.Press(KeyCode.W);
		Host.Run(0.5f);
		input.Valid = false;
		var at = human.transform.position;
		Host.Run(1f);
		Assert.Equal(at, human.transform.position);
	}

	/// <summary>
	/// The portal is 1 unit from the human with radius 2, so the human starts inside. Two
	/// half-second walks backward at speed 3 take it to about z = -3, 4 units from the portal. The
	/// exit must be raised once, not once per walk, and must name the human.
	/// </summary>
	[Fact]
	public void LeavingThePortalRaisesOnExitOnceWithTheCurrentCharacter()
	{
		Load(Vector3.zero, new Vector3(0f, 0f, 1f));
		var exits = new List<(Portal, CharacterBase)>();
		portal.onExit.AddListener((p, c) => exits.Add((p, c)));
		Assert.True(portal.Enter);
		Walk(KeyCode.S, 0.5f);
		Walk(KeyCode.S, 0.5f);
		Assert.False(portal.Enter);
		Assert.Equal(new[] { (portal, (CharacterBase)human) }, exits);
	}

	/// <summary>
	/// HideImmediate works even before activation. FadeOut(2) from 1 gives 0.75 after 0.5 s.
	/// FadeIn(0.5) then starts at 0.75 rather than 0, giving 0.75 + 0.25 × 0.25 / 0.5 = 0.875 after
	/// 0.25 s. Reaching exactly 1 afterwards shows the earlier fade-out was stopped. HideImmediate
	/// in the middle of FadeInOut must stop that fade too, so alpha stays at 0.
	/// </summary>
	[Fact]
	public void AFadeStartsFromTheCurrentAlphaAndStopsTheRunningOne()
	{
		var fader = Fader("fader");
		fader.HideImmediate();
		Assert.Equal(0f, fader.Alpha);
		roots.ForEach(r => r.SetActive(true));
		fader.ShowImmediate();
		fader.FadeOut(2f);
		Host.Run(0.5f);
		Assert.InRange(fader.Alpha, 0.74f, 0.76f);
		fader.FadeIn(0.5f);
		Host.Run(0.25f);
		Assert.InRange(fader.Alpha, 0.86f, 0.89f);
		Host.Run(1f);
		Assert.Equal(1f, fader.Alpha);
		fader.HideImmediate();
		fader.FadeInOut(0.5f, 1f, 0.5f);
		Host.Run(0.25f);
		fader.HideImmediate();
		Host.Run(1f);
		Assert.Equal(0f, fader.Alpha);
	}

	/// <summary>
	/// Toggling makes the bird active; 1 s of W at speed 6 takes it to about z = 6. After 5 s the
	/// human has caught up to the bird's z but stays at height 0 instead of rising to the bird's
	/// height of 1.
	/// </summary>
	[Fact]
	public void TheInactiveHumanFollowsTheBirdAtItsOwnHeight()
	{
		Load(Vector3.zero, new Vector3(0f, 0f, 6f));
		player.ToggleCharacter();
		Walk(KeyCode.W, 1f);
		Host.Run(5f);
		Assert.InRange(bird.transform.position.z, 5.9f, 6.1f);
		Assert.InRange(human.transform.position.z, bird.transform.position.z - 0.01f, bird.transform.position.z + 0.01f);
		Assert.Equal(0f, human.transform.position.y);
	}

	/// <summary>
	/// The area is never activated; Detect is called directly. With a half-extent of 4, the points
	/// 9, 1, 2, 5, 6, 3 are out, in, in, out, out, in. Only the three changes fire events, so the
	/// log reads "+-+".
	/// </summary>
	[Fact]
	public void AreaEventsFireOnlyWhenInsideChanges()
	{
		var area = Add<Area>("area", Vector3.zero, "size", new Vector3(8f, 4f, 8f));
		var log = "";
		area.onEnter.AddListener(() => log += "+");
		area.onLeave.AddListener(() => log += "-");
		foreach (var z in new[] { 9f, 1f, 2f, 5f, 6f, 3f })
		{
			area.Detect(new Vector3(0f, 0f, z));
		}
		Assert.Equal("+-+", log);
	}

	/// <summary>
	/// Load activates the hyperlink along with its own objects. At first the human stands at the
	/// centres of both the hyperlink and the portal. The bird at (0, 1, 0) is about 1.41 from the
	/// portal, inside its radius of 2. After the toggle, the hyperlink drops the bird while the
	/// portal keeps it.
	/// </summary>
	[Fact]
	public void ABirdEntersThePortalButNeverAHyperLink()
	{
		var link = Add<HyperLink>("HyperLink", Vector3.zero, "radius", 1.5f);
		Load(Vector3.zero, new Vector3(0f, 0f, 1f));
		Assert.True(link.Enter);
		player.ToggleCharacter();
		Host.Frame();
		Assert.False(link.Enter);
		Assert.True(portal.Enter);
	}
}
