// Stand-in for UnityEngine.MeshRenderer (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
