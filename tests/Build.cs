/*
 * Helpers for the tests, which run one at a time because they share static state such as
 * Application.isPlaying and GL.lastPrimitive. Add makes a named object with one component and
 * assigns its fields from name/value pairs through Set, which looks each field up on the runtime
 * type. Near passes vectors less than 0.001 apart.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Build {
	public static T Add<T>(string name, params object[] fields) where T : Component {
		var component = new GameObject(name).AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2) {
			Set(component, (string)fields[i], fields[i + 1]);
		}
		return component;
	}

	public static void Set(object target, string field, object value) {
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	public static Transform Child(Transform parent, string name) {
		var child = new GameObject(name).transform;
		child.parent = parent;
		return child;
	}

	public static void Near(Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");
	}

	public static Vector3 Uniform(float s) {
		return new Vector3(s, s, s);
	}
}
