/*
 * A marker attribute with no members, built on Unity's PropertyAttribute.
 */
using UnityEngine;

public class EnumFlagsAttribute : PropertyAttribute
{
}
