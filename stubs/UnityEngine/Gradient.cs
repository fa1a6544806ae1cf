// Stand-in for UnityEngine.Gradient (Unity engine; Unity can't run here).
using System;

namespace UnityEngine
{
	[Serializable]
	public class Gradient
	{
		[SerializeField] GradientColorKey[] colors = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		[SerializeField] GradientAlphaKey[] alphas = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			// Any number of keys is kept here, whereas a Unity Gradient holds at most eight color
			// and eight alpha keys.
			colors = (GradientColorKey[])colorKeys.Clone();
			alphas = (GradientAlphaKey[])alphaKeys.Clone();
			Array.Sort(colors, (a, b) => a.time.CompareTo(b.time));
			Array.Sort(alphas, (a, b) => a.time.CompareTo(b.time));
		}

		// Linear between the keys around t, the end keys' values outside them.
		public Color Evaluate(float t)
		{
			float f = Blend(colors.Length, i => colors[i].time, t, out int a, out int b);
			Color c = Color.Lerp(colors[a].color, colors[b].color, f);
			f = Blend(alphas.Length, i => alphas[i].time, t, out a, out b);
			c.a = Mathf.Lerp(alphas[a].alpha, alphas[b].alpha, f);
			return c;
		}
		static float Blend(int n, Func<int, float> time, float t, out int a, out int b)
		{
			b = 0;
			while (b < n && time(b) < t) b++;
			a = Math.Max(b - 1, 0);
			b = Math.Min(b, n - 1);
			return a == b ? 0f : (t - time(a)) / (time(b) - time(a));
		}
	}
}
