// Stand-in for the Standard Assets' ImageEffects: the distortion call of the twirl and vortex effects.
using UnityEngine;

public static class ImageEffects
{
	// Gives the material the swirl's centre and radius (x, y, radius x, radius y) and its angle in radians,
	// then draws source into destination through it.
	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
		material.SetFloat("_Angle", angle * Mathf.Deg2Rad);
		Graphics.Blit(source, destination, material);
	}
}
