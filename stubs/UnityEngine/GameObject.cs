// Stand-in for UnityEngine.GameObject (Unity engine; Unity can't run here).
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool active = true, asset;
		public Transform transform { get; private set; }
		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.go = this;
			comps.Add(transform);
			Host.objects.Add(this);
			foreach (var t in components) AddComponent(t);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool Live { get { return !dying && !destroyed && activeInHierarchy && !transform.root.gameObject.asset; } }
		public void SetActive(bool value) { if (active != value) { active = value; Host.Refresh(this); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(transform is RectTransform)) SwapTransform(new RectTransform());
				return transform;
			}
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 }) if (t != null && GetComponent(t) == null) AddComponent(t);
			// A second DisallowMultipleComponent instance is added here without complaint, where
			// Unity refuses it.
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			Host.Init(c, 0);
			Host.Refresh(c);
			return c;
		}
		void SwapTransform(Transform r)
		{
			var old = transform;
			r.go = this; r.CopyLocal(old); r.children = old.children; r.p = old.p;
			foreach (var ch in r.children) ch.p = r;
			if (r.p != null) r.p.children[r.p.children.IndexOf(old)] = r;
			comps[0] = transform = r;
			old.destroyed = true;
		}

		public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default(T); }
		public Component GetComponent(Type type) { return comps.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var r = new List<T>(); Collect(r, includeInactive); return r.ToArray(); }
		void Collect<T>(List<T> r, bool all)
		{
			if (!all && !activeInHierarchy) return;
			r.AddRange(comps.OfType<T>());
			foreach (var ch in transform.children) ch.gameObject.Collect(r, all);
		}
	}
}
