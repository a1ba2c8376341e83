// Stand-in for NGUI's UIButton: only the members this game's scripts call.
// A disabled button takes no tap: the host checks isEnabled before it sends the click.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}
