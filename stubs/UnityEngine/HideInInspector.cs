// Stand-in for UnityEngine.HideInInspector (Unity engine; Unity can't run here).
using System;
namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
