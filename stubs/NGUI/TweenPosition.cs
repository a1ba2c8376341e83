// Stand-in for NGUI's TweenPosition: only the members this game's scripts call.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
}
