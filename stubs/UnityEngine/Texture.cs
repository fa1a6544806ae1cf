// Stand-in for UnityEngine.Texture (Unity engine; Unity can't run here). Holds its pixels, row by row from the bottom.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal Color[] pixels;
		protected Texture(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public int width { get; private set; }
		public int height { get; private set; }
		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}
}
