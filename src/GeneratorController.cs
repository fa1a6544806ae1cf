/*
 * Spawns circle generators at the current character's position. Each frame it hands its list of
 * live generators to every IGeneratorResponsible behaviour in the scene.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class GeneratorController : MonoBehaviour
{
	public CharacterBase Character
	{
		get
		{
			return character;
		}
		set
		{
			character = value;
		}
	}
	protected CharacterBase character;
	protected List<GeneratorBase> generators = new List<GeneratorBase>();

	public void AddCircle(float speed, float radius)
	{
		var circle = new GameObject("Circle").AddComponent<CircleGenerator>();
		// Character must be set before AddCircle is called.
		circle.transform.position = character.transform.position;
		circle.Speed = speed;
		circle.Radius = radius;
		generators.Add(circle);
	}

	protected void Update()
	{
		// Destroyed generators compare equal to null under Unity's equality, so finished circles
		// drop out here.
		generators.RemoveAll(g => g == null);
		foreach (var r in FindObjectsOfType<MonoBehaviour>().OfType<IGeneratorResponsible>())
		{
			r.Generators = generators;
		}
	}
}
