// Stand-in for UnityEngine.ComputeShader (Unity engine; Unity can't run here). Keeps what is set and the last dispatch; no kernel runs. With no kernel source, every kernel reports thread groups of 8×8×1.
using System.Collections.Generic;

namespace UnityEngine
{
	public class ComputeShader : Object
	{
		readonly Dictionary<string, int> kernels = new Dictionary<string, int>();
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		T Get<T>(string key) { return values.TryGetValue(key, out object o) && o is T t ? t : default(T); }

		// Stand-in only: the last Dispatch call as { kernel, x, y, z }.
		public int[] LastDispatch { get; private set; }

		public int FindKernel(string name)
		{
			if (!kernels.TryGetValue(name, out int k)) kernels[name] = k = kernels.Count;
			return k;
		}
		public void GetKernelThreadGroupSizes(int kernel, out uint x, out uint y, out uint z) { x = 8; y = 8; z = 1; }
		public void Dispatch(int kernel, int x, int y, int z) { LastDispatch = new[] { kernel, x, y, z }; }

		public void SetInt(string name, int value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetVector(string name, Vector4 value) { values[name] = value; }
		public void SetMatrix(string name, Matrix4x4 value) { values[name] = value; }
		public void SetBuffer(int kernel, string name, ComputeBuffer buffer) { values[kernel + "/" + name] = buffer; }
		public void SetTexture(int kernel, string name, Texture texture) { values[kernel + "/" + name] = texture; }
		public float GetFloat(string name) { return Get<float>(name); }
	}
}
