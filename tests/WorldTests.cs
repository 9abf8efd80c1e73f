/*
 * Checks point picking on a two-triangle mesh, and the light and sky controllers that follow the
 * sun. The triangles have areas 1 and 3, so three quarters of the picked points should fall on the
 * second.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Build;

public class WorldTests {
	static readonly Mesh mesh = new Mesh {
		vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 2, 0), new Vector3(2, 0, 0), new Vector3(5, 0, 0), new Vector3(2, 2, 0) },
		triangles = new[] { 0, 1, 2, 3, 4, 5 },
	};

	/// <summary>
	/// Inside test per triangle, split at x = 1.5: u is x for the first triangle and (x-2)/3 for
	/// the second. A point is on the mesh when u ≥ 0, y ≥ 0 and u + y/2 ≤ 1, within a small
	/// tolerance; (2, 2, 0) gives 0 + 1 and lies on the edge.
	/// </summary>
	static bool OnMesh(Vector3 p) {
		float u = p.x < 1.5f ? p.x : (p.x - 2) / 3;
		return p.z == 0 && u > -1e-5f && p.y > -1e-5f && u + p.y / 2 < 1.00001f;
	}

	[Fact]
	public void SpawnsCopiesAsChildrenOfTheMeshAtPointsOnItsSurface() {
		var source = Add<MeshRenderer>("Mesh");
		source.gameObject.AddComponent<MeshFilter>().sharedMesh = mesh;
		var spawn = new GameObject("Point");
		Add<PointPickerTester>("Tester", "sourceMesh", source, "spawnObj", spawn, "count", 20).gameObject.SendMessage("Start");
		// Skip(1) drops the mesh's own Transform, which comes first.
		var points = source.GetComponentsInChildren<Transform>(true).Skip(1).ToArray();
		Assert.Equal(20, points.Length);
		Assert.All(points, point => Assert.True(OnMesh(point.localPosition), point.localPosition.ToString()));
		Assert.Null(spawn.transform.parent);
	}

	[Fact]
	public void PointsFallOnTheTrianglesInProportionToTheirAreas() {
		var picker = new MeshPointPicker(mesh);
		// The fixed seed keeps the 20000 draws, and so the 0.74–0.76 share, repeatable.
		var rnd = new Random(7);
		var points = Enumerable.Range(0, 20000).Select(i => picker.Get(rnd)).ToArray();
		Assert.All(points, p => Assert.True(OnMesh(p), p.ToString()));
		Assert.InRange(points.Count(p => p.x > 1.5f) / 20000f, 0.74f, 0.76f);
	}

	[Fact]
	public void TheLightFacesFromTheSunTowardThePivotOrElseTheOriginAndNeedsALight() {
		var light = Add<Light>("Light").transform;
		var sun = Child(new GameObject("Objects").transform, "Sun");
		sun.parent.localPosition = new Vector3(0, 5, 0);
		sun.localPosition = new Vector3(0, 5, -10);
		var pivot = new GameObject("Pivot").transform;
		pivot.localPosition = new Vector3(0, 0, 10);
		var rotator = Add<RotateDirectionalLightWithObject>("Rotator", "LightObject", light, "SunObject", sun, "PivotObject", pivot);
		// The sun sits at world (0, 10, -10), so facing the pivot means (0, -10, 20) normalized
		// and facing the origin means (0, -10, 10) normalized.
		rotator.gameObject.SendMessage("Update");
		Near(new Vector3(0, -1, 2) * MathF.Sqrt(0.2f), light.forward);

		Set(rotator, "PivotObject", null);
		rotator.gameObject.SendMessage("Update");
		Near(new Vector3(0, -1, 1) * MathF.Sqrt(0.5f), light.forward);

		Set(rotator, "LightObject", null);
		// With no light, Update only has to not throw.
		rotator.gameObject.SendMessage("Update");
	}

	[Fact]
	public void TheSkyTakesTheSunsPositionAsItsLightDirectionWhileALightIsSet() {
		var sky = new Material();
		var sun = new GameObject("Sun").transform;
		sun.localPosition = new Vector3(1, 2, 3);
		var controller = Add<TaivasShaderController>("Sky", "tgtMaterial", sky, "sunObj", sun);
		controller.gameObject.SendMessage("Update");
		Assert.Equal(default, sky.GetVector("lightDir"));

		Set(controller, "currDirectionalLight", Add<Light>("Light"));
		controller.gameObject.SendMessage("Update");
		Assert.Equal(new Vector4(1, 2, 3, 0), sky.GetVector("lightDir"));
	}
}
