// Stand-in for the Unity engine: objects, components and transforms, only as far as the demo's scripts and their host use them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class SerializeField : Attribute {
	}

	public class ExecuteInEditMode : Attribute {
	}

	public class Object {
		public virtual string name { get; set; }

		public static T Instantiate<T>(T original) where T : Object {
			// Unlike Unity, which copies a whole object with its components and children, this
			// gives an empty "(Clone)" GameObject for a GameObject and a shallow copy on the same
			// object for a component.
			return (T)(original is GameObject gameObject ? new GameObject(gameObject.name + "(Clone)") : original.MemberwiseClone());
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
		}

		public Transform transform => (Transform)components[0];

		public bool activeSelf { get; private set; } = true;

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component {
			var component = Activator.CreateInstance<T>();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName) {
			foreach (var component in components.ToArray()) {
				var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				method?.Invoke(component, null);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			if (!includeInactive && !gameObject.activeSelf) {
				return new T[0];
			}
			return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>(includeInactive))).ToArray();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Transform parent {
			get;
			// Unlike Unity, which keeps the world position when the parent changes, this leaves
			// the local values as they are.
			set {
				field?.children.Remove(this);
				field = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position => parent == null ? localPosition : parent.TransformPoint(localPosition);

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward {
			get => rotation * Vector3.forward;
			set => rotation = Quaternion.LookRotation(value);
		}

		public Vector3 TransformPoint(Vector3 point) {
			point = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parent == null ? point : parent.TransformPoint(point);
		}
	}
}
