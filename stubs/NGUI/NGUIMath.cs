// Stand-in for NGUI's NGUIMath: only the members this game's scripts call.
using System;
using UnityEngine;

public static class NGUIMath
{
	// Moves from toward to as a spring would over deltaTime: the gap shrinks by exp(-strength * deltaTime).
	public static float SpringLerp(float from, float to, float strength, float deltaTime)
	{
		float kept = (float)Math.Exp(-strength * deltaTime);
		return to + (from - to) * kept;
	}

	// Damps velocity over deltaTime (it shrinks by exp(-strength * deltaTime))
	// and returns the distance covered meanwhile.
	public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
	{
		if (strength <= 0f) return velocity * deltaTime;
		float kept = (float)Math.Exp(-strength * deltaTime);
		Vector3 offset = velocity * ((1f - kept) / strength);
		velocity = velocity * kept;
		return offset;
	}
}
