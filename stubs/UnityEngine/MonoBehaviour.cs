// Stand-in for UnityEngine.MonoBehaviour (Unity engine; Unity can't run here).
using System.Collections;
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, on, started;
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.Live) { Debug.LogError("Coroutine couldn't be started because " + name + " is inactive"); return null; }
			var c = new Coroutine { e = routine, owner = this };
			Host.Step(c);
			if (!c.done) Host.routines.Add(c);
			return c;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
	}
}
