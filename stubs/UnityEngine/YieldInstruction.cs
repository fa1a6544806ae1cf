// Stand-in for UnityEngine.YieldInstruction (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
