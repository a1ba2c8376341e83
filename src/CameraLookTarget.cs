/*
 * Keeps this object cameraLookHeight above its parent every frame to give a raised look-at point;
 * Start places it before the first frame, and a parent is required.
 */
using UnityEngine;

public class CameraLookTarget : MonoBehaviour {
	
    public float cameraLookHeight;
    private Transform myTransform;
    
    void Start()
    {
        myTransform = transform;
        myTransform.position = myTransform.parent.position + Vector3.up * cameraLookHeight;
    }

   

	void Update () {
        myTransform.position = myTransform.parent.position + Vector3.up * cameraLookHeight;
	}
}
