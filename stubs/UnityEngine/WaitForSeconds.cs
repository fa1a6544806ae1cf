// Stand-in for UnityEngine.WaitForSeconds (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
