/*
 * A generator whose radius grows by speed units per second and which destroys its own object once
 * the radius passes maxRadius. Starting at radius 0 with speed 1, that takes just over 20 seconds.
 */
using UnityEngine;

public class CircleGenerator : GeneratorBase
{
	public float Radius
	{
		get
		{
			return radius;
		}
		set
		{
			radius = value;
		}
	}
	[SerializeField] protected float radius;
	public float Speed
	{
		get
		{
			return speed;
		}
		set
		{
			speed = value;
		}
	}
	[SerializeField] protected float speed = 1f;
	public float Width
	{
		get
		{
			return width;
		}
	}
	[SerializeField] protected float width = 1f;
	[SerializeField] protected float maxRadius = 20f;

	protected void Update()
	{
		radius += speed * Time.deltaTime;
		if (radius > maxRadius)
		{
			Destroy(gameObject);
		}
	}
}
