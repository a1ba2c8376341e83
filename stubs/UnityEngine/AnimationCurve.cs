// Stand-in for the engine's AnimationCurve, Keyframe and Random: a curve evaluated by straight lines between its keys.
namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (time > keys[i].time) continue;
				float span = keys[i].time - keys[i - 1].time;
				float t = span > 0 ? (time - keys[i - 1].time) / span : 1;
				return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * t;
			}
			return keys[keys.Length - 1].value;
		}
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 1, so every run yields the same sequence; Unity seeds its generator
		/// differently at each start.
		/// </summary>
		static readonly System.Random source = new System.Random(1);
		public static float value { get { return (float)source.NextDouble(); } }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
	}
}
