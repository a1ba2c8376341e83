// Stand-in for the engine's Application and Screen: the platform set by the host, Quit, LoadLevel through the host's scene builders.
namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get { return Engine.loadedScene; } }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			PlayerPrefs.Save();
			Engine.quitting = true;
		}

		/// <summary>Loads the scene at the end of this frame, as the engine does.</summary>
		public static void LoadLevel(string name) { Engine.RequestScene(name); }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}
}
