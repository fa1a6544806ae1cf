/*
 * Exposes its object's position and a radius set on the component.
 */
using UnityEngine;

public class Path : MonoBehaviour
{
	public Vector3 Current
	{
		get
		{
			return transform.position;
		}
	}
	public float Radius
	{
		get
		{
			return radius;
		}
	}
	[SerializeField] protected float radius = 1f;
}
