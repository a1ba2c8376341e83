/*
 * Exposes the last awoken component through a static field, holding a ten-slot texture array.
 */
using UnityEngine;

public class VersionMgr : MonoBehaviour
{
	public static VersionMgr instance;
	public Texture[] allMotoTex = new Texture[10];

	void Awake()
	{
		instance = this;
	}
}
