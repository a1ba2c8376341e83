/*
 * Applies a twirl distortion to every camera frame through ImageEffects.RenderDistortion, passing
 * this component's angle, center and radius together with the base material.
 */
using UnityEngine;


[AddComponentMenu ("Image Effects/Twirl")]
[ExecuteInEditMode]
public class TwirlEffect : ImageEffectBase {	
	public Vector2 radius = new Vector2(0.3f,0.3f);
	public float angle = 50;
	public Vector2 center = new Vector2(.5f,.5f);
	
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
}
