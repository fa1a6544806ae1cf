// Stand-in for UnityEngine.Application (Unity engine; Unity can't run here).
using System;
namespace UnityEngine
{
	public static class Application
	{
		public static string LastUrl { get; internal set; }
		public static bool IsQuit { get; internal set; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); LastUrl = url; }
		public static void Quit() { IsQuit = true; }
	}
}
