/*
 * Fades a sibling CanvasGroup's alpha either instantly or over time by coroutine. At most one fade
 * runs at a time: every fade or immediate change first stops the running one, so the latest call
 * wins.
 */
using UnityEngine;
using System.Collections;

public class CanvasGroupFader : MonoBehaviour
{
	protected CanvasGroup group;
	protected Coroutine fading;

	// Fetched on first use, since others may call in before this object's OnEnable.
	protected CanvasGroup Group
	{
		get
		{
			if (group == null)
			{
				group = GetComponent<CanvasGroup>();
			}
			return group;
		}
	}

	public float Alpha { get { return Group.alpha; } set { Group.alpha = value; } }

	protected virtual void OnEnable()
	{
		group = GetComponent<CanvasGroup>();
	}

	public virtual void ShowImmediate()
	{
		Stop();
		Alpha = 1.0f;
	}

	public void HideImmediate()
	{
		Stop();
		Alpha = 0.0f;
	}

	public void FadeIn(float duration, float delay = 0)
	{
		Play(IFade(delay, 1.0f, duration));
	}

	public void FadeOut(float duration, float delay = 0)
	{
		Play(IFade(delay, 0.0f, duration));
	}

	public void FadeInOut(float fadeIn, float hold, float fadeOut)
	{
		Play(IFadeInOut(fadeIn, hold, fadeOut));
	}

	protected void Stop()
	{
		if (fading != null)
		{
			StopCoroutine(fading);
		}
		fading = null;
	}

	protected void Play(IEnumerator routine)
	{
		Stop();
		fading = StartCoroutine(routine);
	}

	protected IEnumerator IFade(float delay, float to, float duration)
	{
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}

		// The start value is read after the delay, so a new fade takes over from wherever an
		// interrupted one left alpha.
		float from = Alpha;
		// A zero duration skips the loop and sets the target at once.
		for (float t = 0; t < duration; t += Time.deltaTime)
		{
			Alpha = Mathf.Lerp(from, to, t / duration);
			yield return null;
		}
		Alpha = to;
	}

	protected IEnumerator IFadeInOut(float fadeIn, float hold, float fadeOut)
	{
		// Both fades are pumped inside this single coroutine, so Stop cancels the whole sequence;
		// hold becomes the second fade's delay.
		IEnumerator e = IFade(0, 1.0f, fadeIn);
		while (e.MoveNext()) yield return e.Current;
		e = IFade(hold, 0.0f, fadeOut);
		while (e.MoveNext()) yield return e.Current;
	}
}
