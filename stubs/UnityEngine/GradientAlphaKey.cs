// Stand-in for UnityEngine.GradientAlphaKey (Unity engine; Unity can't run here).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}
}
