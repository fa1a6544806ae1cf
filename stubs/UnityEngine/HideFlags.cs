// Stand-in for UnityEngine.HideFlags (Unity engine; Unity can't run here).
namespace UnityEngine
{
	[System.Flags]
	public enum HideFlags { DontSave = 52, HideAndDontSave = 61 }
}
