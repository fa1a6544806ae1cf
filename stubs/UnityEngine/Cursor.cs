// Stand-in for UnityEngine.Cursor (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}
}
