/*
 * The base for timeline takes. It snapshots everything under ParentScene.Objects, meaning local
 * transforms, active flags and camera field of view, into a SavedScene, and LoadTransform writes
 * such a snapshot back. The default Setup restores InitialOrientation, while Cleanup and Run do
 * nothing until overridden.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SavedTransform
{
	public Transform Object;

	public Vector3 Position;
	public Quaternion Rotation;
	public Vector3 LocalScale;

	public bool enabled;
}

[System.Serializable]
public class SavedCamera
{
	public Camera camera;
	public float fov;
}

[System.Serializable]
public class SavedScene
{
	public SavedTransform[] Orientations;
	public SavedCamera[] Cameras;
}

public class SceneTake : MonoBehaviour
{
	[SerializeField]
	protected Scene ParentScene;
	
	[SerializeField]
	protected SavedScene InitialOrientation;

	public SavedScene CreateSavedSceneFromCurrentState() {
		List<SavedTransform> transforms = new List<SavedTransform>();
		List<SavedCamera> cameras = new List<SavedCamera>();

		// Passing true includes inactive objects, and the Objects root itself is included because
		// GetComponentsInChildren also returns the caller's own component.
		foreach (var child in ParentScene.Objects.GetComponentsInChildren<Transform>(true)) {
			transforms.Add(CreateSavedTransform(child));
		}

		foreach (var child in ParentScene.Objects.GetComponentsInChildren<Camera>(true)) {
			cameras.Add(CreateSavedCamera(child));
		}

		return new SavedScene {
			Orientations = transforms.ToArray(),
			Cameras = cameras.ToArray(),
		};
	}

	public void LoadTransform(SavedScene orientation) {
		// Entries whose object has been destroyed or left unassigned are skipped, so an old
		// snapshot still loads.
		foreach (var savedTransform in orientation.Orientations) {
			RestoreSavedTransform(savedTransform);
		}
		foreach (var savedCamera in orientation.Cameras) {
			RestoreSavedCamera(savedCamera);
		}
	}

	private static SavedCamera CreateSavedCamera(Camera cam) {
		SavedCamera sc = new SavedCamera();
		sc.camera = cam;
		sc.fov = cam.fieldOfView;
		return sc;
	}

	private static void RestoreSavedCamera(SavedCamera sc) {
		if (sc.camera != null) {
			sc.camera.fieldOfView = sc.fov;
		}
	}

	private static SavedTransform CreateSavedTransform(Transform tf) {
		SavedTransform st = new SavedTransform();
		st.Object = tf;
		st.Position = tf.localPosition;
		st.Rotation = tf.localRotation;
		st.LocalScale = tf.localScale;
		// activeSelf is stored rather than activeInHierarchy, so restoring every object's own flag
		// rebuilds the same hierarchy state.
		st.enabled = tf.gameObject.activeSelf;
		return st;
	}

	private static void RestoreSavedTransform(SavedTransform st) {
		if (st.Object != null) {
			st.Object.localPosition = st.Position;
			st.Object.localRotation = st.Rotation;
			st.Object.localScale = st.LocalScale;
			st.Object.gameObject.SetActive(st.enabled);
		}
	}

	public virtual void Setup()
	{
		LoadTransform(InitialOrientation);
	}

	public virtual void Cleanup()
	{
	}

	public virtual void Run(float t)
	{
	}
}
