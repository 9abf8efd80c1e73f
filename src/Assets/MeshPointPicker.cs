/*
 * Picks random points spread evenly over a mesh surface. The constructor stores running triangle
 * areas and the flattened triangle corners from submesh 0. Get picks a triangle by area, then a
 * point inside it. The mesh needs at least one triangle.
 */
using System;
using UnityEngine;

public class MeshPointPicker {
	public float[] triAreasCumulative;
	public Vector3[] tris;

	public MeshPointPicker(Mesh mesh) {
		int[] ind = mesh.GetIndices(0);
		Vector3[] vert = mesh.vertices;

		triAreasCumulative = new float[ind.Length / 3];
		float cumulativeArea = 0;

		for (int i = 0, j = 0; i < ind.Length; i += 3, j++) {
			var v0 = vert[ind[i]];
			var v1 = vert[ind[i + 1]];
			var v2 = vert[ind[i + 2]];

			var e01 = v1 - v0;
			var e02 = v2 - v0;

			// Triangle areas 2, 3 and 1 become 2, 5 and 6.
			triAreasCumulative[j] = cumulativeArea + Vector3.Cross(e01, e02).magnitude * 0.5f;
			cumulativeArea = triAreasCumulative[j];
		}

		tris = new Vector3[ind.Length];
		for (int i = 0; i < ind.Length; i++) {
			tris[i] = vert[ind[i]];
		}
	}

	public Vector3 Get(System.Random rnd) {
		var totalCumulativeArea = triAreasCumulative[triAreasCumulative.Length - 1];
		float selectedValue = (float)rnd.NextDouble() * totalCumulativeArea;

		// Do binary search over the triangle areas
		int i0 = 0; 
		int i1 = triAreasCumulative.Length;

		// With 2, 5, 6 and a value of 4, the search narrows from [0,3) to [1,3) and then to [1,2),
		// so it picks triangle 1, which covers 2 to 5.
		while (i1 - i0 > 1) {
			var midIndex = (i1 + i0) / 2;
			var midVal = triAreasCumulative[midIndex - 1];

			if (midVal > selectedValue) {
				i1 = midIndex;
			} else {
				i0 = midIndex;
			}
		}

		var v0 = tris[i0 * 3];
		var v1 = tris[i0 * 3 + 1];
		var v2 = tris[i0 * 3 + 2];
		
		var e01 = v1 - v0;
		var e02 = v2 - v0;

		var p = v0 + e01 * (float)rnd.NextDouble() + e02 * (float)rnd.NextDouble();

		var ne0 = v2 - v1;
		var ne1 = p - v1;
		var nc0 = Vector3.Cross(ne0, ne1);
		var nc1 = Vector3.Cross(e01, e02);

		// A point past edge v1–v2 lies in the mirrored half of the parallelogram, and reflecting
		// it brings it back into the triangle.
		if (Vector3.Dot(nc0, nc1) < 0.0f) {
			p = v1 + v2 - p;
		}

		return p;
	}
}
