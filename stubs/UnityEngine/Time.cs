// Stand-in for UnityEngine.Time (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; } = 1f / 60;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeSinceLevelLoad { get; internal set; }
	}
}
