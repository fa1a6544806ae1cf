// Stand-in for UnityEngine.ScriptableObject (Unity engine; Unity can't run here).
using System;
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			var o = (ScriptableObject)Activator.CreateInstance(type, true);
			Host.Init(o, 0);
			Host.Call(o, "Awake");
			Host.Call(o, "OnEnable");
			return o;
		}
	}
}
