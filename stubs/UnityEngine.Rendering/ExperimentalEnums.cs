// Stand-in for UnityEngine.Experimental.Rendering's enums DefaultFormat and TextureCreationFlags (Unity engine; Unity can't run here).
namespace UnityEngine.Experimental.Rendering
{
	public enum DefaultFormat { HDR }
	public enum TextureCreationFlags { None }
}
