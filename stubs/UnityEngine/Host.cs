// Stand-in for the Unity player loop: the host's part of the engine stand-in (Unity can't run here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;
namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Object> doomed = new List<Object>();
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static List<(KeyCode, bool)> keys = new List<(KeyCode, bool)>();
		static int frame;
		static double now, fixedTime;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly HashSet<Type> bases = new HashSet<Type> { typeof(object), typeof(ValueType), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(ScriptableObject) };
		static readonly object Skip = new object();

		public static void Press(KeyCode key) { keys.Add((key, true)); }
		public static void Release(KeyCode key) { keys.Add((key, false)); }
		public static GameObject Prefab(string name) { return new GameObject(name) { asset = true }; }
		public static void Run(float seconds) { for (double end = now + seconds - 1e-6; now < end;) Frame(); }

		public static void Frame()
		{
			foreach (var (k, press) in keys) if (press ? held.Add(k) : held.Remove(k)) (press ? down : up).Add(k);
			keys.Clear();
			frame++;
			// Every frame advances a fixed 1/60 s, whereas Unity's frame time varies with the real
			// frame rate.
			now += 1.0 / 60;
			Time.deltaTime = 1f / 60;
			Time.timeSinceLevelLoad = (float)now;
			var live = objects.ToArray().SelectMany(g => g.comps.OfType<MonoBehaviour>()).Where(b => b.on).ToArray();
			// A Start declared as IEnumerator is only invoked and its enumerator dropped, so its
			// body never runs; Unity runs such a Start as a coroutine.
			foreach (var b in live) if (b.on && !b.started) { b.started = true; Call(b, "Start"); }
			Each(live, "Update");
			// FixedUpdate runs after Update here; in Unity the fixed steps come before Update each
			// frame.
			for (; fixedTime <= now + 1e-6; fixedTime += Time.fixedDeltaTime)
			{
				Time.deltaTime = Time.fixedDeltaTime;
				Each(live, "FixedUpdate");
				Time.deltaTime = 1f / 60;
			}
			foreach (var c in routines.ToArray()) if (!c.done && c.frame < frame && now >= c.wake - 1e-6) Step(c);
			routines.RemoveAll(c => c.done);
			Each(live, "LateUpdate");
			Each(live, "OnRenderObject");
			while (doomed.Count > 0) { var o = doomed[0]; doomed.RemoveAt(0); Kill(o); }
			down.Clear(); up.Clear();
		}
		static void Each(MonoBehaviour[] live, string name) { foreach (var b in live) if (b.on && b.started) Call(b, name); }

		public static void Reset()
		{
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
			objects.Clear(); routines.Clear(); doomed.Clear(); keys.Clear(); held.Clear(); down.Clear(); up.Clear();
			frame = 0; now = fixedTime = 0;
			Time.timeSinceLevelLoad = 0;
			Time.deltaTime = 1f / 60; Time.fixedDeltaTime = 0.02f;
			Cursor.visible = true;
			Application.LastUrl = null; Application.IsQuit = false;
		}

		public static void Set(object target, string field, object value)
		{
			var f = Field(target.GetType(), field);
			var t = f.FieldType;
			if (value != null && !t.IsInstanceOfType(value)) value = t.IsEnum ? Enum.ToObject(t, value) : Convert.ChangeType(value, t);
			f.SetValue(target, value);
		}
		public static T Get<T>(object target, string field) { return (T)Field(target.GetType(), field).GetValue(target); }
		static FieldInfo Field(Type t, string name)
		{
			for (; t != null; t = t.BaseType) { var f = t.GetField(name, All); if (f != null) return f; }
			throw new MissingFieldException(name);
		}

		internal static void Call(object target, string name)
		{
			var t = target.GetType();
			if (!methods.TryGetValue((t, name), out var m))
			{
				for (var s = t; s != null && m == null; s = s.BaseType) m = s.GetMethod(name, All, null, Type.EmptyTypes, null);
				methods[(t, name)] = m;
			}
			try { m?.Invoke(target, null); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static void Step(Coroutine c)
		{
			c.frame = frame;
			c.wake = 0;
			// An exception inside a coroutine ends it and is rethrown to the caller of Frame,
			// where Unity logs it and carries on.
			try { if (!c.e.MoveNext()) c.done = true; }
			catch { c.done = true; throw; }
			// Only WaitForSeconds delays; any other yielded value, even a nested coroutine,
			// resumes on the next frame, unlike Unity, which waits for the nested coroutine to
			// finish.
			if (!c.done && c.e.Current is WaitForSeconds w) c.wake = now + w.seconds;
		}

		internal static void Refresh(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) Refresh(c);
			foreach (var t in g.transform.children.ToArray()) Refresh(t.gameObject);
		}
		internal static void Refresh(Component c)
		{
			if (!(c is MonoBehaviour b)) return;
			bool live = !b.dying && b.go.Live;
			if (live && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (!live) foreach (var r in routines) if (r.owner == b) r.done = true;
			bool want = live && b.isOn && !b.dying && b.go.Live;
			if (want == b.on) return;
			b.on = want;
			Call(b, want ? "OnEnable" : "OnDisable");
		}

		internal static void Kill(Object o)
		{
			if (o.destroyed || o is Transform) return;
			var gs = o is GameObject g ? g.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList() : new List<GameObject>();
			var cs = o is Component c ? new List<Component> { c } : gs.SelectMany(x => x.comps).ToList();
			o.dying = true;
			foreach (var x in gs) x.dying = true;
			foreach (var x in cs) x.dying = true;
			if (o is GameObject g2) Refresh(g2);
			else if (o is Component c2) Refresh(c2);
			foreach (var x in cs) if (x is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
			foreach (var x in cs) x.destroyed = true;
			foreach (var x in gs) { x.destroyed = true; objects.Remove(x); }
			if (o is GameObject g3) g3.transform.parent?.children.Remove(g3.transform);
			if (o is Component c3) c3.gameObject.comps.Remove(c3);
			o.destroyed = true;
		}

		internal static GameObject Clone(GameObject s, Dictionary<object, object> map)
		{
			var g = new GameObject(s.name, s.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { active = s.active };
			map[s] = g;
			map[s.transform] = g.transform;
			foreach (var c in s.comps.Skip(1)) { var d = (Component)Activator.CreateInstance(c.GetType(), true); d.go = g; g.comps.Add(d); map[c] = d; }
			foreach (var ch in s.transform.children) { var t = Clone(ch.gameObject, map).transform; t.p = g.transform; g.transform.children.Add(t); }
			return g;
		}
		internal static void CopyComponent(Component s, Component d, Dictionary<object, object> map)
		{
			if (s is Transform t) ((Transform)d).CopyLocal(t);
			if (s is Behaviour b) ((Behaviour)d).isOn = b.isOn;
			Copy(s, d, map, 0);
			Init(d, 0);
		}
		static void Copy(object s, object d, Dictionary<object, object> map, int depth)
		{
			// For types from Host's own assembly every writable field is copied, private ones
			// without SerializeField included, unlike Unity's Instantiate, which copies only
			// serialized fields.
			for (var t = s.GetType(); !bases.Contains(t); t = t.BaseType)
				foreach (var f in t.GetFields(All))
					if (Serialized(f, t.Assembly == typeof(Host).Assembly))
					{
						var v = Value(f.GetValue(s), map, depth);
						if (v != Skip) f.SetValue(d, v);
					}
		}
		static object Value(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is UnityEventBase) return Activator.CreateInstance(v.GetType(), true);
			if (v is Array a)
			{
				var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map, depth), i);
				return r;
			}
			if (IsList(v.GetType()))
			{
				var r = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in (IList)v) r.Add(Value(x, map, depth));
				return r;
			}
			if (!Plain(v.GetType()) || depth > 7) return Skip;
			var n = Make(v.GetType());
			Copy(v, n, map, depth + 1);
			return n;
		}

		internal static void Init(object o, int depth)
		{
			for (var t = o.GetType(); !bases.Contains(t); t = t.BaseType)
				foreach (var f in t.GetFields(All))
					if (Serialized(f, false))
					{
						var ft = f.FieldType;
						var v = f.GetValue(o);
						if (v == null && ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
						else if (v == null && !ft.IsAbstract && (typeof(UnityEventBase).IsAssignableFrom(ft) || IsList(ft) || Plain(ft))) f.SetValue(o, v = Make(ft));
						if (v != null && depth < 7 && Plain(ft)) Init(v, depth + 1);
					}
		}
		static bool Serialized(FieldInfo f, bool any) { return (any || f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly; }
		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static bool Plain(Type t) { return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t); }
		static object Make(Type t) { return t.GetConstructor(All & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t); }
	}
}
