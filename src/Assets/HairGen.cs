/*
 * A component that only holds a serialized source mesh and does nothing with it.
 */
using UnityEngine;

public class HairGen : MonoBehaviour {
		[SerializeField]
		private Mesh sourceMesh;
}
