// Stand-in for UnityEngine.Mesh (Unity engine; Unity can't run here). Real vertex and index data.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0], norms = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		Color[] cols = new Color[0];
		List<int[]> subs = new List<int[]>();

		public Bounds bounds { get; set; }
		public IndexFormat indexFormat { get; set; }
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); RecalculateBounds(); } }
		public Vector3[] normals { get { return (Vector3[])norms.Clone(); } set { norms = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])cols.Clone(); } set { cols = (Color[])value.Clone(); } }

		public void SetVertices(List<Vector3> v) { vertices = v.ToArray(); }
		public void SetVertices(Vector3[] v) { vertices = v; }
		public void SetNormals(Vector3[] n) { normals = n; }
		/// <summary>
		/// The channel argument is ignored, so every channel writes the single uv array. Unity
		/// keeps several separate UV channels.
		/// </summary>
		public void SetUVs(int channel, List<Vector2> u) { uvs = u.ToArray(); }
		public void SetUVs(int channel, Vector2[] u) { uv = u; }
		public void SetColors(Color[] c) { colors = c; }

		public void SetIndices(List<int> indices, MeshTopology topology, int submesh, bool calculateBounds = true, int baseVertex = 0)
		{
			SetIndices(indices.ToArray(), topology, submesh, calculateBounds, baseVertex);
		}
		// The topology is not kept; every submesh is read as triangles.
		public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds = true, int baseVertex = 0)
		{
			while (subs.Count <= submesh) subs.Add(new int[0]);
			subs[submesh] = indices.Select(i => i + baseVertex).ToArray();
			if (calculateBounds) RecalculateBounds();
		}
		public int[] GetIndices(int submesh) { return (int[])subs[submesh].Clone(); }

		public void RecalculateBounds()
		{
			Bounds b = new Bounds();
			if (verts.Length > 0) b.SetMinMax(verts.Aggregate(Vector3.Min), verts.Aggregate(Vector3.Max));
			bounds = b;
		}

		// Each triangle's unnormalised cross product (area-weighted) is summed on its vertices.
		public void RecalculateNormals()
		{
			norms = new Vector3[verts.Length];
			foreach (int[] t in subs)
				for (int i = 0; i + 2 < t.Length; i += 3)
				{
					Vector3 n = Vector3.Cross(verts[t[i + 1]] - verts[t[i]], verts[t[i + 2]] - verts[t[i]]);
					norms[t[i]] += n; norms[t[i + 1]] += n; norms[t[i + 2]] += n;
				}
			for (int i = 0; i < norms.Length; i++) norms[i] = norms[i].normalized;
		}

		// Positions go through each instance's matrix; missing attributes are filled (uv zero, colour white).
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true)
		{
			var v = new List<Vector3>(); var u = new List<Vector2>(); var c = new List<Color>();
			bool hasU = combine.Any(ci => ci.mesh.uvs.Length > 0), hasC = combine.Any(ci => ci.mesh.cols.Length > 0);
			var s = new List<int[]>();
			foreach (CombineInstance ci in combine)
			{
				Mesh m = ci.mesh;
				int offset = v.Count, count = m.verts.Length;
				v.AddRange(m.verts.Select(p => ci.transform.MultiplyPoint3x4(p)));
				if (hasU) u.AddRange(m.uvs.Length == count ? m.uvs : new Vector2[count]);
				if (hasC) c.AddRange(m.cols.Length == count ? m.cols : Enumerable.Repeat(Color.white, count));
				s.AddRange(m.subs.Select(t => t.Select(i => i + offset).ToArray()));
			}
			subs = mergeSubMeshes ? new List<int[]> { s.SelectMany(t => t).ToArray() } : s;
			verts = v.ToArray(); uvs = u.ToArray(); cols = c.ToArray();
			RecalculateBounds();
		}
	}
}
