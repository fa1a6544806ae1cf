/*
 * Renders a mesh whose per-vertex alpha lives in a GPU buffer written by compute kernels. OnEnable
 * uploads the mesh vertices and a zero-filled alpha buffer. Each frame, when the player is a
 * Human, the Frustum kernel runs with the player's view-projection times this object's transform,
 * and the Circle kernel runs for each CircleGenerator in Generators. Update also fades the overall
 * alpha according to Always and binds the buffer, bounds and alpha to the material. OnDisable
 * releases both buffers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class PerformanceArea : MonoBehaviour, IPlayerResponsible,IGeneratorResponsible {
	[SerializeField,Range(0f, 1f)]
	protected float alpha = 1f;
	[SerializeField]
	protected float radius = 5;
	[SerializeField]
	protected ComputeShader compute;
	[SerializeField]
	protected bool always = false;
	protected Renderer rnd;
	protected MaterialPropertyBlock block;

	protected ComputeBuffer vertexBuffer;
	protected ComputeBuffer alphaBuffer;

	protected Bounds bounds;

	public CharacterBase Player { get; set; }

	public bool Always {
		set {
			always = value;
		}

		get {
			return always;
		}
	}

	public List<GeneratorBase> Generators { get; set; }

	protected void OnEnable() {
		rnd = GetComponent<Renderer>();

		block = new MaterialPropertyBlock();
		rnd.GetPropertyBlock(block);

		var mesh = GetComponent<MeshFilter>().sharedMesh;
		var vertices = mesh.vertices;

		int count = vertices.Length;

		vertexBuffer = new ComputeBuffer(
			count,
			Marshal.SizeOf(typeof(Vector3))
		);
		vertexBuffer.SetData(vertices);

		alphaBuffer = new ComputeBuffer(
			count,
			Marshal.SizeOf(typeof(float))
		);

		// Every vertex starts at alpha zero until a kernel writes the buffer.
		float[] dat = new float[count];

		alphaBuffer.SetData(dat);

		bounds = mesh.bounds;
	}

	protected void Update() {
		if (Player != null) {
			// Generators are processed only for Human players, after the frustum pass.
			if (Player is Human && block != null) {

				var frustum = Player.Frustum;
				block.SetMatrix("_MVP",
					frustum.VP *
					transform.localToWorldMatrix
				);

				Frustum(frustum);

				if (Generators != null) {
					Generators.ForEach(delegate (GeneratorBase gen) {
						Generator(gen);
					});
				}
			}
		}

		var dt = Time.deltaTime;

		// Fades at one unit per second: from 0 it takes one second to reach 1 while Always is set,
		// and one second to return to 0 once it is cleared.
		alpha = Mathf.Clamp01(alpha + dt * 1f * (always ? 1 : -1));

		block.SetBuffer("_AlphaBuffer", alphaBuffer);

		block.SetFloat("_Alpha", alpha);

		block.SetVector("_BBCenter", bounds.center);
		block.SetVector("_BBMin", bounds.min);

		rnd.SetPropertyBlock(block);
	}

	public void Generator(GeneratorBase gen) {
		if (gen is CircleGenerator) {
			Circle(gen as CircleGenerator);
		}
	}

	protected void Frustum(Frustum frustum) {
		// A mesh with no vertices skips the dispatch entirely.
		if (vertexBuffer.count <= 0) {
			return;
		}

		int kernel = compute.FindKernel("Frustum");
		compute.SetBuffer(kernel, "_VertexBuffer", vertexBuffer);
		compute.SetBuffer(kernel, "_AlphaBuffer", alphaBuffer);
		compute.SetInt("_InstancesCount", vertexBuffer.count);

		compute.SetMatrix("_MVP",
			frustum.VP *
			transform.localToWorldMatrix
		);

		compute.SetFloat("_Time", Time.timeSinceLevelLoad);
		compute.SetFloat("_DT", Time.deltaTime);

		
		GPUHelper.Dispatch1D(compute, kernel, vertexBuffer.count);
	}

	protected void Circle(CircleGenerator circle) {
		int kernel = compute.FindKernel("Circle");
		compute.SetBuffer(kernel, "_VertexBuffer", vertexBuffer);
		compute.SetBuffer(kernel, "_AlphaBuffer", alphaBuffer);
		compute.SetInt("_InstancesCount", vertexBuffer.count);



		// The vertex buffer holds mesh-local positions, so the circle centre is moved into this
		// object's local space to match.
		var location = transform.InverseTransformPoint(circle.transform.position);
		compute.SetVector("_CircleCenter", location);

		// Uniform scale 2 turns a radius of 10 into 5.
		float scale = (transform.lossyScale).x;
		compute.SetFloat("_CircleRadius", circle.Radius / scale);
		compute.SetFloat("_CircleWidth", circle.Width / scale);
		GPUHelper.Dispatch1D(compute, kernel, vertexBuffer.count);

	}

	/// <summary>
	/// Distance is measured on the horizontal plane only, but the facing test uses the full,
	/// unnormalised offset. A target 2 units straight ahead scores 2 and passes; one 0.3 units
	/// ahead scores 0.3 and fails.
	/// </summary>
	public bool Detect(Transform tr) {
		var position = tr.position;

		float dx = transform.position.x - position.x;
		float dz = transform.position.z - position.z;

		float distance = Mathf.Sqrt(dx * dx + dz * dz);
		var diff = transform.position - position;

		return distance <= radius && Vector3.Dot(diff, tr.forward) >= 0.5f;
	}

	protected void OnDisable() {
		if (vertexBuffer != null) {
			vertexBuffer.Release();
		}

		if (alphaBuffer != null) {
			alphaBuffer.Release();
		}

		// Nulling the fields keeps a later OnDisable from releasing the same buffers again.
		vertexBuffer = null;
		alphaBuffer = null;
	}

	protected void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, radius * 0.5f);
	}
}
