/*
 * Each Awake overwrites the static instance, so the latest awoken copy wins.
 */
using UnityEngine;

public class UIControlInPlay : MonoBehaviour
{
	public static UIControlInPlay instance;

	void Awake()
	{
		instance = this;
	}
}
