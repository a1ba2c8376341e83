/*
 * Loads a scene by name after resetting progress; showTrack is true only for "Racing".
 */
using UnityEngine;

public class Loading
{
	public static int progress;
	public static bool hasGet100;
	public static bool showTrack;

	public static void loadLevel(string name)
	{
		progress = 0;
		hasGet100 = false;
		showTrack = name == "Racing";
		Application.LoadLevel(name);
	}
}
