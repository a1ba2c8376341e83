using UnityEngine;

// The scene components that the scenes hold beside the menus and the race: counters, effects, adjusters and decor.
public static class SceneDecor
{
	public static void AddToMainMenu()
	{
	}

	public static void AddToRacing()
	{
	}

	public static void RegisterData()
	{
	}
}
