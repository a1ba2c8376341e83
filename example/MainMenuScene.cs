using UnityEngine;

// The main menu scene: the objects it holds at its root, and the values its components need.
public static class MainMenuScene
{
	public static void Build()
	{
		SceneDecor.AddToMainMenu();
	}

	public static void RegisterData()
	{
	}
}
