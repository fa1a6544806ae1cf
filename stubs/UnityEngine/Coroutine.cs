// Stand-in for UnityEngine.Coroutine (Unity engine; Unity can't run here).
using System.Collections;
namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator e;
		internal MonoBehaviour owner;
		internal int frame;
		internal double wake;
		internal bool done;
		internal Coroutine() { }
	}
}
