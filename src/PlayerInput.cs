using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class PlayerInput : MonoBehaviour
{
	protected bool valid;
	protected List<IPlayerInputResponsible> responsibles;
	public bool Valid
	{
		get { return valid; }
		set
		{
			// Keys held as input turns invalid are let go, so nothing walks on under the title or menu.
			if (valid && !value)
			{
				foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
				{
					if (Input.GetKey(key)) responsibles.ForEach(r => r.OnKeyUp(key));
				}
			}
			valid = value;
		}
	}

	protected void Start()
	{
		responsibles = FindObjectsOfType<MonoBehaviour>().OfType<IPlayerInputResponsible>().ToList();
	}

	protected void Update()
	{
		if (!valid)
		{
			return;
		}

		foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
		{
			if (Input.GetKeyDown(key))
			{
				responsibles.ForEach(r => r.OnKeyDown(key));
			}
			if (Input.GetKeyUp(key))
			{
				responsibles.ForEach(r => r.OnKeyUp(key));
			}
		}
	}
}
