// Stand-in for UnityEngine.UI.Button (Unity UI package; Unity can't run here).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public ColorBlock colors;
		public bool interactable = true;
	}
}
