/*
 * Drives one animated character's appearance. OnEnable pushes the animator forward by a random
 * amount and starts a coroutine that picks a new random IdleBlend value every three seconds.
 * Update copies the alpha field into the renderer's _Alpha property each frame.
 */
using UnityEngine;
using System.Collections;
using System;

public class Mob : MonoBehaviour {
	[SerializeField]
	protected Animator animator;
	[SerializeField]
	protected SkinnedMeshRenderer skinnedMeshRenderer;
	[SerializeField,Range(0f,1f)]
	protected float alpha = 1f;
	[SerializeField]
	protected Vector2 durationRange = new Vector2(6f,12f);

	protected MaterialPropertyBlock block;


	public float Alpha {
		set {
			alpha = value;
		}
		get {
			return alpha;
		}
	}

	protected void OnEnable() {
		// A random step of up to ten seconds keeps instances that share one controller out of step
		// with each other.
		animator.Update(UnityEngine.Random.value * 10f);

		block = new MaterialPropertyBlock();
		skinnedMeshRenderer.GetPropertyBlock(block);


		StartCoroutine(IAnimator());
	}

	protected void Update() {
		block.SetFloat("_Alpha", alpha);
		skinnedMeshRenderer.SetPropertyBlock(block);
	}

	protected IEnumerator IAnimator() {
		// Waiting one frame delays the first IdleBlend change until after enabling.
		yield return 0;

		while (true) {
			animator.SetFloat("IdleBlend", UnityEngine.Random.value);
			yield return new WaitForSeconds(3);

		}
	}
}
