// Stand-in for UnityEngine.BoxCollider (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
	}
}
