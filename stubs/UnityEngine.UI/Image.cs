// Stand-in for UnityEngine.UI.Image (Unity UI package; Unity can't run here).
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
	}
}
