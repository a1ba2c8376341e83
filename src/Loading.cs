using UnityEngine;

public class Loading
{
	public static int progress;
	public static bool hasGet100;
	public static bool showTrack;

	public static void loadLevel(string name) { }
}
