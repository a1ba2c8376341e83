using UnityEngine;

public class Shadow : MonoBehaviour
{
	public static Shadow instance;

	void Awake()
	{
		instance = this;
	}
}
