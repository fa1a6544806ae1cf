/*
 * Dispatches a compute kernel with enough thread groups to cover the requested size, rounding up:
 * 100 items with a group width of 64 give 2 groups. Dispatch1D uses a height of 1.
 */
using UnityEngine;

public static class GPUHelper {
	public static void Dispatch1D(ComputeShader shader, int kernel, int count) {
		Dispatch2D(shader, kernel, count, 1);
	}

	public static void Dispatch2D(ComputeShader shader, int kernel, int width, int height) {
		uint x, y, z;
		shader.GetKernelThreadGroupSizes(kernel, out x, out y, out z);
		shader.Dispatch(kernel, (width + (int)x - 1) / (int)x, (height + (int)y - 1) / (int)y, 1);
	}
}
