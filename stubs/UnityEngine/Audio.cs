// Stand-in for the engine's audio, animation and particles: plain flags, nothing is heard or seen.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Stays true until Stop; Unity clears it when a non-looping clip finishes.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend, Additive }

	public class AnimationState
	{
		public string name;
		public WrapMode wrapMode;
		public float speed = 1;
		public int layer;
		public bool enabled;
		public AnimationBlendMode blendMode;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public WrapMode wrapMode;
		public string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public bool isPlaying { get { return playing != null; } }
		public bool Play() { return Play(playing ?? ""); }
		/// <summary>
		/// Any name succeeds and gains a state; Unity returns false for a missing clip.
		/// </summary>
		public bool Play(string name) { playing = name; this[name].enabled = true; return true; }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { playing = null; }
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
