// Stand-in for UnityEngine.Object (Unity engine; Unity can't run here).
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed, dying;
		public virtual string name { get; set; }
		public HideFlags hideFlags;
		public static bool operator ==(Object a, Object b) { bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed; return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original)
		{
			var go = original as GameObject ?? (original as Component)?.gameObject;
			// MemberwiseClone is shallow, so array and reference fields are shared with the
			// original. Unity's Instantiate gives the clone its own copy of serialized data.
			if (go == null) { var o = (Object)original.MemberwiseClone(); o.name = original.name + "(Clone)"; return o; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var clone = Host.Clone(go, map);
			foreach (var kv in map.ToArray()) if (kv.Key is Component c) Host.CopyComponent(c, (Component)kv.Value, map);
			clone.name = go.name + "(Clone)";
			if (go.transform.parent != null) { clone.transform.position = go.transform.position; clone.transform.rotation = go.transform.rotation; }
			Host.Refresh(clone);
			return (Object)map[original];
		}
		public static void Destroy(Object obj) { if (obj != null && !Host.doomed.Contains(obj)) Host.doomed.Add(obj); }
		public static void DestroyImmediate(Object obj) { if (obj != null) Host.Kill(obj); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var r = new List<Object>();
			foreach (var g in Host.objects) if (g.Live) { if (type.IsInstanceOfType(g)) r.Add(g); r.AddRange(g.comps.Where(type.IsInstanceOfType)); }
			return r.ToArray();
		}
	}
}
