// Stand-in for UnityEngine.Rendering's enums IndexFormat and ShadowCastingMode (Unity engine; Unity can't run here).
namespace UnityEngine.Rendering
{
	public enum IndexFormat { UInt32 }
	public enum ShadowCastingMode { Off }
}
