using UnityEngine;

// What the scenes give the phone side: the ad and payment components' values.
public static class PhoneData
{
	public static void RegisterData()
	{
	}
}
