using UnityEngine;

// The race scene ("Racing"): the objects it holds at its root, and the values its components need.
public static class RacingScene
{
	public static void Build()
	{
		SceneDecor.AddToRacing();
	}

	public static void RegisterData()
	{
	}
}
