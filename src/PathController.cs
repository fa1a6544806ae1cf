/*
 * Copies each Path's current position into a GPU compute buffer every frame for readers of
 * PathBuffer. The buffer exists only between OnEnable and OnDisable and is null otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

public class PathController : MonoBehaviour
{
	public ComputeBuffer PathBuffer
	{
		get
		{
			return buffer;
		}
	}

	[SerializeField] protected List<Path> paths;
	protected ComputeBuffer buffer;

	[StructLayout(LayoutKind.Sequential)]
	public struct PathStruct
	{
		public Vector3 position;
		public float invRadius;

		public PathStruct(Vector3 p, float ir)
		{
			position = p;
			invRadius = ir;
		}
	}

	protected PathStruct[] pathStructs;

	protected void OnEnable()
	{
		buffer = new ComputeBuffer(paths.Count, Marshal.SizeOf(typeof(PathStruct)));
		pathStructs = paths.Select(
			path =>
			{
				// The inverse radius is computed once here, and Update refreshes only positions,
				// so later radius changes are never uploaded.
				return new PathStruct(path.Current, 1.0f / path.Radius);
			}
		).ToArray();
	}

	protected void Update()
	{
		for (int i = 0, n = paths.Count; i < n; i++)
		{
			PathStruct p = pathStructs[i];
			p.position = paths[i].Current;
			pathStructs[i] = p;
		}

		buffer.SetData(pathStructs);
	}

	protected void OnDisable()
	{
		if (buffer != null)
		{
			buffer.Dispose();
		}

		buffer = null;
	}
}
