/*
 * Base class for the player's characters. Key presses and releases arrive through OnKeyDown and
 * OnKeyUp into a set of held keys. While active, Update moves the character horizontally with W,
 * A, S and D relative to its facing, and Synchronize lets another character trail the active one.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CharacterBase : MonoBehaviour, IPlayerInputResponsible
{
	[SerializeField] protected float speed = 3.0f;
	[SerializeField] protected float ease = 2.0f;
	protected bool active;
	protected HashSet<KeyCode> keys = new HashSet<KeyCode>();

	public Frustum Frustum { get { return new Frustum(Camera.main); } }

	public void Activate()
	{
		active = true;
	}

	public void Deactivate()
	{
		active = false;
	}

	public void OnKeyDown(KeyCode keycode)
	{
		keys.Add(keycode);
	}

	public void OnKeyUp(KeyCode keycode)
	{
		keys.Remove(keycode);
	}

	/// <summary>
	/// Eases toward the portal plus the active character's horizontal offset from it, at its own height.
	/// </summary>
	public void Synchronize(Vector3 portalPosition, CharacterBase active, float dt)
	{
		Vector3 offset = active.transform.position - portalPosition;
		// The portal terms cancel, so the target is the active character's x and z at this
		// character's own height. With ease 2 at 60 fps, about 3% of the gap closes per frame.
		Vector3 target = new Vector3(portalPosition.x + offset.x, transform.position.y, portalPosition.z + offset.z);
		transform.position = Vector3.Lerp(transform.position, target, ease * dt);
	}

	protected void Update()
	{
		if (!active)
		{
			return;
		}

		Vector3 dir = Vector3.zero;
		if (keys.Contains(KeyCode.W)) dir += transform.forward;
		if (keys.Contains(KeyCode.S)) dir -= transform.forward;
		if (keys.Contains(KeyCode.D)) dir += transform.right;
		if (keys.Contains(KeyCode.A)) dir -= transform.right;
		// Flattening and then normalizing keeps diagonal moves at full speed. Opposite keys
		// cancel, and a zero vector stays zero.
		dir.y = 0.0f;
		transform.position += dir.normalized * speed * Time.deltaTime;
	}
}
