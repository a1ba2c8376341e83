using UnityEngine;
using System;

// Counts in seconds on the game's clock: the UTC time at launch plus the time the game has run since
// (Time.realtimeSinceStartup), so that an upgrade completes by itself as the game runs.
public class Timer : MonoBehaviour
{
	public static Timer instance;
	private static long launchTime = -1;

	void Awake()
	{
		instance = this;
		if(launchTime < 0)
		{
			launchTime = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds - (long)Time.realtimeSinceStartup;
		}
	}

	public long StartCountTime()
	{
		return launchTime + (long)Time.realtimeSinceStartup;
	}

	public long GetTimeLeft(long seconds, long start)
	{
		return seconds - (StartCountTime() - start);
	}
}
