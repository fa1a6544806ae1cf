// Stand-in for UnityEngine.RenderTexture (Unity engine; Unity can't run here). Holds Color pixels; no GPU writes them.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) : base(width, height) { }
		public static RenderTexture active { get; set; }
		public bool enableRandomWrite { get; set; }
		public bool Create() { return true; }
		public void Release() { }
		// Stand-in only: the pixels, row by row from the bottom, for a test to fill as a kernel would.
	}
}
