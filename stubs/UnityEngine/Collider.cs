// Stand-in for UnityEngine.Collider (Unity engine; Unity can't run here). No physics runs.
namespace UnityEngine
{
	public class Collider : Component
	{
	}
}
