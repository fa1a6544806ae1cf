using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static GeneratorTests;
using static InstallationScene;

public class Solo : SingletonMonoBehaviour<Solo>
{
}

public class GeometryTests
{
	public GeometryTests()
	{
		Host.Reset();
	}

	static Texture2D Fill(int size, Color c)
	{
		var tex = new Texture2D(size, size);
		for (int i = 0; i < size * size; i++)
		{
			tex.SetPixel(i % size, i / size, c);
		}
		return tex;
	}

	static MaterialPropertyBlock Block(Renderer rnd)
	{
		var block = new MaterialPropertyBlock();
		rnd.GetPropertyBlock(block);
		return block;
	}

	[Fact]
	public void RibbonRoutesAroundTwoBoxesInLineAndLaysSixteenPicksSideBySide()
	{
		Random.InitState(5);
		var ribbon = Add<Ribbon>(Go("ribbon"));
		Start(ribbon);
		var near = new GameObject("near").transform;
		near.localPosition = new Vector3(0f, 0f, 5f);
		var far = new GameObject("far").transform;
		far.localPosition = new Vector3(0f, 0f, 10f);
		Assert.Equal(new[] { 0 }, ribbon.Setup(new List<TowerUnit>(), new[] { near, far }, Vector3.zero, Vector3.forward));
		var path = Host.Get<List<Ribbon.Section>>(ribbon, "path");
		Assert.True(path[1].position.z < 4.5f);
		foreach (var box in new[] { new Bounds(near.localPosition, Vector3.one), new Bounds(far.localPosition, Vector3.one) })
		{
			for (int i = 1; i < path.Count; i++)
			{
				for (float t = 0f; t <= 1f; t += 0.05f)
				{
					Assert.False(box.Contains(Vector3.Lerp(path[i - 1].position, path[i].position, t)));
				}
			}
		}
		Assert.Equal(4 * (path.Count - 1), ribbon.GetComponent<MeshFilter>().sharedMesh.vertices.Length);
		var view = Add<InstallationView>(Go("view"), "textures", new List<Texture2D> { Fill(1, Color.red), Fill(2, Color.blue) });
		ribbon.BuildTexture(new List<InstallationView> { view });
		var tex = Host.Get<Texture2D>(ribbon, "texture");
		int x = 0, picks = 0;
		for (; x < tex.width; picks++)
		{
			var c = tex.GetPixel(x, 0);
			Assert.Equal(c == Color.blue ? c : Color.red, tex.GetPixel(x + (c == Color.blue ? 1 : 0), c == Color.blue ? 1 : 0));
			x += c == Color.blue ? 2 : 1;
		}
		Assert.Equal(16, picks);
		Assert.Equal(2, tex.height);
		Host.Frame();
		Assert.Same(tex, Block(ribbon.GetComponent<MeshRenderer>()).GetTexture("_MainTex"));
		Object.Destroy(ribbon.gameObject);
		Host.Frame();
		Assert.True(tex == null);
	}

	[Fact]
	public void GardenGeneratesItsQuadAndPulseMovesIt()
	{
		var go = Go("garden", new Vector3(0f, 0f, 2f));
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		var compute = new ComputeShader();
		var garden = Add<Garden>(go, "generator", compute, "threshold", 0f, "minTreeCount", 1000, "maxTreeCount", 1000, "mobCount", 1);
		Start(garden);
		garden.Generate(new TowerUnit(), 2f, 1f);
		var trees = Host.Get<Matrix4x4[]>(garden, "treeMatrices");
		Assert.True(trees.Length > 1);
		Assert.All(trees, m => Assert.Equal(1f, m.m33));
		Assert.Empty(Host.Get<List<Mob>>(garden, "mobs"));
		Assert.Equal(new[] { new Vector3(-1f, -0.5f, 0f), new Vector3(1f, -0.5f, 0f), new Vector3(1f, 0.5f, 0f), new Vector3(-1f, 0.5f, 0f) }, go.GetComponent<MeshFilter>().sharedMesh.vertices);
		Assert.Equal(new[] { compute.FindKernel("SimplexNoise"), 16, 16, 1 }, compute.LastDispatch);
		Assert.Equal(128, Block(go.GetComponent<MeshRenderer>()).GetTexture("_NoiseTex").width);
		garden.Pulse(1f);
		Assert.Equal(new Vector3(0f, 0f, 4f), go.transform.localPosition);
		Assert.Equal(Vector3.one * 2f, go.transform.localScale);
	}

	[Fact]
	public void FloorColliderBuildsAnUpwardFloorAroundTheHoleAndThreeWalls()
	{
		var floor = Add<FloorCollider>(Go("floor"));
		Start(floor);
		var mesh = floor.GetComponent<MeshFilter>().sharedMesh;
		Assert.Same(mesh, floor.GetComponent<MeshCollider>().sharedMesh);
		Assert.All(mesh.normals, n => Assert.Equal(Vector3.up, n));
		var v = mesh.vertices;
		var t = mesh.GetIndices(0);
		float area = 0f;
		for (int i = 0; i < t.Length; i += 3)
		{
			area += Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]).magnitude * 0.5f;
		}
		Assert.Equal(900f - 588f, area, 2);
		var walls = floor.GetComponentsInChildren<BoxCollider>().Select(b => b.transform);
		Assert.Equal(new[] { new Vector3(-15f, 0f, 0f), new Vector3(15f, 0f, 0f), new Vector3(0f, 0f, -15f) }, walls.Select(w => w.localPosition));
		Assert.Equal(new[] { new Vector3(1f, 5f, 30f), new Vector3(1f, 5f, 30f), new Vector3(30f, 5f, 1f) }, walls.Select(w => w.localScale));
	}

	[Fact]
	public void GradientSkyboxFillsItsTexturesAndToggleEasesT()
	{
		var mat = new Material();
		var sky = Add<GradientSkybox>(Go("sky"), "material", mat, "mainGradient", Gradient(Color.red, Color.blue), "subGradient", Gradient(Color.green, Color.white));
		Start(sky);
		var main = (Texture2D)mat.GetTexture("_MainTex");
		Assert.Equal(Color.red, main.GetPixel(5, 0));
		Assert.Equal(new Color(0.5f, 0f, 0.5f), main.GetPixel(31, 16));
		Assert.Equal(Color.green, ((Texture2D)mat.GetTexture("_SubTex")).GetPixel(0, 0));
		sky.Toggle();
		Host.Run(0.5f);
		Assert.InRange(mat.GetFloat("_T"), 0.3f, 0.7f);
		Host.Run(1f);
		Assert.Equal(1f, mat.GetFloat("_T"));
		sky.Toggle();
		Host.Run(1.2f);
		Assert.Equal(0f, mat.GetFloat("_T"));
	}

	[Fact]
	public void MobPushesItsAlphaAndRerandomisesItsIdleBlend()
	{
		var go = Go("mob");
		var animator = go.AddComponent<Animator>();
		var mob = Add<Mob>(go, "animator", animator, "skinnedMeshRenderer", go.AddComponent<SkinnedMeshRenderer>());
		mob.Alpha = 0.3f;
		Start(mob);
		Host.Frame();
		Assert.Equal(0.3f, Block(go.GetComponent<SkinnedMeshRenderer>()).GetFloat("_Alpha"));
		float blend = animator.GetFloat("IdleBlend");
		Host.Run(3.1f);
		Assert.NotEqual(blend, animator.GetFloat("IdleBlend"));
	}

	[Fact]
	public void CubeTestGivesEachRendererItsOwnScroll()
	{
		var a = Add<CubeTest>(Go("a"));
		var b = Add<CubeTest>(Go("b"));
		Start(a, b);
		var sa = Block(a.GetComponent<MeshRenderer>()).GetVector("_Scroll");
		var sb = Block(b.GetComponent<MeshRenderer>()).GetVector("_Scroll");
		Assert.NotEqual(sa, sb);
	}

	[Fact]
	public void SingletonInstanceFindsTheSceneObject()
	{
		Assert.Null(Solo.Instance);
		var solo = Add<Solo>(Go("solo"));
		Start(solo);
		Assert.Same(solo, Solo.Instance);
	}
}
