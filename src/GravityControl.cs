using UnityEngine;

public class GravityControl : MonoBehaviour
{
	public static GravityControl instance;
	public float inputRatio;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}

	// the phone's tilt to the side; GameController.gravityControlCurve turns it into steering
	void Update()
	{
		inputRatio = Mathf.Clamp(Input.acceleration.x, -1, 1);
	}
}
