// Stand-in for UnityEngine.SerializeField (Unity engine; Unity can't run here).
using System;
namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
