/*
 * A Menu whose Toggle hides or shows it by the inherited on flag, raising onHide after every hide.
 */
using UnityEngine.Events;

public class Title : Menu
{
	public UnityEvent onHide;

	public override void ShowImmediate()
	{
		base.ShowImmediate();
		on = true;
		Group.interactable = true;
	}

	public void Toggle()
	{
		if (on)
		{
			Hide();
		}
		else
		{
			Show();
		}
	}

	public override void Hide()
	{
		base.Hide();
		onHide.Invoke();
	}
}
