/*
 * Makes the attached camera render a depth-and-normals texture, both in play mode and in edit
 * mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ShapeCameraController : MonoBehaviour
{
    void Start()
    {
        GetComponent<Camera>().depthTextureMode = DepthTextureMode.DepthNormals;
    }
}
