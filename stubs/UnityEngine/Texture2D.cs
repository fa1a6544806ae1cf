// Stand-in for UnityEngine.Texture2D (Unity engine; Unity can't run here). Real pixels kept as Colors.
using UnityEngine.Experimental.Rendering;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		static Texture2D white;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : base(width, height) { this.format = format; }
		public Texture2D(int width, int height, DefaultFormat format, TextureCreationFlags flags)
			: this(width, height, format == DefaultFormat.HDR ? TextureFormat.RGBAHalf : TextureFormat.RGBA32, flags != TextureCreationFlags.None) { }

		public TextureFormat format { get; private set; }

		public static Texture2D whiteTexture
		{
			get
			{
				if (white == null)
				{
					white = new Texture2D(4, 4);
					for (int i = 0; i < 16; i++) white.pixels[i] = Color.white;
				}
				return white;
			}
		}

		// 8-bit formats clamp to 0..1 and keep 256 levels; RGB24 has no alpha.
		public void SetPixel(int x, int y, Color c)
		{
			if (x < 0 || y < 0 || x >= width || y >= height) return;
			if (format == TextureFormat.RGB24 || format == TextureFormat.RGBA32 || format == TextureFormat.ARGB32)
				c = new Color(Q(c.r), Q(c.g), Q(c.b), format == TextureFormat.RGB24 ? 1f : Q(c.a));
			pixels[y * width + x] = c;
		}
		static float Q(float v) { return Mathf.Round(Mathf.Clamp01(v) * 255f) / 255f; }

		public Color GetPixel(int x, int y) { return pixels[Wrap(y, height) * width + Wrap(x, width)]; }
		int Wrap(int i, int n) { return wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(i, 0, n - 1) : ((i % n) + n) % n; }

		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
			float fx = x - x0, fy = y - y0;
			Color b = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
			Color t = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
			return Color.Lerp(b, t, fy);
		}

		/// <summary>
		/// This is empty because SetPixel writes straight into pixels, which GetPixel reads. In
		/// Unity, GetPixel also reads the CPU copy, but the GPU texture changes only after Apply.
		/// </summary>
		public void Apply() { }

		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture rt = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y;
					if (sx >= 0 && sy >= 0 && sx < rt.width && sy < rt.height) SetPixel(destX + x, destY + y, rt.pixels[sy * rt.width + sx]);
				}
		}
	}
}
