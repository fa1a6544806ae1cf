/*
 * Captures a camera's view-projection matrix; multiplying projection by world-to-camera applies
 * the view transform first.
 */
using UnityEngine;

public class Frustum
{
	protected Matrix4x4 vp;
	public Matrix4x4 VP { get { return vp; } }

	public Frustum(Camera camera)
	{
		vp = camera.projectionMatrix * camera.worldToCameraMatrix;
	}
}
