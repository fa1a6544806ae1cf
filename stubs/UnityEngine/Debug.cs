// Stand-in for UnityEngine.Debug, printing to stdout (Unity engine; Unity can't run here).
using System;
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}
}
