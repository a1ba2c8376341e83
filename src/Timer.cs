using UnityEngine;

public class Timer : MonoBehaviour
{
	public static Timer instance;

	void Awake()
	{
		instance = this;
	}

	public long StartCountTime() { return 0; }
	public long GetTimeLeft(long seconds, long start) { return 0; }
}
