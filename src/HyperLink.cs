/*
 * A spot that counts as entered only while the player is the Human and within radius. The type
 * test also makes a null Player read as not entered.
 */
using UnityEngine;

public class HyperLink : MonoBehaviour, IPlayerResponsible
{
	[SerializeField] protected float radius = 2.0f;
	public CharacterBase Player { get; set; }

	public bool Enter
	{
		get { return Player is Human && Vector3.Distance(transform.position, Player.transform.position) <= radius; }
	}
}
