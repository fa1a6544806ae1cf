// Stand-in for UnityEngine.Rendering.PostProcessing.PostProcessEffectSettings (Post Processing package).
namespace UnityEngine.Rendering.PostProcessing
{
	public class PostProcessEffectSettings : ScriptableObject { }
}
