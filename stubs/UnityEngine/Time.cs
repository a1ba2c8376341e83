// Stand-in for the engine's Time: the player loop's own clock.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
		/// <summary>
		/// Advances only through BeginFrame, unlike Unity's, which follows the real clock.
		/// </summary>
		public static float realtimeSinceStartup;
		static float scale = 1;
		public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }

		internal static void BeginFrame(float dt)
		{
			deltaTime = dt * scale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}

		internal static void Reset()
		{
			deltaTime = 0;
			time = 0;
			realtimeSinceStartup = 0;
			scale = 1;
		}
	}
}
