// Stand-in for UnityEngine.MeshFilter (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
	}
}
