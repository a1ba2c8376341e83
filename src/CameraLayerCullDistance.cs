/*
 * Applies the inspector's per-layer cull distances to this object's camera once at start.
 */
using UnityEngine;

public class CameraLayerCullDistance : MonoBehaviour
{
    public float[] layerCullDis;
    void Start()
    {

        camera.layerCullDistances = layerCullDis;
    }
}
