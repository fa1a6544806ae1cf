// Stand-in for UnityEngine.Animator: keeps parameters, plays nothing (Unity engine; Unity can't run here).
using System.Collections.Generic;
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public void Update(float deltaTime) { }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out var v) ? v : 0f; }
		public static int StringToHash(string name) { int h = 0; foreach (var ch in name) h = h * 31 + ch; return h; }
	}
}
