/*
 * A common base for generators, with no members; GeneratorController keeps them in one list.
 */
using UnityEngine;

public abstract class GeneratorBase : MonoBehaviour
{
}
