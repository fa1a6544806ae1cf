// Stand-in for UnityEngine.RectTransform (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta, anchoredPosition;
		internal RectTransform() { }
	}
}
