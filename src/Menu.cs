/*
 * A fader that also tracks whether it is meant to be up. On and interactivity switch at once while
 * alpha follows over duration, and OnShown fires as showing starts.
 */
using UnityEngine;
using UnityEngine.Events;

public class Menu : CanvasGroupFader
{
	[SerializeField] protected float duration = 0.5f;
	protected bool on;
	public UnityEvent OnShown;
	public bool On { get { return on; } }

	public void Show()
	{
		on = true;
		Group.interactable = true;
		FadeIn(duration);
		OnShown.Invoke();
	}

	public virtual void Hide()
	{
		on = false;
		Group.interactable = false;
		FadeOut(duration);
	}
}
