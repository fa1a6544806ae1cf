/*
 * Builds and animates a stack of textured cubes that summarises a tower's events. Each time the
 * tower raises onUpdate, the old cubes are destroyed. One cube is then stacked for each event
 * category set in the tower's Category, sized by that category's share of events and given a
 * texture from the tower's texture list. Each frame, Update pulses the cubes with staggered
 * phases, copies the tower's alpha to them, and tracks whether a player that is not a Bird is
 * within radius.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Experimental.Rendering;
using UnityEngine.Rendering;
using UnityEngine.Events;

public class Pedestal : MonoBehaviour, IPlayerResponsible, IPointCloudLight {
	protected bool enter;
	[SerializeField]
	protected Tower tower;
	[SerializeField,Range(0f,1f)]
	protected float alpha;
	[SerializeField]
	protected PedestalCube prefab;
	[SerializeField]
	protected List<PedestalCube> cubes;
	[SerializeField]
	protected float radius = 1f;
	[SerializeField]
	protected float distance = 10;

	public bool Enter {
		get {
			return enter;
		}
	}

	public CharacterBase Player { get; set; }


	protected void OnEnable() {
		var cats = Enum.GetValues(typeof(SYTAREXEventCategory));



		tower.onUpdate.AddListener(
			delegate (SYTAREXEventData data, TowerUnit unit) {
				Clear();

				var events = tower.Events;

				int count = events.Count;

				//check on all categories - produce more cubes
				var exists = new List<SYTAREXEventCategory>();

				// Checks each single enum value against the tower's Category flags and keeps those
				// that are set.
				foreach (SYTAREXEventCategory ccat in cats) {
					if ((ccat & tower.Category) != 0) {
						exists.Add(ccat);
					}
				}

				int existCount = exists.Count;

				// Up to four categories share a base size of 4; more categories double it to 8.
				float side = existCount <= 4 ? 4f : 8;

				// Pads the list to four entries by repeating categories from the front, and adds
				// their events to count again. For example, with [A,B] the list becomes [A,B,A,B],
				// and count grows by the A and B event counts.
				for (int i = existCount; i < 4; i++) {
					var cat = exists[i - existCount];
					exists.Add(cat);
					var catEvents = events.FindAll(e => (e.Category & cat) != 0);

					count += catEvents.Count;
				}


				float avg = 1f / exists.Count;

				var ancVec = Vector3.zero;

				foreach (SYTAREXEventCategory cat in exists) {
					var catEvents = events.FindAll(e => (e.Category & cat) != 0);

					if (catEvents.Count <= 0) {
						continue;
					}

					// The share is counted against the padded total, so repeated categories each
					// take their own slice.
					float perc = 1f * catEvents.Count / count;

					//generate new cube
					var c = Instantiate(prefab);
					var gobj = c.gameObject;

					gobj.name = string.Format("{0} ({1})", cat, perc);
					gobj.transform.SetParent(transform, false);

					// Moves the share halfway toward an even split. For example, 6 of 10 events
					// with four entries gives 0.6 and an average of 0.25, so 0.425, and a scale of
					// 0.425 × 4 = 1.7.
					perc = Mathf.Lerp(perc, avg, 0.5f);
					gobj.transform.localScale = Vector3.one * perc * side;


					float h = gobj.transform.localScale.y;

					// Half the cube's height puts its centre above the running anchor, so its
					// bottom rests on the cube below. A cube of height 1.7 gets centre y 0.85, and
					// the anchor becomes 1.7.
					var stacked = new Vector3(0, 
						h * 0.5f, 
						0);

					if (cubes.Count > 0) {
						var lasScale = cubes.Last().transform.localScale;
						var curScale = gobj.transform.localScale;

						var diff = lasScale - curScale;

						// Moves the cube sideways at random, within plus or minus half the size
						// difference from the previous cube. The first cube after Clear gets no
						// offset.
						gobj.transform.localPosition = ancVec + stacked + new Vector3(diff.x * UnityEngine.Random.Range(-0.5f,0.5f), 
							0, 
							diff.z * UnityEngine.Random.Range(-0.5f, 0.5f));
					} else {
						gobj.transform.localPosition = ancVec + stacked;
					}

					ancVec = gobj.transform.localPosition + stacked;

					// Prefers a texture chosen by one of this category's events; with none, any
					// texture of the tower is picked.
					var texHaves = catEvents.FindAll(c2 => c2.TextureIndex >= 0).ToList();

					int idx = 0;

					if (texHaves.Count > 0) {
						idx = texHaves.ElementAt(UnityEngine.Random.Range(0, texHaves.Count)).TextureIndex;
					} else {
						idx = UnityEngine.Random.Range(0, tower.Textures.Count);
					}

					var tex = tower.Textures[idx];
					c.Setup(tex);

					cubes.Add(c);
				}


			});
	}

	protected void Clear() {
		foreach (PedestalCube cube in cubes) {
			Destroy(cube.gameObject);
		}
		cubes.Clear();
	}

	protected void Start() {
	}

	protected void Update() {
		// Bird players are never checked for entering.
		if (Player != null && !(Player is Bird)) {
			Detect(Player.transform.position);
		}



		//synchro
		float per = 1f / cubes.Count * 2 / 16;

		for (int i = 0; i < cubes.Count; i++) {
			var cube = cubes[i];

			float time = i * per;

			float scale = PulseHelper.GetPulse(Time.timeSinceLevelLoad,
				time,
				tower.PulseScale,
				tower.PulseSpeed,
				tower.PulseIntensity);

			cube.Pulse(scale);
			cube.Alpha = tower.Alpha;
		}
	}

	protected void Detect(Vector3 world) {
		// OnEnter or OnExit fires only when the inside/outside state changes, and the new state is
		// stored afterwards.
		bool detect = Vector3.Distance(transform.position, world) <= radius;

		if (detect != enter) {
			if (detect) {
				OnEnter();
			} else {
				OnExit();
			}
		}

		enter = detect;
	}

	protected void OnEnter() {

	}

	protected void OnExit() {

	}

	protected void OnDrawGizmos() {
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, radius);
	}

	public Vector3 GetPosition() {
		return transform.position;
	}

	public float GetDistance() {
		return distance;
	}
}
