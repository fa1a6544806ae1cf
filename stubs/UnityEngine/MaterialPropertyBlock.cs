// Stand-in for UnityEngine.MaterialPropertyBlock (Unity engine; Unity can't run here). Keeps what is set.
using System.Collections.Generic;

namespace UnityEngine
{
	public class MaterialPropertyBlock
	{
		internal Dictionary<string, object> values = new Dictionary<string, object>();
		T Get<T>(string name) { return values.TryGetValue(name, out object o) && o is T t ? t : default(T); }

		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetVector(string name, Vector4 value) { values[name] = value; }
		/// <summary>
		/// The color is kept as set, while Unity converts it from gamma to linear first in a linear
		/// color space project.
		/// </summary>
		public void SetColor(string name, Color value) { values[name] = (Vector4)value; }
		public void SetTexture(string name, Texture value) { values[name] = value; }
		public void SetMatrix(string name, Matrix4x4 value) { values[name] = value; }
		public void SetBuffer(string name, ComputeBuffer value) { values[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public Vector4 GetVector(string name) { return Get<Vector4>(name); }
		public Texture GetTexture(string name) { return Get<Texture>(name); }
	}
}
