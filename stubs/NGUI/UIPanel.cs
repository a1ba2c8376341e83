// Stand-in for NGUI's UIPanel: only the members this game's scripts call.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// Clipping area: centre x, y and size z (width), w (height).
	public Vector4 clipRange;

	public Transform cachedTransform
	{
		get { return transform; }
	}

	// The nearest panel on the transform or its parents; none is created here.
	public static UIPanel Find(Transform trans, bool createIfMissing)
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null) return panel;
		}
		return null;
	}
}
