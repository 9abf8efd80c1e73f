/*
 * Cubic moves from one vector toward another by k³, with k being t/duration clamped to 0–1; Lerp
 * blends colours per channel, with t clamped.
 */
using UnityEngine;

public static class Curves {
	public static Vector3 Cubic(Vector3 from, Vector3 to, float t, float duration) {
		float k = Mathf.Clamp01(t / duration);
		return from + (to - from) * (k * k * k);
	}

	public static Color Lerp(Color a, Color b, float t) {
		t = Mathf.Clamp01(t);
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
}
