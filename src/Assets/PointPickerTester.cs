/*
 * Spawns count copies of spawnObj at random surface points of the mesh. Each copy is parented to
 * the mesh before its position is set, so the mesh-space point applies as a local offset.
 */
using System;
using UnityEngine;

public class PointPickerTester : MonoBehaviour {
	[SerializeField]
	private MeshRenderer sourceMesh;
	[SerializeField]
	private GameObject spawnObj;
	[SerializeField]
	private int count = 100;

	private void Start() {
		MeshPointPicker picker = new MeshPointPicker(sourceMesh.GetComponent<MeshFilter>().sharedMesh);
		System.Random rnd = new System.Random();

		for (int i = 0; i < count; i++) {
			GameObject point = Instantiate(spawnObj);
			point.transform.parent = sourceMesh.transform;
			point.transform.localPosition = picker.Get(rnd);
		}
	}
}
