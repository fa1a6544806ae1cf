// Stand-in for UnityEngine.Rendering.PostProcessing.PostProcessProfile (Post Processing package).
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
	public class PostProcessProfile : ScriptableObject
	{
		public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

		public T AddSettings<T>() where T : PostProcessEffectSettings
		{
			// Accepts duplicate types; the package's AddSettings throws for those.
			T s = CreateInstance<T>();
			settings.Add(s);
			return s;
		}

		public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
		{
			foreach (PostProcessEffectSettings s in settings)
				if (s is T t) { outSetting = t; return true; }
			outSetting = null;
			return false;
		}
	}
}
