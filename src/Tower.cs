/*
 * Builds the tower once in Start, over the widest year range and the serialized category, then
 * marks it changeable. Every frame, Update draws all units at the current alpha through the shared
 * MaterialPropertyBlock, so Start must create that block first. Update also finds the unit nearest
 * the Player and raises onUpdateClosest with it. Rebuild runs IRebuild as a coroutine that eases
 * alpha down, calls Build and eases alpha back up, keeping isChangable false meanwhile. Build
 * replaces events, units and adEvent and raises onUpdate once per unit, and GetClosestPoint reads
 * the index that the last Update found.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Stacks one unit per active event and draws them instanced; Rebuild fades out, swaps the events
/// and fades back in.
/// </summary>
public class Tower : MonoBehaviour, IPlayerResponsible {
	public TowerEvent onUpdate;
	public TowerEvent onUpdateClosest;

	[SerializeField]
	protected SYTAREXTimeline timeline;
	[SerializeField]
	protected List<Texture2D> textures;
	[SerializeField]
	protected SYTAREXEventCategory category;
	[SerializeField]
	protected float pulseScale = 0.1f;
	[SerializeField]
	protected float pulseSpeed = 0.5f;
	[SerializeField]
	protected float pulseIntensity = 8f;
	[SerializeField]
	protected float hideDuration = 1f;
	[SerializeField]
	protected float intervalDuration = 0.5f;
	[SerializeField]
	protected float showDuration = 2f;
	[SerializeField]
	protected float unitSize = 1f;
	[SerializeField]
	protected Mesh mesh;
	[SerializeField]
	protected Material material;

	/// <summary>
	/// Fade factor in 0..1, sent to the shader as _Alpha; only IRebuild changes it.
	/// </summary>
	protected float alpha = 1f;
	/// <summary>
	/// False from the moment IRebuild starts until its fade-in ends.
	/// </summary>
	protected bool isChangable;
	protected List<SYTAREXEventData> events = new List<SYTAREXEventData>();
	protected List<TowerUnit> units = new List<TowerUnit>();
	protected SYTAREXEventData adEvent;
	protected int closestIndex = -1;
	protected MaterialPropertyBlock block;
	protected Coroutine rebuild;

	public CharacterBase Player { get; set; }

	public List<SYTAREXEventData> Events {
		get {
			return events;
		}
	}

	public SYTAREXEventCategory Category {
		get {
			return category;
		}
	}

	public List<Texture2D> Textures {
		get {
			return textures;
		}
	}

	public float PulseScale {
		get {
			return pulseScale;
		}
	}

	public float PulseSpeed {
		get {
			return pulseSpeed;
		}
	}

	public float PulseIntensity {
		get {
			return pulseIntensity;
		}
	}

	public float Alpha {
		get {
			return alpha;
		}
	}

	public bool IsChangable {
		get {
			return isChangable;
		}
	}

	public SYTAREXEventData AdEvent {
		get {
			return adEvent;
		}
	}

	public float HideDuration {
		get {
			return hideDuration;
		}
	}

	public float IntervalDuration {
		get {
			return intervalDuration;
		}
	}

	public float ShowDuration {
		get {
			return showDuration;
		}
	}

	protected void Start() {
		block = new MaterialPropertyBlock();
		// int.MinValue and int.MaxValue ask the timeline for the widest possible year range.
		Build(int.MinValue, int.MaxValue, category);
		isChangable = true;
	}

	protected void Update() {
		if (units.Count > 0) {
			block.SetFloat("_Alpha", alpha);
			// The tower's localToWorldMatrix is applied to each unit's local TRS, so moving or
			// scaling the tower moves every instance.
			var matrices = units.Select(u => transform.localToWorldMatrix * Matrix4x4.TRS(u.position, u.rotation, u.scale)).ToArray();
			Graphics.DrawMeshInstanced(mesh, 0, material, matrices, matrices.Length, block);
		}

		int idx = -1;
		float min = float.MaxValue;
		// With no Player the loop never runs, so idx stays -1 and listeners receive null and a
		// default unit.
		for (int i = 0; Player != null && i < units.Count; i++) {
			float d = Vector3.Distance(transform.TransformPoint(units[i].position), Player.transform.position);
			if (d < min) {
				min = d;
				idx = i;
			}
		}

		// GetClosestPoint uses this value, so its answer is always as of the last Update.
		closestIndex = idx;
		// Raised every frame; null when no unit is left.
		onUpdateClosest.Invoke(idx >= 0 ? events[idx] : null, idx >= 0 ? units[idx] : default(TowerUnit));
	}

	public void Rebuild(int yearMin, int yearMax, SYTAREXEventCategory flag) {
		if (rebuild != null) {
			// Stopping the running fade means the new one starts from the current alpha rather
			// than two fades fighting, and isChangable stays false until the new one ends.
			StopCoroutine(rebuild);
		}
		rebuild = StartCoroutine(IRebuild(yearMin, yearMax, flag));
	}

	protected IEnumerator IRebuild(int yearMin, int yearMax, SYTAREXEventCategory flag) {
		isChangable = false;
		while (alpha > 0f) {
			// The step is deltaTime/hideDuration. With hideDuration 1 at 60 fps, alpha drops by
			// about 1/60 per frame and reaches 0 after about 1 s. A hideDuration of 0 makes the
			// step infinite and ends the fade in one frame.
			alpha = Mathf.MoveTowards(alpha, 0f, Time.deltaTime / hideDuration);
			yield return null;
		}
		yield return new WaitForSeconds(intervalDuration);
		// Build runs while alpha is 0, so the swap itself is never drawn visibly.
		Build(yearMin, yearMax, flag);
		while (alpha < 1f) {
			alpha = Mathf.MoveTowards(alpha, 1f, Time.deltaTime / showDuration);
			yield return null;
		}
		isChangable = true;
		rebuild = null;
	}

	protected void Build(int yearMin, int yearMax, SYTAREXEventCategory flag) {
		events = timeline.GetActiveEvents(yearMin, yearMax, flag);
		category = flag;
		// Random pick among the new events, or null when none are active.
		adEvent = events.Count > 0 ? events[Random.Range(0, events.Count)] : null;
		closestIndex = -1;

		units = new List<TowerUnit>();
		for (int i = 0; i < events.Count; i++) {
			float aspect = timeline.Pack.Files[events[i].TextureIndex].AspectRatio;
			var unit = new TowerUnit();
			unit.index = i;
			unit.size = unitSize;
			// Units go up the local y axis with unit i at unitSize*(i+0.5). With unitSize 1 they
			// sit at 0.5, 1.5 and 2.5, and an aspect of 2 makes a unit twice as wide as tall.
			unit.position = new Vector3(0f, unitSize * (i + 0.5f), 0f);
			unit.rotation = Quaternion.identity;
			unit.scale = new Vector3(unitSize * aspect, unitSize, unitSize);
			units.Add(unit);
		}

		// onUpdate fires only after every unit exists, once per event in list order.
		for (int i = 0; i < events.Count; i++) {
			onUpdate.Invoke(events[i], units[i]);
		}
	}

	public Vector3 GetClosestPoint() {
		// Falls back to the tower's own position when the last Update found no closest unit.
		return closestIndex >= 0 ? transform.TransformPoint(units[closestIndex].position) : transform.position;
	}
}
