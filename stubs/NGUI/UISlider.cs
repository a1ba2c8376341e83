// Stand-in for NGUI's UISlider: only the members this game's scripts call.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value;
}
