// Stand-in for UnityEngine.RangeAttribute (Unity engine; Unity can't run here).
using System;
namespace UnityEngine
{
	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}
