// Stand-in for NGUI's UICamera: only the members this game's scripts call.
// The host fills the static state before it sends a touch's messages.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta,
	}

	// One touch (or the mouse): where it is on the screen and whether its release still counts as a click.
	public class MouseOrTouch
	{
		public Vector2 pos;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public static Camera currentCamera;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static RaycastHit lastHit;
}
