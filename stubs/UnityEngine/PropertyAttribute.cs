// Stand-in for UnityEngine.PropertyAttribute (Unity engine; Unity can't run here).
using System;
namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field, Inherited = true)]
	public abstract class PropertyAttribute : Attribute { }
}
