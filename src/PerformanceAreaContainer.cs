/*
 * Gathers every PerformanceArea among its children into areas each time it is enabled, replacing
 * whatever list was set before.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PerformanceAreaContainer : MonoBehaviour {
	[SerializeField]
	protected PlayerController player;
	[SerializeField]
	protected List<PerformanceArea> areas;

	protected void OnEnable() {
		areas = GetComponentsInChildren<PerformanceArea>().ToList();
	}

	protected void Start() {

	}
}
