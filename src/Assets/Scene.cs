/*
 * Data holders for a scene: its controlled transforms and the Objects root that takes snapshot.
 */
using UnityEngine;

[System.Serializable]
public class ControlledObject
{
	public Transform Object;
}

public class Scene : MonoBehaviour
{
		[SerializeField]
		private ControlledObject[] ControlledObjects;

		[SerializeField]
		public Transform Objects;
}
