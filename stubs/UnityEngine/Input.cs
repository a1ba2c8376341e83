// Stand-in for the engine's Input: axes, buttons, keys, mouse, touches and acceleration, all set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, Space, Return, Backspace, Menu, UpArrow, DownArrow, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<string, float> lastAxes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		static bool mouse, lastMouse;
		static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition;
		public static Vector3 acceleration;

		/// <summary>Host: holds an axis or button (buttons are axes above 0.5).</summary>
		public static void SetAxis(string name, float value) { axes[name] = value; }
		/// <summary>Host: holds or releases a key.</summary>
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		/// <summary>Host: moves the mouse and holds or releases its left button.</summary>
		public static void SetMouse(Vector3 position, bool down) { mousePosition = position; mouse = down; }
		/// <summary>Host: the touches of this frame.</summary>
		public static void SetTouches(params Touch[] touches) { touchList = touches ?? new Touch[0]; }

		/// <summary>
		/// An axis that was never set reads 0 here, while Unity throws an ArgumentException for an
		/// axis that is not set up.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static bool GetButton(string name) { return GetAxis(name) > 0.5f; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked, so the right and middle buttons never report down or up,
		/// unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !lastMouse; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouse && lastMouse; }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return touchList; } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		internal static void EndFrame()
		{
			lastAxes.Clear();
			foreach (KeyValuePair<string, float> a in axes) lastAxes[a.Key] = a.Value;
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
			lastMouse = mouse;
		}

		internal static void Reset()
		{
			axes.Clear();
			lastAxes.Clear();
			keys.Clear();
			lastKeys.Clear();
			mouse = lastMouse = false;
			touchList = new Touch[0];
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}
}
