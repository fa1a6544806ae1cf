/*
 * Tests the path from a Space press to a CircleGenerator reaching a PerformanceArea and its
 * compute shader. Also covers the area's fading, its detection of a viewer, and the path data that
 * PathController uploads. Go makes inactive objects at a position; the statically imported
 * InstallationScene.Add attaches components with name/value fields; Start activates the given
 * components' objects and runs one frame so their start-up code runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static InstallationScene;

public class GeneratorTests
{
	public GeneratorTests()
	{
		Host.Reset();
	}

	internal static GameObject Go(string name, Vector3 p = default)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = p;
		return go;
	}

	internal static void Start(params Component[] cs)
	{
		foreach (var c in cs)
		{
			c.gameObject.SetActive(true);
		}
		Host.Frame();
	}

	/// <summary>
	/// The 20 empty vertices are why the test below expects an alphaBuffer count of 20. The
	/// MeshRenderer is added without any field values.
	/// </summary>
	static PerformanceArea Area(ComputeShader compute)
	{
		var go = Go("area");
		var mesh = new Mesh();
		mesh.vertices = new Vector3[20];
		Add<MeshFilter>(go).sharedMesh = mesh;
		go.AddComponent<MeshRenderer>();
		return Add<PerformanceArea>(go, "compute", compute);
	}

	/// <summary>
	/// The ring must appear at the human's position (1, 0, 2) and, after 0.5 s, have a radius
	/// between 0.4 and 0.5. The last dispatch must use the Circle kernel with 3, 1, 1 groups, and
	/// _CircleWidth must be 1. After 20 s the ring compares equal to null through Object's ==,
	/// which treats destroyed objects as null, and the area has removed it from its list.
	/// </summary>
	[Fact]
	public void SpaceEmitsARingThatPerformanceAreaReceivesAndDispatches()
	{
		var compute = new ComputeShader();
		var human = Add<Human>(Go("human", new Vector3(1f, 0f, 2f)));
		var bird = Add<Bird>(Go("bird"));
		var input = Add<PlayerInput>(Go("input"), "valid", true);
		var generator = Add<GeneratorController>(Go("generator"));
		var player = Add<PlayerController>(Go("player"), "generator", generator, "portal", Add<Portal>(Go("portal")), "human", human, "bird", bird);
		var area = Area(compute);
		Start(Add<Camera>(Go("camera")), human, bird, input, generator, player, area);
		Host.Press(KeyCode.Space);
		Host.Run(0.5f);
		var ring = Assert.IsType<CircleGenerator>(Assert.Single(area.Generators));
		Assert.Equal(new Vector3(1f, 0f, 2f), ring.transform.position);
		Assert.InRange(ring.Radius, 0.4f, 0.5f);
		Assert.Equal(new[] { compute.FindKernel("Circle"), 3, 1, 1 }, compute.LastDispatch);
		Assert.Equal(1f, compute.GetFloat("_CircleWidth"));
		Host.Run(20f);
		Assert.True(ring == null);
		Assert.Empty(area.Generators);
	}

	/// <summary>
	/// After 0.5 s alpha is near 0.5, and with Always set it reaches exactly 1 within a second.
	/// Disabling the area drops its alphaBuffer; enabling it and running a frame builds a new one
	/// with one entry per mesh vertex. A viewer 4 units away and facing the area detects it. The
	/// same viewer turned 180 degrees does not, and neither does one facing the area from 6 units
	/// away.
	/// </summary>
	[Fact]
	public void PerformanceAreaFadesTowardAlwaysAndDetectsWhatIsAheadWithinRadius()
	{
		var area = Area(new ComputeShader());
		Start(area);
		Host.Run(0.5f);
		Assert.InRange(Host.Get<float>(area, "alpha"), 0.45f, 0.55f);
		area.Always = true;
		Host.Run(1f);
		Assert.Equal(1f, Host.Get<float>(area, "alpha"));
		area.enabled = false;
		Assert.Null(Host.Get<ComputeBuffer>(area, "alphaBuffer"));
		area.enabled = true;
		Host.Frame();
		Assert.Equal(20, Host.Get<ComputeBuffer>(area, "alphaBuffer").count);
		var viewer = new GameObject("viewer").transform;
		viewer.position = new Vector3(0f, 0f, -4f);
		Assert.True(area.Detect(viewer));
		viewer.rotation = Quaternion.AngleAxis(180f, Vector3.up);
		Assert.False(area.Detect(viewer));
		viewer.rotation = Quaternion.identity;
		viewer.position = new Vector3(0f, 0f, -6f);
		Assert.False(area.Detect(viewer));
	}

	/// <summary>
	/// Each entry holds the path's position and 1 / radius, so radius 2 gives 0.5 and radius 4
	/// gives 0.25. Moving b after start and running one frame must update its entry, so the buffer
	/// is rewritten while running and not only at start.
	/// </summary>
	[Fact]
	public void PathControllerSendsPositionsAndInverseRadii()
	{
		var a = Add<Path>(Go("a", new Vector3(1f, 2f, 3f)), "radius", 2f);
		var b = Add<Path>(Go("b"), "radius", 4f);
		var controller = Add<PathController>(Go("paths"), "paths", new System.Collections.Generic.List<Path> { a, b });
		Start(a, b, controller);
		b.transform.position = Vector3.one;
		Host.Frame();
		var data = new PathController.PathStruct[2];
		controller.PathBuffer.GetData(data);
		Assert.Equal(new Vector3(1f, 2f, 3f), data[0].position);
		Assert.Equal(0.5f, data[0].invRadius);
		Assert.Equal(Vector3.one, data[1].position);
		Assert.Equal(0.25f, data[1].invRadius);
	}
}
