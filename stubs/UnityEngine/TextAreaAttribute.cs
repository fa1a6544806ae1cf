// Stand-in for UnityEngine.TextAreaAttribute (Unity engine; Unity can't run here).
using System;
namespace UnityEngine
{
	public sealed class TextAreaAttribute : PropertyAttribute
	{
		public readonly int minLines, maxLines;
		public TextAreaAttribute() : this(3, 3) { }
		public TextAreaAttribute(int minLines, int maxLines) { this.minLines = minLines; this.maxLines = maxLines; }
	}
}
