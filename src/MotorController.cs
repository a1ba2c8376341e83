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

	// the moto (index in MotoData.allMoto) and its level, set by SceneLoader
	public int motoID;
	public int motoLevel = 1;
	public float reverseMaxSpeed = 20;
	// braking above this speed leaves brake marks and dust
	public float brakeMarkSpeed = 30;

	// speed is shown as speed × 1.5 km/h: this turns it into metres per second
	const float speedToVelocity = 1.5f / 3.6f;

	Transform myTransform;
	Rigidbody myRigidbody;
	float speedUpRate;
	float brakeRate;
	Vector3 originPos;
	Vector3 originAngle;
	// the length of road from the start to the previous waypoint
	float passedLength;

	public void init()
	{
		myTransform = transform;
		myRigidbody = rigidbody;
		originPos = myTransform.position;
		originAngle = myTransform.eulerAngles;

		// from 0 to top speed in the moto's seconds; from top speed to a stop within its brake distance (v² / 2d)
		motoMaxSpeed = MotoData.getCurrentMotoValue(motoID, 0, motoLevel);
		speedUpRate = motoMaxSpeed / MotoData.getCurrentMotoValue(motoID, 1, motoLevel);
		float velocity = motoMaxSpeed * speedToVelocity;
		brakeRate = velocity * velocity / (2 * MotoData.getCurrentMotoValue(motoID, 3, motoLevel)) / speedToVelocity;
		reset();
	}

	public void reset()
	{
		myTransform.position = originPos;
		myTransform.eulerAngles = originAngle;
		myRigidbody.velocity = Vector3.zero;
		resetControlData();
		isCrash = false;
		currentGear = 0;
		currentMaxSpeed = motoMaxSpeed;
		currentTargetCursor = 1;
		previousTargetCursor = 0;
		hasPassedLaps = 0;
		hasPassedTime = 0;
		passedLength = 0;
		distance = 0;
		isWrongDirection = false;
	}

	public void resetControlData()
	{
		steer = 0;
		accel = 0;
		brake = false;
		speed = 0;
	}

	public void setAngularDrag()
	{
		myRigidbody.angularDrag = isCrash ? 0.05f : 5f;
	}

	public void setMassCenter()
	{
		myRigidbody.centerOfMass = isCrash ? Vector3.zero : new Vector3(0, -0.5f, 0);
	}

	// back on the road where the crash was, facing the next waypoint
	public void resetAfterCrash()
	{
		Vector3 from = mWayPoints[previousTargetCursor];
		Vector3 to = mWayPoints[currentTargetCursor];
		myTransform.position = Vector3.Lerp(from, to, Vector3.Dot(myTransform.position - from, to - from) / (to - from).sqrMagnitude);
		myTransform.LookAt(to);
		myRigidbody.velocity = Vector3.zero;
		resetControlData();
	}

	void FixedUpdate()
	{
		if(!GameController.instance.startRace)
		{
			return;
		}
		float dt = Time.deltaTime;

		// the gear follows the throttle once the bike has stopped: forward, or reverse
		if(speed < 0.5f && accel != 0)
		{
			currentGear = accel > 0 ? 1 : -1;
		}
		if(brake || accel * currentGear < 0)
		{
			speed = Mathf.MoveTowards(speed, 0, brakeRate * dt);
		}
		else
		{
			float wantedSpeed = Mathf.Abs(accel) * (currentGear > 0 ? currentMaxSpeed : reverseMaxSpeed);
			speed = Mathf.MoveTowards(speed, wantedSpeed, (speed < wantedSpeed ? speedUpRate : speedUpRate * 0.5f) * dt);
		}

		// the bike rides on the road's level and only turns about y: steer turns it (full steer: maxSteerAngle × 4
		// degrees a second), less when it barely moves
		Vector3 pos = myTransform.position;
		myTransform.position = new Vector3(pos.x, mWayPoints[previousTargetCursor].y, pos.z);
		myTransform.eulerAngles = new Vector3(0, myTransform.eulerAngles.y + steer * maxSteerAngle * 4 * Mathf.Clamp01(speed / 10) * currentGear * dt, 0);
		myRigidbody.velocity = myTransform.forward * (speed * currentGear * speedToVelocity);

		if(hasPassedLaps < GlobalData.laps || GlobalData.currentPlayMethod == PlayMethod.KnockOut)
		{
			hasPassedTime += dt;
		}
		updateCursor();
		distance = passedLength + Vector3.Dot(myTransform.position - mWayPoints[previousTargetCursor], (mWayPoints[currentTargetCursor] - mWayPoints[previousTargetCursor]).normalized);
		isWrongDirection = currentGear > 0 && speed > 1 && Vector3.Dot(myTransform.forward, mWayPoints[currentTargetCursor] - mWayPoints[previousTargetCursor]) < 0;

		if(!isAI)
		{
			brakeEffect();
		}
		if(GameData.isSoundOn && !engineAudio.isPlaying)
		{
			engineAudio.Play();
		}
		engineAudio.pitch = 0.5f + speed / motoMaxSpeed;
	}

	// a waypoint is passed when the bike crosses the line through it across the road (all lanes' points lie on it);
	// passing waypoint 0 ends a lap, going back over it takes the lap back
	void updateCursor()
	{
		while(Vector3.Dot(myTransform.position - mWayPoints[currentTargetCursor], roadDirection(currentTargetCursor)) >= 0)
		{
			passedLength += Vector3.Distance(mWayPoints[previousTargetCursor], mWayPoints[currentTargetCursor]);
			previousTargetCursor = currentTargetCursor;
			currentTargetCursor = (currentTargetCursor + 1) % wayPointsCount;
			if(previousTargetCursor == 0)
			{
				hasPassedLaps++;
			}
		}
		while(Vector3.Dot(myTransform.position - mWayPoints[previousTargetCursor], roadDirection(previousTargetCursor)) < 0)
		{
			currentTargetCursor = previousTargetCursor;
			previousTargetCursor = (previousTargetCursor + wayPointsCount - 1) % wayPointsCount;
			if(currentTargetCursor == 0)
			{
				hasPassedLaps--;
			}
			passedLength -= Vector3.Distance(mWayPoints[previousTargetCursor], mWayPoints[currentTargetCursor]);
		}
	}

	Vector3 roadDirection(int index)
	{
		return mWayPoints[(index + 1) % wayPointsCount] - mWayPoints[(index + wayPointsCount - 1) % wayPointsCount];
	}

	void brakeEffect()
	{
		if(brake && speed > brakeMarkSpeed)
		{
			if(!BrakeMark.instance.hasInitMesh)
			{
				BrakeMark.instance.initMesh();
				FXManager.instance.play(FXManager.ParticleType.BrakeDust);
				AudioController.instance.play(AudioType.Shatu);
			}
			BrakeMark.instance.addPoint(myTransform.position, myTransform.right);
			BrakeMark.instance.markSectionCount++;
			BrakeMark.instance.updateMesh();
		}
		else if(BrakeMark.instance.hasInitMesh)
		{
			BrakeMark.instance.stopUpdate();
			FXManager.instance.stop(FXManager.ParticleType.BrakeDust);
			AudioController.instance.stop(AudioType.Shatu);
		}
	}
}
