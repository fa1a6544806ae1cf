// Stand-in for UnityEngine.Input (Unity engine; Unity can't run here); keys come from Host.Press/Release.
namespace UnityEngine
{
	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Host.held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Host.up.Contains(key); }
	}
}
