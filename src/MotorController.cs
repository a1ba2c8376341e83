using UnityEngine;

public class MotorController : MonoBehaviour
{
	public bool isAI;
	public bool isCrash;
	public float steer;
	public float accel;
	public bool brake;
	public int currentGear;
	public float speed;
	public float motoMaxSpeed;
	public float currentMaxSpeed;
	public float maxSteerAngle = 30;
	public float steerRatio = 1;
	public Vector3[] mWayPoints;
	public Vector3[] lWayPoints;
	public Vector3[] rWayPoints;
	public int wayPointsCount;
	public bool[] isBendRoad;
	public int currentTargetCursor;
	public int previousTargetCursor;
	public int currentLoadID;
	public int hasPassedLaps;
	public float hasPassedTime;
	public float distance;
	public bool isWrongDirection;
	public AudioSource engineAudio;

	public void init() { }
	public void reset() { }
	public void resetControlData() { }
	public void setAngularDrag() { }
	public void setMassCenter() { }
	public void resetAfterCrash() { }
}
