// Stand-in for UnityEngine.Rendering.PostProcessing.FloatParameter (Post Processing package).
using System;

namespace UnityEngine.Rendering.PostProcessing
{
	[Serializable]
	public class FloatParameter
	{
		public float value;
	}
}
