/*
 * Reports whether a world point lies inside a box of the given size centred on this object. It
 * raises onEnter or onLeave only when that state changes, so callers may pass a position every
 * frame.
 */
using UnityEngine;
using UnityEngine.Events;

public class Area : MonoBehaviour
{
	[SerializeField] protected Vector3 size = Vector3.one;
	public UnityEvent onEnter;
	public UnityEvent onLeave;
	protected bool isEnter;
	public bool IsEnter { get { return isEnter; } }

	public void Detect(Vector3 world)
	{
		bool inside = new Bounds(transform.position, size).Contains(world);
		// E.g. with size (8, 4, 8) at the origin, walking from z = 0 to z = 5 raises onLeave once,
		// at the frame that crosses z = 4.
		if (inside == isEnter)
		{
			return;
		}

		isEnter = inside;
		(inside ? onEnter : onLeave).Invoke();
	}
}
