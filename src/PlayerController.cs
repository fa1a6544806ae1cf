/*
 * Switches play between the human and bird characters. Start activates the human, and
 * ToggleCharacter swaps the active one and raises onChangeCharacter. Every frame the current
 * character is pushed to all IPlayerResponsible components and the generator, while the inactive
 * character is synchronized against the portal position.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

[System.Serializable]
public class PlayerEvent : UnityEngine.Events.UnityEvent<CharacterBase> { }

public class PlayerController : MonoBehaviour, IPlayerInputResponsible
{
	[SerializeField] protected PlayerCamera playerCamera;
	[SerializeField] protected GeneratorController generator;
	[SerializeField] protected Portal portal;
	[SerializeField] protected CharacterBase human;
	[SerializeField] protected CharacterBase bird;
	public CharacterBase Current
	{
		get
		{
			return current;
		}
	}
	[SerializeField] protected CharacterBase current;
	[SerializeField] protected PlayerEvent onChangeCharacter;
	public bool Emittable
	{
		get
		{
			return emittable;
		}
		set
		{
			emittable = value;
		}
	}
	[SerializeField] protected bool emittable = true;
	protected List<IPlayerResponsible> responsables;

	protected void OnEnable()
	{
	}

	protected void Start()
	{
		// Gathered once at Start, so components created later never receive the current character.
		responsables = FindObjectsOfType<MonoBehaviour>().OfType<IPlayerResponsible>().ToList();
		human.Activate();
		bird.Deactivate();
		current = human;
		FeedCharacter();
	}

	protected void FeedCharacter()
	{
		responsables.ForEach(
			r =>
			{
				r.Player = current;
			}
		);

		if (generator != null)
		{
			generator.Character = current;
		}
	}

	protected void Synchronize(float dt)
	{
		if (current == human)
		{
			bird.Synchronize(portal.transform.position, human, dt);
		}
		else
		{
			human.Synchronize(portal.transform.position, bird, dt);
		}
	}

	public void ToggleCharacter()
	{
		if (current == human)
		{
			human.Deactivate();
			bird.Activate();
			current = bird;
		}
		else
		{
			human.Activate();
			bird.Deactivate();
			current = human;
		}

		// Listeners run before FeedCharacter, so at that moment the responsibles still hold the
		// previous character.
		onChangeCharacter.Invoke(current);
		FeedCharacter();
	}

	protected void Update()
	{
		FeedCharacter();
		Synchronize(Time.deltaTime);
	}

	public void OnKeyDown(KeyCode keycode)
	{
		if (!emittable)
		{
			return;
		}

		if (keycode != KeyCode.Space)
		{
			return;
		}

		// Space emits a circle only while emittable is set.
		generator.AddCircle(1.0f, 0.0f);
	}

	public void OnKeyUp(KeyCode keycode)
	{
	}
}
