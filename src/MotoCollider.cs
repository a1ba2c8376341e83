using UnityEngine;

public class MotoCollider : MonoBehaviour
{
	public MotorController motoCtrl;
	public bool isInCollision;
}
