// Stand-in for UnityEngine.UI.ColorBlock (Unity UI package; Unity can't run here).
using System;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor;
		public Color selectedColor;
	}
}
