/*
 * Eases the camera toward the player while controllable, otherwise toward a fixed anchor, matching
 * both position and rotation. With no target it stays put.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour, IPlayerResponsible
{
	[SerializeField] protected Transform anchor;
	[SerializeField] protected bool controllable = true;
	[SerializeField] protected float ease = 5.0f;
	public CharacterBase Player { get; set; }
	public Transform Anchor { get { return anchor; } set { anchor = value; } }
	public bool Controllable { get { return controllable; } set { controllable = value; } }

	/// <summary>
	/// LateUpdate runs after the characters' Update, so the camera follows this frame's position;
	/// ease 5 at 60 fps closes about 8% of the gap per frame.
	/// </summary>
	protected void LateUpdate()
	{
		Transform target = controllable ? (Player == null ? null : Player.transform) : anchor;
		if (target == null)
		{
			return;
		}

		float t = ease * Time.deltaTime;
		transform.position = Vector3.Lerp(transform.position, target.position, t);
		transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, t);
	}
}
