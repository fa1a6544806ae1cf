// Stand-in for UnityEngine.ComputeBuffer (Unity engine; Unity can't run here). Keeps its data as bytes in CPU memory.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public class ComputeBuffer : IDisposable
	{
		byte[] data;
		public ComputeBuffer(int count, int stride) { this.count = count; data = new byte[count * stride]; }
		public int count { get; private set; }

		// Copies as many bytes as both hold (blittable element types only).
		public void SetData(Array values) { Copy(values, true); }
		public void GetData(Array values) { Copy(values, false); }
		void Copy(Array values, bool toBuffer)
		{
			GCHandle h = GCHandle.Alloc(values, GCHandleType.Pinned);
			try
			{
				int n = Math.Min(data.Length, values.Length * Marshal.SizeOf(values.GetType().GetElementType()));
				if (toBuffer) Marshal.Copy(h.AddrOfPinnedObject(), data, 0, n);
				else Marshal.Copy(data, 0, h.AddrOfPinnedObject(), n);
			}
			finally { h.Free(); }
		}

		public void Release() { data = null; }
		public void Dispose() { Release(); }
	}
}
