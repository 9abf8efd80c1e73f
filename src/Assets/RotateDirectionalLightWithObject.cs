/*
 * Each frame, in edit mode too, aims LightObject from the sun toward the pivot. Without a pivot it
 * aims toward the world origin, and without a light or a sun it does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotateDirectionalLightWithObject : MonoBehaviour
{
    [SerializeField]
    private Transform LightObject;

    [SerializeField]
    private Transform SunObject;

		[SerializeField]
		private Transform PivotObject;

    // Update is called once per frame
    private void Update()
    {
				if (LightObject != null && SunObject != null && PivotObject != null) {
					LightObject.forward = PivotObject.position - SunObject.position;
				} else if (LightObject != null && SunObject != null) {
					LightObject.forward = -SunObject.position;
				}
    }
}
