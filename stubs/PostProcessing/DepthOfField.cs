// Stand-in for UnityEngine.Rendering.PostProcessing.DepthOfField (Post Processing package).
namespace UnityEngine.Rendering.PostProcessing
{
	public class DepthOfField : PostProcessEffectSettings
	{
		public FloatParameter focusDistance = new FloatParameter { value = 10f };
		public FloatParameter aperture = new FloatParameter { value = 5.6f };
		public FloatParameter focalLength = new FloatParameter { value = 50f };
	}
}
