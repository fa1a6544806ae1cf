// Stand-in for UnityEngine.KeyCode (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public enum KeyCode { Escape, Space, A, D, E, S, W }
}
