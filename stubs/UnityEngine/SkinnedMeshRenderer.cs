// Stand-in for UnityEngine.SkinnedMeshRenderer (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
