// Stand-in for UnityEngine.Material (Unity engine; Unity can't run here). Keeps what is set; renders nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		T Get<T>(string name) { return values.TryGetValue(name, out object o) && o is T t ? t : default(T); }

		public Color color { get { return values.ContainsKey("_Color") ? GetColor("_Color") : Color.white; } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public bool SetPass(int pass) { return true; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetInt(string name, int value) { values[name] = (float)value; }
		public void SetVector(string name, Vector4 value) { values[name] = value; }
		public void SetColor(string name, Color value) { values[name] = (Vector4)value; }
		public void SetTexture(string name, Texture value) { values[name] = value; }
		public void SetMatrix(string name, Matrix4x4 value) { values[name] = value; }
		public void SetBuffer(string name, ComputeBuffer value) { values[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public Vector4 GetVector(string name) { return Get<Vector4>(name); }
		public Color GetColor(string name) { return Get<Vector4>(name); }
		public Texture GetTexture(string name) { return Get<Texture>(name); }
		public Matrix4x4 GetMatrix(string name) { return Get<Matrix4x4>(name); }
	}
}
