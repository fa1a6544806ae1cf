using System.Collections.Generic;
using System.Linq;
using SurfaceSampler;
using UnityEngine;
using Xunit;
using static GeneratorTests;
using static InstallationScene;

public class SamplerTests
{
	public SamplerTests()
	{
		Host.Reset();
	}

	static void Near(Color expected, Color actual)
	{
		Assert.True(((Vector4)expected - (Vector4)actual).sqrMagnitude < 1e-6f, expected + " " + actual);
	}

	static Mesh Triangles(params Vector3[] vs)
	{
		var mesh = new Mesh();
		mesh.vertices = vs;
		mesh.uv = vs.Select(v => new Vector2(v.x / 5f, v.y / 3f)).ToArray();
		mesh.SetIndices(Enumerable.Range(0, vs.Length).ToArray(), MeshTopology.Triangles, 0);
		return mesh;
	}

	static Texture2D Texture(params Color[] cs)
	{
		var tex = new Texture2D(cs.Length, 1);
		tex.wrapMode = TextureWrapMode.Clamp;
		for (int i = 0; i < cs.Length; i++)
		{
			tex.SetPixel(i, 0, cs[i]);
		}
		return tex;
	}

	static bool OnSmallOrLarge(Vector3 p)
	{
		return p.z == 0f && p.y >= -1e-4f && (p.x >= -1e-4f && p.x + p.y <= 1.0001f || p.x >= 1.9999f && p.x - 2f + p.y <= 3.0001f);
	}

	[Fact]
	public void SurfaceSamplerPutsPointsOnTheMeshByAreaWithTextureOrVertexColour()
	{
		var mesh = Triangles(Vector3.zero, Vector3.right, Vector3.up, new Vector3(2f, 0f, 0f), new Vector3(5f, 0f, 0f), new Vector3(2f, 3f, 0f));
		var tex = Texture(Color.red, Color.blue);
		var points = SurfaceSampler.SurfaceSampler.Sample(mesh, 2000, tex, false);
		Assert.Equal(2000, points.Count);
		Assert.All(points, p => Assert.True(OnSmallOrLarge(p.position), p.position.ToString()));
		Assert.InRange(points.Count(p => p.position.x >= 2f), 1700, 1900);
		Assert.All(points, p => Near(tex.GetPixelBilinear(p.position.x / 5f, p.position.y / 3f), p.color));
		mesh.colors = mesh.vertices.Select(v => new Color(v.x / 5f, v.y / 3f, 0.5f)).ToArray();
		points = SurfaceSampler.SurfaceSampler.Sample(mesh, 100, Texture2D.whiteTexture, true);
		Assert.All(points, p => Near(new Color(p.position.x / 5f, p.position.y / 3f, 0.5f), p.color));
	}

	[Fact]
	public void SurfaceSamplerTestHandsItsMeshSampledInItsAlbedoToItsBuffer()
	{
		var mesh = Triangles(Vector3.zero, Vector3.right, Vector3.up);
		var test = Add<SurfaceSamplerTest>(Go("sampler"), "samples", 64, "mesh", mesh, "albedo", Texture(Color.green));
		Start(test);
		var buffer = Host.Get<ComputeBuffer>(test, "buffer");
		var points = new Point[buffer.count];
		buffer.GetData(points);
		Assert.Equal(64, points.Length);
		Assert.All(points, p =>
		{
			Assert.True(OnSmallOrLarge(p.position), p.position.ToString());
			Near(Color.green, p.color);
		});
		test.transform.position = new Vector3(10f, 0f, 0f);
		test.transform.rotation = Quaternion.AngleAxis(90f, Vector3.forward);
		Host.Frame();
		var bounds = Graphics.LastBounds;
		bounds.extents += Vector3.one * 1e-4f;
		Assert.All(points, p => Assert.True(bounds.Contains(test.transform.TransformPoint(p.position))));
	}

	static GameObject Child(Transform parent, Vector3 p, Color color, Texture2D tex)
	{
		var go = new GameObject("child");
		go.transform.SetParent(parent, false);
		go.transform.localPosition = p;
		go.AddComponent<MeshFilter>().sharedMesh = Triangles(Vector3.zero, Vector3.right, Vector3.up);
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material { color = color, mainTexture = tex };
		return go;
	}

	[Fact]
	public void PointizerMergesChildMeshesWithTheirColoursIntoItsRenderer()
	{
		var go = Go("pointizer");
		var rnd = Add<SurfacePointRenderer>(go);
		Child(go.transform, Vector3.zero, Color.red, null);
		Child(go.transform, new Vector3(10f, 0f, 0f), new Color(1f, 0.5f, 1f), Texture(Color.green));
		Start(Add<Pointizer>(go, "count", 300, "rnd", rnd));
		var buffer = Host.Get<ComputeBuffer>(rnd, "buffer");
		var points = new Point[buffer.count];
		buffer.GetData(points);
		Assert.Equal(300, points.Length);
		Assert.Contains(points, p => p.position.x >= 10f);
		Assert.All(points, p =>
		{
			var q = p.position.x >= 10f ? p.position - new Vector3(10f, 0f, 0f) : p.position;
			Assert.True(OnSmallOrLarge(q) && q.x <= 1.0001f, p.position.ToString());
			Near(p.position.x >= 10f ? new Color(0f, 0.5f, 0f) : Color.red, p.color);
		});
	}

	[Fact]
	public void PoissonDiskSamplerKeepsSamplesApartInsideEveryClearRegion()
	{
		var grids = new PoissonDiskGrid2D[20, 10];
		for (int x = 0; x < 20; x++)
		{
			for (int y = 0; y < 10; y++)
			{
				grids[x, y] = new PoissonDiskGrid2D(x < 5 || x >= 15);
			}
		}
		var cells = new PoissonDiskSampler(grids, 3f).Samples().Select(uv => new Vector2(uv.x * 20f, uv.y * 10f)).ToList();
		Assert.Contains(cells, c => c.x < 5f);
		Assert.Contains(cells, c => c.x >= 15f);
		Assert.All(cells, c => Assert.True(grids[(int)c.x, (int)c.y].IsClear));
		Assert.All(cells, c => Assert.True(cells.All(d => d == c || (d - c).magnitude >= 3f)));
	}

	[Fact]
	public void PointCloudControllerNextFadesToTheNextCloudAndWraps()
	{
		var go = Go("clouds");
		var a = Add<SurfacePointRenderer>(go);
		var b = Add<SurfacePointRenderer>(go, "alpha", 0f);
		var controller = Add<PointCloudController>(go, "clouds", new List<SurfacePointRenderer> { a, b });
		Start(controller);
		controller.Next(1f);
		Host.Run(0.5f);
		Assert.InRange(b.Alpha, 0.3f, 0.7f);
		Assert.InRange(a.Alpha, 0.3f, 0.7f);
		Host.Run(0.6f);
		Assert.Equal(new[] { 0f, 1f }, new[] { a.Alpha, b.Alpha });
		controller.Next(1f);
		Host.Run(1.1f);
		Assert.Equal(new[] { 1f, 0f }, new[] { a.Alpha, b.Alpha });
	}
}
