/*
 * Cross-fades a list of point clouds so that only the one at current ends fully visible. Next
 * advances the index, wrapping to zero after the last, and restarts the fade from the alphas the
 * clouds have now.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using SurfaceSampler;

public class PointCloudController : MonoBehaviour
{
	[SerializeField] protected List<SurfacePointRenderer> clouds;
	[SerializeField] protected int current;
	protected Coroutine fade;

	public void Next(float duration)
	{
		current = (current + 1) % clouds.Count;
		if (fade != null)
		{
			StopCoroutine(fade);
		}
		fade = StartCoroutine(Fade(duration));
	}

	protected IEnumerator Fade(float duration)
	{
		// Starting from the present alphas lets an interrupted fade carry on smoothly. With two
		// clouds at 1 and 0, Next eases them to 0 and 1.
		var from = clouds.Select(c => c.Alpha).ToArray();
		for (float t = 0f; t < duration; t += Time.deltaTime)
		{
			Apply(from, t / duration);
			yield return null;
		}
		Apply(from, 1f);
		fade = null;
	}

	protected void Apply(float[] from, float t)
	{
		for (int i = 0; i < clouds.Count; i++)
		{
			clouds[i].Alpha = Mathf.SmoothStep(from[i], i == current ? 1f : 0f, t);
		}
	}
}
