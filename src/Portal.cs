/*
 * Tracks each frame whether the player is within radius. On the frame the player leaves, it raises
 * onExit with itself and the player. Open and Close show or hide the opening object.
 */
using UnityEngine;

public class Portal : MonoBehaviour, IPlayerResponsible
{
	[SerializeField] protected float radius = 2.0f;
	[SerializeField] protected GameObject opening;
	public PortalEvent onExit;
	protected bool enter;
	public bool Enter { get { return enter; } }
	public CharacterBase Player { get; set; }

	public void Open()
	{
		opening.SetActive(true);
	}

	public void Close()
	{
		opening.SetActive(false);
	}

	protected void Update()
	{
		if (Player == null)
		{
			return;
		}

		bool detect = Vector3.Distance(transform.position, Player.transform.position) <= radius;
		bool left = enter && !detect;
		enter = detect;
		if (left)
		{
			onExit.Invoke(this, Player);
		}
	}
}
