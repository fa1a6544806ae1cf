// Stand-in for UnityEngine.GradientUsageAttribute (Unity engine; Unity can't run here).
using System;
namespace UnityEngine
{
	public sealed class GradientUsageAttribute : PropertyAttribute
	{
		public readonly bool hdr;
		public GradientUsageAttribute(bool hdr) { this.hdr = hdr; }
	}
}
