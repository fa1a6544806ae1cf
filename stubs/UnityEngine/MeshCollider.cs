// Stand-in for UnityEngine.MeshCollider (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		[SerializeField] Mesh m_Mesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
	}
}
