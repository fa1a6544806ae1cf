// Stand-in for UnityEngine.RenderTexture (Unity engine; Unity can't run here). Keeps its size; no GPU writes it.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) : base(width, height) { }
		public static RenderTexture active { get; set; }
		public bool enableRandomWrite { get; set; }
		public bool Create() { return true; }
	}
}
