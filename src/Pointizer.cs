/*
 * Turns all child meshes into a sampled point cloud. Combine bakes each child's material colour
 * into vertex colours, multiplied by its main texture when that is a Texture2D, and merges the
 * meshes in world space. OnEnable samples count surface points from the merged mesh, hands them to
 * the point renderer, and then destroys the mesh.
 */
using UnityEngine;
using System.Collections.Generic;
using SurfaceSampler;
using System.Linq;
using UnityEngine.Rendering;

public class Pointizer : MonoBehaviour {
	[SerializeField]
	protected int count = 1024 * 8;
	[HideInInspector]
	[SerializeField]
	protected List<SurfacePoint> points;
	[SerializeField]
	protected SurfaceSampler.SurfacePointRenderer rnd;

	[SerializeField]
	protected Mesh test;

	public int Count {
		get {
			return count;
		}
	}

	protected void OnEnable() {
		var mesh = Combine();

		var points = SurfaceSampler.SurfaceSampler.Sample(mesh, count,
			Texture2D.whiteTexture,
			true);

		rnd.Setup(points);
		Destroy(mesh);
	}

	public Mesh Combine() {
		var filters = GetComponentsInChildren<MeshFilter>();

		var combines = new CombineInstance[filters.Length];

		for (int i = 0, iLen = filters.Length; i < iLen; i++) {
			var filter = filters[i];

			// Each child needs a Renderer with a shared material; its colour and texture are baked
			// into the vertices.
			var material = filter.GetComponent<Renderer>().sharedMaterial;

			var mesh = filter.sharedMesh;

			var temp = new Mesh();
			var uvs = mesh.uv;

			temp.hideFlags = HideFlags.DontSave;
			temp.SetVertices(mesh.vertices);
			temp.SetUVs(0, uvs);
			// Only the first submesh's indices are copied, as triangles.
			temp.SetIndices(mesh.GetIndices(0), MeshTopology.Triangles, 0);

			var color = material.color;
			var tex = material.mainTexture as Texture2D;

			var cols = new Color[uvs.Length];

			if (tex != null) {
				// Each vertex gets the material tint times a bilinear texture sample at its UV.
				cols = uvs.Select(uv => color * tex.GetPixelBilinear(uv.x, uv.y)).ToArray();
			} else {
				cols = uvs.Select(uv => color).ToArray();
			}

			temp.SetColors(cols);

			combines[i].mesh = temp;

			// The world matrix places every child mesh in world space inside the merged result.
			combines[i].transform =
				 filter.transform.localToWorldMatrix;
		}

		// 32-bit indices let the merged mesh hold more than 65535 vertices.
		var mMesh = new Mesh {indexFormat = IndexFormat.UInt32};
		mMesh.CombineMeshes(combines, true);
		for (int i = 0, iLen = combines.Length; i < iLen; i++) {
			// The temporary mesh built for each filter is destroyed once it has been merged.
			Destroy(combines[i].mesh);
		}

		return mMesh;
	}

}
