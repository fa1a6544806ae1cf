// Stand-in for UnityEngine.Transform (Unity engine; Unity can't run here).
using System.Collections.Generic;
namespace UnityEngine
{
	public class Transform : Component
	{
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;
		internal Transform p;
		internal List<Transform> children = new List<Transform>();
		internal Transform() { }
		internal void CopyLocal(Transform s) { lp = s.lp; lr = s.lr; ls = s.ls; }

		public Transform parent { get { return p; } set { SetParent(value); } }
		public Transform root { get { return p == null ? this : p.root; } }
		public void SetParent(Transform parent) { SetParent(parent, true); }
		/// <summary>
		/// Nothing here stops a transform from being parented to its own descendant, which would
		/// send root and the matrix getters into endless recursion. Unity refuses such a parent.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			p?.children.Remove(this);
			p = parent;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				var s = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(ws.x / s.x, ws.y / s.y, ws.z / s.z);
			}
			Host.Refresh(gameObject);
		}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 position { get { return p == null ? lp : p.localToWorldMatrix.MultiplyPoint3x4(lp); } set { lp = p == null ? value : p.worldToLocalMatrix.MultiplyPoint3x4(value); } }
		public Quaternion rotation { get { return p == null ? lr : p.rotation * lr; } set { lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; } }
		public Vector3 lossyScale { get { return p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Matrix4x4 localToWorldMatrix { get { var m = Matrix4x4.TRS(lp, lr, ls); return p == null ? m : p.localToWorldMatrix * m; } }
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }
		public Vector3 TransformPoint(Vector3 point) { return localToWorldMatrix.MultiplyPoint3x4(point); }
		public Vector3 InverseTransformPoint(Vector3 point) { return worldToLocalMatrix.MultiplyPoint3x4(point); }
	}
}
