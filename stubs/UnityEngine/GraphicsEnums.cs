// Stand-in for UnityEngine's graphics enums TextureFormat, TextureWrapMode, FilterMode, MeshTopology (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public enum TextureFormat { RGB24, RGBA32, ARGB32, RGBAHalf }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum FilterMode { Bilinear }
	public enum MeshTopology { Triangles, Points }
}
