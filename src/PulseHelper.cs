/*
 * A repeating pulse: |sin| peaks once every 1/speed seconds, at offset + 0.5/speed, reaching
 * scale; an intensity above 1 narrows the peaks.
 */
using UnityEngine;

public static class PulseHelper {
	public static float GetPulse(float time, float offset, float scale, float speed, float intensity) {
		return scale * Mathf.Pow(Mathf.Abs(Mathf.Sin((time - offset) * speed * Mathf.PI)), intensity);
	}
}
