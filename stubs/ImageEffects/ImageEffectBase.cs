// Stand-in for the Standard Assets' ImageEffectBase: a camera effect whose material is made from its shader.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;

	Material mMaterial;

	// Without a shader there is nothing to draw with: the effect switches itself off.
	protected virtual void Start()
	{
		if (shader == null) enabled = false;
	}

	// Made from the shader on first use.
	protected Material material
	{
		get
		{
			if (mMaterial == null) mMaterial = new Material(shader);
			return mMaterial;
		}
	}
}
