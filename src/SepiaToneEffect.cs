using UnityEngine;


[AddComponentMenu("Image Effects/Sepia Tone")]
[ExecuteInEditMode]
public class SepiaToneEffect : ImageEffectBase {
	// Called by the camera to apply the image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// Applies the base class material to the whole frame in one blit.
		Graphics.Blit (source, destination, material);
	}
}
