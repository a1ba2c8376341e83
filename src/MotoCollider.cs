using UnityEngine;

public class MotoCollider : MonoBehaviour
{
	[HideInInspector]
	public MotorController motoCtrl;
	public bool isInCollision;
	// a hit harder than this (relative speed, metres per second) throws the rider off
	public float crashVelocity = 10;

	void OnCollisionEnter(Collision collision)
	{
		if(GameController.instance.startRace && !isInCollision && !motoCtrl.isCrash && collision.relativeVelocity.magnitude > crashVelocity)
		{
			isInCollision = true;
			motoCtrl.isCrash = true;
			GetComponent<MotoManager>().crashAnimation(collision.relativeVelocity);
		}
	}
}
