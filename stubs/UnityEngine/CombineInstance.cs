// Stand-in for UnityEngine.CombineInstance (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}
}
