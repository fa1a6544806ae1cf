// Stand-in for TMPro.TextMeshProUGUI (TextMesh Pro package; Unity can't run here).
using UnityEngine;

namespace TMPro
{
	public class TextMeshProUGUI : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.white;
	}
}
