// Stand-in for UnityEngine.Camera, a perspective camera on the fixed Screen (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		/// <summary>
		/// Returns the first enabled camera of any tag, where Unity requires the MainCamera tag.
		/// </summary>
		public static Camera main { get { foreach (var c in FindObjectsOfType<Camera>()) if (c.enabled) return c; return null; } }
		public Matrix4x4 projectionMatrix { get { return Matrix4x4.Perspective(fieldOfView, (float)Screen.width / Screen.height, nearClipPlane, farClipPlane); } }
		public Matrix4x4 worldToCameraMatrix { get { return Matrix4x4.Scale(new Vector3(1, 1, -1)) * transform.worldToLocalMatrix; } }
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var v = worldToCameraMatrix.MultiplyPoint3x4(position);
			var c = projectionMatrix * new Vector4(v.x, v.y, v.z, 1f);
			return new Vector3((c.x / c.w * 0.5f + 0.5f) * Screen.width, (c.y / c.w * 0.5f + 0.5f) * Screen.height, -v.z);
		}
	}
}
