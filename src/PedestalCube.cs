/*
 * One cube in a pedestal stack. It feeds speed, a random direction, alpha and a texture into its
 * renderer's property block. As alpha goes from 0 to 1, it rises from ground level to its placed
 * position. Pulse scales it around its placed size. Setup must run after the cube is positioned
 * and scaled, because it records both as anchors.
 */
using UnityEngine;

public class PedestalCube : MonoBehaviour {
	[SerializeField]
	protected float speed = 1;
	[SerializeField,Range(0f,1f)]
	protected float alpha = 1f;

	protected Vector3 originPosition;
	protected Vector3 anchorPosition;
	protected Vector3 anchorScale;

	protected Renderer rnd;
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
		rnd = GetComponent<Renderer>();
		block = new MaterialPropertyBlock();
		rnd.GetPropertyBlock(block);

		block.SetFloat("_Speed", speed);
		block.SetVector("_Direction", Random.insideUnitCircle);
		block.SetFloat("_Alpha", alpha);
		rnd.SetPropertyBlock(block);
	}

	protected void Update() {
		block.SetFloat("_Alpha", alpha);
		rnd.SetPropertyBlock(block);

		transform.localPosition = Vector3.Lerp(originPosition, anchorPosition, alpha);
	}

	public void Pulse(float x) {
		// An input of 0.2 makes the cube 1.2 times its anchored size; an input of 0 restores it.
		transform.localScale = anchorScale * (1f + x);
	}

	public void Setup(Texture2D texture) {
		block.SetTexture("_MainTex", texture);
		block.SetFloat("_AspectRatio", 1f * texture.width / texture.height);

		anchorPosition = transform.localPosition;
		// The start point keeps x and z but drops to y 0, so at alpha 0 the cube sits on the
		// parent's base.
		originPosition = new Vector3(anchorPosition.x, 0, anchorPosition.z);
		anchorScale = transform.localScale;
	}
}
