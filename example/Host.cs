using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

// Does the engine's part for the start and the tests: registers the scenes and what they hold, runs frames at a
// fixed step, prints the log as it comes and carries out the player's commands.
public static class Host
{
	public const float FrameTime = 1f / 30f;
	// the frames a command runs, so that what it started has settled (a list laid out and centred) before the next one
	public const float SettleTime = 0.1f;
	public const string MainMenu = "MainMenu";
	public const string Racing = "Racing";
	static TextWriter output;

	public static void Setup(TextWriter writer, bool android, string prefsPath)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		JavaSide.Reset();
		Debug.entries.Clear();
		output = writer;
		Debug.logged -= Print;
		Debug.logged += Print;
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		PlayerPrefs.path = prefsPath;
		Engine.RegisterScene(MainMenu, MainMenuScene.Build);
		Engine.RegisterScene(Racing, RacingScene.Build);
		MainMenuScene.RegisterData();
		RacingScene.RegisterData();
		PhoneData.RegisterData();
		SceneDecor.RegisterData();
		Engine.LoadScene(MainMenu);
		Engine.Step(FrameTime);
	}

	static void Print(LogType type, string text)
	{
		if (output == null) return;
		switch (type)
		{
			case LogType.Log: output.WriteLine(text); break;
			case LogType.Warning: output.WriteLine("Warning: " + text); break;
			default: output.WriteLine(type + ": " + text); break;
		}
	}

	/// <summary>Reads commands until quit, the application quitting or the end of input.</summary>
	public static void Run(TextReader input)
	{
		string line;
		while (!Engine.quitting && (line = input.ReadLine()) != null)
		{
			if (!Execute(line)) break;
		}
		PlayerPrefs.Save();
	}

	/// <summary>Carries out one command; false for quit.</summary>
	public static bool Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "tap": Notify(arg, "OnClick", null); break;
			case "press": Press(arg, true); break;
			case "release": Press(arg, false); break;
			case "key": Key(arg); break;
			case "tilt": Input.acceleration = new Vector3(Number(arg), 0, 0); Settle(); break;
			case "scroll": Scroll((int)Number(arg)); break;
			case "wait": Engine.Run(Number(arg), FrameTime); break;
			case "screen": Screen(); break;
			case "quit": return false;
			default: output.WriteLine("unknown command: " + words[0] + " (tap, press, release, key, tilt, scroll, wait, screen, quit)"); break;
		}
		return !Engine.quitting;
	}

	static float Number(string s)
	{
		float f;
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0;
	}

	static IEnumerable<GameObject> Active()
	{
		foreach (GameObject root in Engine.Roots())
			foreach (Transform t in root.GetComponentsInChildren<Transform>())
				yield return t.gameObject;
	}

	/// <summary>Sends an NGUI event to the active object of that name, as NGUI's camera would; a disabled button takes none.</summary>
	static void Notify(string name, string message, object value)
	{
		GameObject target = Active().LastOrDefault(g => g.name == name);
		if (target == null) { output.WriteLine("no active object named " + name); return; }
		UIButton button = target.GetComponents<UIButton>().FirstOrDefault();
		if (button != null && (!button.isEnabled || !button.enabled)) { output.WriteLine(name + " is disabled"); return; }
		target.SendMessage(message, value);
		Settle();
	}

	/// <summary>On the phone, objects that read Input's touches get a finger: on a GUITexture Button at its place,
	/// dragging sideways on the garage's turntable; others get NGUI's onPress.</summary>
	static void Press(string name, bool down)
	{
		GameObject target = Active().LastOrDefault(g => g.name == name);
		bool button = target != null && target.GetComponents<Button>().Any();
		if (Application.platform != RuntimePlatform.Android || target == null || !(button || target.GetComponents<MotoShowPlatform>().Any()))
		{
			Notify(name, "OnPress", down);
			return;
		}
		Touch touch = new Touch();
		if (button)
		{
			Rect inset = target.GetComponent<GUITexture>().pixelInset;
			Vector3 p = target.transform.position;
			touch.position = new Vector2(p.x * UnityEngine.Screen.width + inset.x + inset.width / 2, p.y * UnityEngine.Screen.height + inset.y + inset.height / 2);
		}
		else touch.deltaPosition = new Vector2(-20, 0);
		touch.phase = !down ? TouchPhase.Ended : button ? TouchPhase.Began : TouchPhase.Moved;
		Input.SetTouches(touch);
		Engine.Step(FrameTime);
		if (!down) Input.SetTouches();
		else if (button) { touch.phase = TouchPhase.Stationary; Input.SetTouches(touch); }
		Settle();
	}

	static void Settle()
	{
		Engine.Run(SettleTime, FrameTime);
	}

	static void Key(string arg)
	{
		string[] parts = arg.Split(' ');
		float value = parts.Length > 1 ? Number(parts[1]) : 1;
		if (parts[0] == "Escape") Input.SetKey(KeyCode.Escape, value > 0.5f);
		else Input.SetAxis(parts[0], value);
		Settle();
	}

	/// <summary>Drags the visible scroll list so that item n is centred (the scene's grid lays the items out itemDist apart).</summary>
	static void Scroll(int n)
	{
		MyScrollView list = Active().SelectMany(g => g.GetComponents<MyScrollView>()).LastOrDefault(s => s.scrollItems.Length > 0);
		if (list == null) { output.WriteLine("no scroll list on the screen"); return; }
		if (n < 0 || n >= list.scrollItems.Length) { output.WriteLine("the list has items 0 to " + (list.scrollItems.Length - 1)); return; }
		Camera cam = list.myCamera;
		Vector3 middle = list.MiddleObj != null ? cam.WorldToScreenPoint(list.MiddleObj.transform.position) : new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0);
		Vector3 item = cam.WorldToScreenPoint(list.scrollItems[n].transform.position);
		Vector3 offset = cam.ScreenToWorldPoint(middle) - cam.ScreenToWorldPoint(item);
		Transform grid = list.scrollItems[n].transform.parent;
		grid.position += list.scrollDirct == 0 ? new Vector3(offset.x, 0, 0) : new Vector3(0, offset.y, 0);
		Settle();
	}

	/// <summary>Prints the active labels with their text, and the active objects that take a tap or a press
	/// (an enabled button, a listener's handler, the joystick); a disabled button is left out.</summary>
	static void Screen()
	{
		foreach (GameObject g in Active())
		{
			foreach (UILabel label in g.GetComponents<UILabel>())
				if (label.enabled) output.WriteLine("label " + g.name + ": " + label.text.Replace("\n", "\\n"));
			UIButton button = g.GetComponents<UIButton>().FirstOrDefault();
			bool takesInput = g.GetComponents<UIEventListener>().Any(l => l.onClick != null || l.onPress != null) || g.GetComponents<UIDragButtonSpring>().Any();
			if (button != null ? button.enabled && button.isEnabled : takesInput) output.WriteLine("button " + g.name);
			foreach (GUIText text in g.GetComponents<GUIText>())
				if (text.enabled) output.WriteLine("text " + g.name + ": " + text.text);
		}
	}
}
