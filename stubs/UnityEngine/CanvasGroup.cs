// Stand-in for UnityEngine.CanvasGroup (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;
		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
		public bool interactable = true;
	}
}
