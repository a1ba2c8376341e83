/*
 * Small math helpers: a ground-plane projection dropping y, and a float compare within 0.0001.
 */
using UnityEngine;

public class PublicTools
{
	public static Vector2 vector3ToVector2ExceptY(Vector3 v)
	{
		return new Vector2(v.x, v.z);
	}
	
	public static bool isFloatEqual(float a, float b)
	{
		return Mathf.Abs(a - b) < 0.0001f;
	}
}
