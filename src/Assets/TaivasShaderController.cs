/*
 * Each frame, in edit mode too, passes the sun object's world position to the material as
 * lightDir. It does this only while a directional light and a material are assigned.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TaivasShaderController : MonoBehaviour
{

    [SerializeField]
    private Material tgtMaterial;

    [SerializeField]
    private Light currDirectionalLight;

    [SerializeField]
    private Camera cam;

    [SerializeField]
    private Transform sunObj;

    // Update is called once per frame
    void Update()
    {
        if (currDirectionalLight != null && tgtMaterial != null) {
            tgtMaterial.SetVector("lightDir", sunObj.position);
        }
    }
}
