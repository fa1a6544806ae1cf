// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
	}
}
