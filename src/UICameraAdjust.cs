/*
 * Sets the camera aspect from its viewport rect scaled to an 800x480 reference; a full rect gives
 * 800/480.
 */
using UnityEngine;

public class UICameraAdjust : MonoBehaviour {
	private float standard_height = 480;
	private float standard_width = 800;
	
    void Start()
    {	
		float new_width = camera.rect.width;
		float new_height = camera.rect.height;
	
		camera.aspect = (new_width * standard_width) / (new_height * standard_height);

        GameFuncShow.Instance.GameShowUpdate();
    }
}
