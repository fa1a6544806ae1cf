// Stand-in for UnityEngine.Graphics (Unity engine; Unity can't run here). Copies pixels; draws nothing, keeping the last procedural draw's bounds.
using UnityEngine.Rendering;

namespace UnityEngine
{
	public static class Graphics
	{
		public static Bounds LastBounds { get; private set; }

		public static void CopyTexture(Texture src, int srcElement, int srcMip, int srcX, int srcY, int srcWidth, int srcHeight,
			Texture dst, int dstElement, int dstMip, int dstX, int dstY)
		{
			// Ignores element and mip arguments, which Unity uses to pick array slice and mip
			// level.
			for (int y = 0; y < srcHeight; y++)
				for (int x = 0; x < srcWidth; x++)
					dst.pixels[(dstY + y) * dst.width + dstX + x] = src.pixels[(srcY + y) * src.width + srcX + x];
		}

		public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices, int count, MaterialPropertyBlock properties) { }

		public static void DrawProcedural(Material material, Bounds bounds, MeshTopology topology, int vertexCount, int instanceCount,
			Camera camera, MaterialPropertyBlock properties, ShadowCastingMode castShadows, bool receiveShadows, int layer) { LastBounds = bounds; }
	}
}
