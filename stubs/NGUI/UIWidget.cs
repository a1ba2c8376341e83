// Stand-in for NGUI's UIWidget: only the members this game's scripts call.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public int width = 100;
	public int height = 100;

	// The widget's opacity is its colour's alpha.
	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}
