/*
 * Drives a computer-controlled motorbike on each physics step once the race has started. It reads
 * the waypoint cursors from the attached MotorController and converts the current lane's target
 * waypoint into boxCol's local space. From that it derives the public steer, accel and isBrake
 * values. Lanes are three parallel waypoint arrays: on stretches without bend flags, a forward ray
 * against motoLayer triggers a lane change, while near bends the nearest free lane is chosen. A
 * stall timer moves a stuck bike back onto its lane segment, and a bike below -1000 returns to its
 * spawn pose. init must run before FixedUpdate, because it caches the transform, rigidbody,
 * controller and arrays.
 */
using UnityEngine;

public class AIControl : MonoBehaviour
{
	#region Variables
	
	[HideInInspector]
	public float steer = 0;
	[HideInInspector]
	public float accel = 0;	
	[HideInInspector]
	public bool isBrake = false;
	
	/// <summary>
	/// The lane whose waypoint array supplies the target; originRoad is the spawn lane captured in
	/// init and restored by reset.
	/// </summary>
	public CurrentRoad currentRoad = CurrentRoad.Mid;
	CurrentRoad originRoad = CurrentRoad.Mid;
	/// <summary>
	/// Both cursors are overwritten from motoCtrl on every FixedUpdate; 1 and 0 are only the
	/// starting values.
	/// </summary>
	int currentTargetCursor = 1;
	int previousPoint;
	
	Vector3[] mWayPoints;
	Vector3[] lWayPoints; 
	Vector3[] rWayPoints;
	
	//the number of point in target level road
	int wayPointsCount;
	//检测前方路地弯
	bool[] isBendRoad;
	/// <summary>
	/// Target waypoint in boxCol's local space: x is sideways and z is forward, as read by
	/// calculateSteer.
	/// </summary>
	Vector3 pointLocalPos = Vector3.zero; 
	
	public float aiMaxSpeed = 150;
	Transform myTransform;
	Rigidbody myRigidbody;
	
	/// <summary>
	/// Index two waypoints past the target, wrapped around the loop: with 20 points and cursor 19,
	/// 21 - 20 = 1.
	/// </summary>
	int next2Point;
	[HideInInspector]
	public MotorController motoCtrl;
	public Transform boxCol;
	[HideInInspector]
	public bool speedChange = false;

	Vector3 originPos = Vector3.zero;
	Vector3 originAngle = Vector3.zero;
	public float stopSpeed = 1f;
	public float staticTime = 1f;
	/// <summary>
	/// Compared against the squared movement per step, so 0.001 corresponds to roughly 0.03 units
	/// of travel.
	/// </summary>
	float stopDeltaMove = 0.001f;
	public float targetAcccel = 1f;
	Vector3 tempWayPoint;
	Vector3 tempPos;
	public float bendRoadTargetAccel = 0.5f;
	public float slowDownSteer = 0.8f;
	
	/// <summary>
	/// Seconds of continuous stalling; startReset arms the check only after speed first exceeds 5,
	/// so waiting at the start line never counts.
	/// </summary>
	float hasStopTime = 0;	
	Vector3 oldPos;
	bool startReset = false;
	Vector3 deltaMove;

	CurrentRoad tempRoad = CurrentRoad.Mid;

	/// <summary>
	/// roadInternal is the length of the sideways ray that must be clear for a bend lane switch;
	/// distanceDiff is a threshold on differences of squared distances.
	/// </summary>
	public float roadInternal = 30f;
	public LayerMask roadLayer;
	public float distanceDiff = -5f;

	public float steerLerpSpeed = 0.5f;
	
	MeshRenderer[] renders;

	#endregion

	#region Methods

	public void ai()
	{
		getRayDis();
		// Near a bend (previous, target or two-ahead point flagged), the lane comes from
		// getCurrentRoad, and only when no bike was ahead and no change is running; elsewhere the
		// forward ray decides.
		if (isBendRoad[next2Point] || isBendRoad[currentTargetCursor] || isBendRoad[previousPoint])
		{
			if(noForwardMoto && !isChangeRoad)
			{
				getCurrentRoad();
			}
		}
		else
		{
			avoidObstacle();	
		}

		// pointLocalPos was computed in FixedUpdate before ai, so a lane switched this step only
		// affects steering on the next step.
		calculateSteer();
		calculateSpeedCtrl();
	}


	RaycastHit hit;
	Vector3 tempTarget;
	Vector3 tempPrevious;
	Vector3 tempPosInReset;
	
	Vector2 motoPos;
	Vector2 previousToMoto;
	Vector2 targetToPrevious;
	float motoToPreviousDis;
	float previousToCurrentDis;
	float isoToPreviousDis;
	float brakeDis = 10f;
	public float lowBrakeDis = 10f;
	public float mediumBrakeDis = 15f;
	public float highBrakeDis = 30f;

	float targetAngle;
	float tempSteerAngle;
	float wantedSteer;
	
	public LayerMask brakeLayer;	
	public LayerMask motoLayer;
	
	/// <summary>
	/// Indexed by difficulty - 1, so difficulty must be 1 to 3; at difficulty 1, a lead of 0.1 or
	/// more slows the bike, a lead in (-2, -1] keeps full speed, and -2 or less boosts it.
	/// </summary>
	float[] startReduceSpeedIndex = new float[3]{0.1f, 1.5f, 2f};
	float[] startRemainSpeedIndex = new float[3]{-1f, -0.5f, -0.2f};
	float[] startAddSpeedIndex = new float[3]{-2f, -1f, -0.6f};

	[HideInInspector]
	public float benRoadSpeedRatio = 0.8f;
	[HideInInspector]
	public float speedChangeRatio = 0.2f;
	
	/// <summary>
	/// isChangeRoad marks a running lane change; willChangeRoad lets changeRoad run once per
	/// change; cannotChangeRoad records that no lane was free; notBrake is true during the 10 s
	/// grace after init or reset, which blocks avoidance, bend switching and ray braking.
	/// </summary>
	float rayForwardDis = 0;
	bool isChangeRoad = false;
	Vector3 direction;
	float distance;
	Vector3 tempTargetInOA;
	Vector3 tempPreviousInOA;
	bool cannotChangeRoad = false;
	bool noForwardMoto = true;
	bool willChangeRoad = true;
	bool notBrake = true;
	/// <summary>
	/// A bike hit within rayForwardDis starts a change; while it runs the forward ray is not cast
	/// again, and it ends once a bike lies on the new lane's previous-to-target segment.
	/// </summary>
	void avoidObstacle()
	{
		if(!notBrake)
		{
			if(!isChangeRoad)
			{
				if(Physics.Raycast(myTransform.position + Vector3.up * 0.5f, myTransform.forward, rayForwardDis, motoLayer))
				{
					isChangeRoad = true;
					willChangeRoad = true;
					noForwardMoto = false;
				}
				else{
					noForwardMoto = true;
				}
			}
			
			if(isChangeRoad)
			{
				if(willChangeRoad)
				{
					willChangeRoad = false;
					changeRoad();
				}
				
				// Skipped when changeRoad found no free lane; calculateSpeedCtrl then ends the
				// change and brakes.
				if(!cannotChangeRoad)
				{
					tempTargetInOA = getCurrentTarget();
					tempPreviousInOA = getPreviousPoint();
					if(existMotoIn(tempPreviousInOA + Vector3.up * 0.5f, tempTargetInOA + Vector3.up * 0.5f)) isChangeRoad = false;					
				}
			}
		}
	}
	
	/// <summary>
	/// Starts the grace period; reset calls CancelInvoke first so that timers do not stack.
	/// </summary>
	void brakeLogic()
	{
		notBrake = true;
		Invoke("setCanBrake", 10f);
	}	
	
	void getRayDis()
	{
		// Below 50 gives low, above 100 gives high, and 50 to 100 gives medium; at speed 120,
		// brakeDis is 30 and the lane-change ray reaches 40, so bikes are noticed before braking
		// range.
		if(motoCtrl.speed < 50)
		{
			brakeDis = lowBrakeDis;
		}
		else if(motoCtrl.speed > 100)
		{
			brakeDis = highBrakeDis;
		}
		else
		{
			brakeDis = mediumBrakeDis;
		}
		rayForwardDis = brakeDis + 10;
	}
	
	void calculateSpeedCtrl()
	{
		// With the default aiMaxSpeed of 150, braking starts above 180.
		if(motoCtrl.speed > aiMaxSpeed + 30)
		{
			isBrake = true;
		}
		else
		{
			isBrake = false;
		}

		if(isChangeRoad && cannotChangeRoad)
		{
			isChangeRoad = false;
			if(!notBrake)
			{
				isBrake = true;
			}
		}

		if(!notBrake)
		{
			if(Physics.Raycast(myTransform.position + (Vector3.up * 0.5f), myTransform.forward, brakeDis, brakeLayer))
			{
				isBrake = true;
			}
			// Hard steering (|steer| > 0.8) while faster than the bend share of top speed also
			// brakes.
			if(Mathf.Abs(steer) > slowDownSteer && motoCtrl.speed > motoCtrl.motoMaxSpeed * benRoadSpeedRatio)
			{
				isBrake = true;
			}
		}

		// While braking, accel keeps its last value.
		if(!isBrake)
		{
			accel = targetAcccel;
		}

		// A wrong-way player caps this bike at 20; a roll of 10 to 90 or 300 to 350 degrees caps
		// it at the bend ratio; otherwise rubber-banding applies if speedChange is on, else
		// currentMaxSpeed keeps its last value.
		if(GameController.instance.playerMoto.isWrongDirection)
		{
			motoCtrl.currentMaxSpeed = 20;
		}
		else if((myTransform.eulerAngles.z < 90 && myTransform.eulerAngles.z > 10)
		        || (myTransform.eulerAngles.z > 300 && myTransform.eulerAngles.z < 350))
		{
			motoCtrl.currentMaxSpeed = motoCtrl.motoMaxSpeed * benRoadSpeedRatio;
		}
		else if(speedChange)
		{
			changeMaxSpeed();
		}

	}
	
	/// <summary>
	/// atan2(x, z) gives the heading error in degrees, scaled by speed/maxSteerAngle clamped to [1,
	/// maxSteerAngle]; with maxSteerAngle 30, steerRatio 1, speed 60 and 10°, steer = 10 * 2 / 30 ≈
	/// 0.67, then clamped to [-1, 1].
	/// </summary>
	void calculateSteer()
	{
		targetAngle = Mathf.Atan2(pointLocalPos.x, pointLocalPos.z) * Mathf.Rad2Deg;
		tempSteerAngle = Mathf.Clamp(motoCtrl.speed/motoCtrl.maxSteerAngle, 1, motoCtrl.maxSteerAngle);
		steer = targetAngle * tempSteerAngle/(motoCtrl.maxSteerAngle * motoCtrl.steerRatio);
		steer = Mathf.Clamp(steer, -1, 1);
	}
	
	void changeMaxSpeed()
	{
		// Between the remain and reduce thresholds, e.g. (-1, 0.1) at difficulty 1, no branch
		// matches and currentMaxSpeed is left unchanged.
		float pointIndex = getPointIndexToPlayer();
		if(pointIndex >= startReduceSpeedIndex[GameController.instance.difficulty - 1])
		{
			motoCtrl.currentMaxSpeed = motoCtrl.motoMaxSpeed * (1 - speedChangeRatio);
		}
		else if(pointIndex <= startRemainSpeedIndex[GameController.instance.difficulty - 1] && pointIndex > startAddSpeedIndex[GameController.instance.difficulty - 1])
		{
			motoCtrl.currentMaxSpeed = motoCtrl.motoMaxSpeed;
		}
		else if(pointIndex <= startAddSpeedIndex[GameController.instance.difficulty - 1])
		{
			motoCtrl.currentMaxSpeed = motoCtrl.motoMaxSpeed * (1 + speedChangeRatio);
		}
	}
	
	/// <summary>
	/// From a side lane only the middle is tried; from the middle, left is tried before right; a
	/// lane is free when its previous-to-target segment holds no bike.
	/// </summary>
	void changeRoad()
	{
		switch(currentRoad)
		{
		case CurrentRoad.Right:
			if(!existMotoIn(mWayPoints[previousPoint] + Vector3.up * 0.5f, mWayPoints[currentTargetCursor] + Vector3.up * 0.5f))
			{
				cannotChangeRoad = false;
				currentRoad = CurrentRoad.Mid;
			}
			else
			{
				cannotChangeRoad = true;
			}
			break;
		case CurrentRoad.Mid:		
			if(!existMotoIn(lWayPoints[previousPoint] + Vector3.up * 0.5f, lWayPoints[currentTargetCursor] + Vector3.up * 0.5f))
			{
				cannotChangeRoad = false;
				currentRoad = CurrentRoad.Left;
			}
			else if(!existMotoIn(rWayPoints[previousPoint] + Vector3.up * 0.5f, rWayPoints[currentTargetCursor] + Vector3.up * 0.5f))
			{
				cannotChangeRoad = false;
				currentRoad = CurrentRoad.Right;
			}
			else
			{
				cannotChangeRoad = true;
			}
			break;
		case CurrentRoad.Left:
			if(!existMotoIn(mWayPoints[previousPoint] + Vector3.up * 0.5f, mWayPoints[currentTargetCursor] + Vector3.up * 0.5f))
			{
				cannotChangeRoad = false;
				currentRoad = CurrentRoad.Mid;
			}
			else
			{
				cannotChangeRoad = true;
			}
			break;
		}
	}
	
	// origin ~ dest
	bool existMotoIn(Vector3 origin, Vector3 dest)
	{
		// The ray extends one unit past dest so a bike just beyond the waypoint is caught too;
		// callers raise both ends by 0.5.
		direction = dest - origin;
		distance = Vector3.Distance(origin, dest) + 1;
		direction.Normalize();
		return Physics.Raycast(origin, direction, distance, motoLayer);
	}
	
	/// <summary>
	/// Order matters: cursors first, then the target's local position, stall recovery, fall
	/// recovery, and finally the AI decisions.
	/// </summary>
	void FixedUpdate()
	{
		if(GameController.instance.startRace)
		{
			
			getTargetCursor();
			
			setTargetPointPosInMotor();
			
			if(needResetAI())
			{
				resetAIPos();
			}
			
			if(needSetToOriginPos())
			{
				myRigidbody.velocity = Vector3.zero;
				myRigidbody.angularVelocity = Vector3.zero;
				myTransform.eulerAngles = originAngle;
				myRigidbody.position = originPos + Vector3.up * 0.1f;
			}
			ai();	
		}
	}
	
	//弯道换路
	public void getCurrentRoad()
	{
		// Each candidate lane must pass two checks: a clear horizontal sideways ray of
		// roadInternal toward it, and then a clear segment on that lane.
		if(!notBrake)
		{
			getCurrentTarget();
			float distanceToTarget = 0;
			switch(currentRoad)
			{
			case CurrentRoad.Right:
				distanceToTarget = Vector3.Distance(myTransform.position, rWayPoints[currentTargetCursor]);
				break;
			case CurrentRoad.Mid:
				distanceToTarget = Vector3.Distance(myTransform.position, mWayPoints[currentTargetCursor]);
				break;
			case CurrentRoad.Left:
				distanceToTarget = Vector3.Distance(myTransform.position, lWayPoints[currentTargetCursor]);
				break;
			}
			
			// No switch within 10 units of the target waypoint.
			if(distanceToTarget >= 10f)
			{
				tempRoad = currentRoad;
				// Candidates are compared by squared distance to each lane's target; from Mid with
				// distanceDiff -5, right is tried when it is more than 5 closer than mid,
				// otherwise left when left is more than 5 closer.
				switch(currentRoad)
				{
				case CurrentRoad.Right:
					if((lWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude - (mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude >= distanceDiff)
					{
						if((mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude - (rWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude < distanceDiff)
						{
							if(!Physics.Raycast(myTransform.position + Vector3.up * 0.5f, new Vector3(-myTransform.right.x, 0, -myTransform.right.z), roadInternal, motoLayer))
							{
								tempRoad = CurrentRoad.Mid;
							}
						}
					}
					else
					{
						if(!Physics.Raycast(myTransform.position + Vector3.up * 0.5f, new Vector3(-myTransform.right.x, 0, -myTransform.right.z), roadInternal, motoLayer))
						{
							tempRoad = CurrentRoad.Left;
						}
					}
					break;
				case CurrentRoad.Mid:
					if((rWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude - (mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude >= distanceDiff)
					{
						if((lWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude - (mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude < distanceDiff)
						{
							if(!Physics.Raycast(myTransform.position + Vector3.up * 0.5f, new Vector3(-myTransform.right.x, 0, -myTransform.right.z), roadInternal, motoLayer))
							{
								tempRoad = CurrentRoad.Left;
							}
						}
					}
					else
					{
						if(!Physics.Raycast(myTransform.position + Vector3.up * 0.5f, new Vector3(myTransform.right.x, 0, myTransform.right.z), roadInternal, motoLayer))
						{
							tempRoad = CurrentRoad.Right;
						}
					}
					break;
				case CurrentRoad.Left:
					if((rWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude - (mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude >= distanceDiff)
					{
						if((mWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude - (lWayPoints[currentTargetCursor] - myTransform.position).sqrMagnitude < distanceDiff)
						{
							if(!Physics.Raycast(myTransform.position + Vector3.up * 0.5f, new Vector3(myTransform.right.x, 0, myTransform.right.z), roadInternal, motoLayer))
							{
								tempRoad = CurrentRoad.Mid;
							}
						}
					}
					else
					{
						if(!Physics.Raycast(myTransform.position + Vector3.up * 0.5f, new Vector3(myTransform.right.x, 0, myTransform.right.z), roadInternal, motoLayer))
						{
							tempRoad = CurrentRoad.Right;
						}
					}
					break;
				}
				
				// Commits the candidate only if its previous-to-target segment holds no bike.
				switch(tempRoad)
				{
				case CurrentRoad.Right:
					if(!existMotoIn(rWayPoints[previousPoint] + Vector3.up * 0.5f, rWayPoints[currentTargetCursor] + Vector3.up * 0.5f))
					{
						currentRoad = tempRoad;
					}
					break;
				case CurrentRoad.Mid:
					if(!existMotoIn(mWayPoints[previousPoint] + Vector3.up * 0.5f, mWayPoints[currentTargetCursor] + Vector3.up * 0.5f))
					{
						currentRoad = tempRoad;
					}
					break;
				case CurrentRoad.Left:
					if(!existMotoIn(lWayPoints[previousPoint] + Vector3.up * 0.5f, lWayPoints[currentTargetCursor] + Vector3.up * 0.5f))
					{
						currentRoad = tempRoad;
					}
					break;
				}		
			}
		}
	}
	
	Vector3 getCurrentTarget()
	{
		// The middle lane is the default if currentRoad matches no case.
		tempWayPoint = mWayPoints[currentTargetCursor];
		switch(currentRoad)
		{
		case CurrentRoad.Right:
			tempWayPoint = rWayPoints[currentTargetCursor];
			break;
		case CurrentRoad.Mid:
			tempWayPoint = mWayPoints[currentTargetCursor];
			break;
		case CurrentRoad.Left:
			tempWayPoint = lWayPoints[currentTargetCursor];
			break;
		}
		return tempWayPoint;
	}
	
	float getPointIndexToPlayer()// return the passed index between this point and player.
	{
		// Positive when GameController reports a larger passed-point value for this bike's load id
		// than for the player's.
		float iPassedPoint = GameController.instance.getAIPassePoint(motoCtrl.currentLoadID);
		float playerPassedPoint = GameController.instance.getAIPassePoint(GameController.instance.playerLoadID);
		return iPassedPoint - playerPassedPoint;
	}
	
	Vector3 getPreviousPoint()
	{
		tempWayPoint = mWayPoints[previousPoint];;
		switch(currentRoad)
		{
		case CurrentRoad.Right:
			tempWayPoint = rWayPoints[previousPoint];
			break;
		case CurrentRoad.Mid:
			tempWayPoint = mWayPoints[previousPoint];
			break;
		case CurrentRoad.Left:
			tempWayPoint = lWayPoints[previousPoint];
			break;
		}
		return tempWayPoint;
	}
	
	void getTargetCursor()
	{
		if(motoCtrl != null)
		{
			currentTargetCursor = motoCtrl.currentTargetCursor;
			previousPoint = motoCtrl.previousTargetCursor;
			
			// Wraps past the last waypoint so that isBendRoad can be indexed with it.
			next2Point = currentTargetCursor + 2;
			if(next2Point >= wayPointsCount)
			{
				next2Point -= wayPointsCount;
			}
		}
	}
	
	public void init()
	{
		myTransform = transform;
		myRigidbody = rigidbody;
		
		// Starts the 10 s grace period during which braking and lane logic stay off.
		brakeLogic();
		
		willChangeRoad = true;

		originPos = myTransform.position;
		originAngle = myTransform.eulerAngles;
		steer = 0;
		accel = 0;
		isBrake = false;

		pointLocalPos = Vector3.zero;
		
		renders = myTransform.GetComponentsInChildren<MeshRenderer>();
		
		if(motoCtrl == null)
		{
			motoCtrl = transform.GetComponent<MotorController>();
		}
		
		// Needs motoCtrl, so it runs after the component lookup.
		getTargetCursor();

		// Array assignment shares references, so these arrays, including isBendRoad below, are the
		// controller's own arrays rather than new ones.
		mWayPoints = motoCtrl.mWayPoints;
		lWayPoints = motoCtrl.lWayPoints;
		rWayPoints = motoCtrl.rWayPoints;
		wayPointsCount = motoCtrl.wayPointsCount;
		//创建一个弯道点集合
		isBendRoad = new bool[wayPointsCount];
		//为弯道标记数组赋值
		isBendRoad = motoCtrl.isBendRoad;
		//存储AI出生时的路线类型
		originRoad = currentRoad;
	}

	bool needResetAI()
	{
		if(!startReset && motoCtrl.speed > 5)
		{
			startReset = true;		
		}		
		
		deltaMove = myTransform.position - oldPos;
		oldPos = myTransform.position;

		// Stalled means slower than stopSpeed or barely moved; with staticTime 1 and a 0.02 s
		// fixed step, 50 consecutive stalled steps trigger a reset.
		if((motoCtrl.speed < stopSpeed || deltaMove.sqrMagnitude < stopDeltaMove) && startReset)
		{
			hasStopTime += Time.deltaTime;
		}
		else 
		{
			hasStopTime = 0;
		}
		return hasStopTime >= staticTime;
	}

	bool needSetToOriginPos()
	{
		// Below -1000 the bike is treated as having fallen out of the level.
		return myTransform.position.y < -1000f;
	}
	
	public void reset()
	{
		// Restores the spawn state and restarts the grace period; the cursors set here are
		// replaced by getTargetCursor on the next step.
		CancelInvoke();
		brakeLogic();

		currentRoad = originRoad;
		
		currentTargetCursor = 1;
		previousPoint = 0;

		steer = 0;
		accel = 0;
		isBrake = false;
		
		pointLocalPos = Vector3.zero; 
		
		myTransform.position = originPos;
		myTransform.eulerAngles = originAngle;

		startReset = false;
		
		noForwardMoto = true;
		isChangeRoad = false;
		willChangeRoad = true;
		cannotChangeRoad = false;
	}

	void resetAIPos()
	{
		tempTarget = getCurrentTarget();
		tempPrevious = getPreviousPoint();
		hasStopTime = 0;

		// Projects the bike onto the previous-to-target segment: cos(angle) * distance gives the
		// length along it. At 10 units and 60° on a 20-unit segment that is 5, so t = 0.25; Lerp
		// clamps t to [0, 1].
		motoPos = PublicTools.vector3ToVector2ExceptY(myTransform.position);
		previousToMoto = motoPos - PublicTools.vector3ToVector2ExceptY(tempPrevious);
		targetToPrevious = PublicTools.vector3ToVector2ExceptY(tempTarget - tempPrevious);
		motoToPreviousDis = Vector2.Distance(motoPos, PublicTools.vector3ToVector2ExceptY(tempPrevious));
		previousToCurrentDis = Vector2.Distance(PublicTools.vector3ToVector2ExceptY(tempPrevious), PublicTools.vector3ToVector2ExceptY(tempTarget));
		isoToPreviousDis = Mathf.Cos(Vector2.Angle(previousToMoto, targetToPrevious) * Mathf.Deg2Rad) * motoToPreviousDis;
		tempPosInReset = Vector3.Lerp(tempPrevious, tempTarget, isoToPreviousDis/previousToCurrentDis);

		// Renderers stay hidden while the bike is teleported.
		for(int i = 0; i < renders.Length; i++)
		{
			renders[i].enabled = false;
		}

		// Placed one unit up, then dropped onto the road surface found by a 10-unit downward ray.
		myRigidbody.position = tempPosInReset + Vector3.up;

		if(Physics.Raycast(myTransform.position, -Vector3.up, out hit, 10f, roadLayer))
		{
			myTransform.position = hit.point + Vector3.up * 0.1f;
		}

		Vector3 target = tempTarget;

		// If anything on any layer lies within brakeDis toward the target, the bike faces the
		// previous waypoint instead.
		if(Physics.Raycast(myTransform.position + Vector3.up, tempTarget - myTransform.position, brakeDis))
		{
			target = tempPrevious;
		}

		myTransform.LookAt(target);
		// Clears the momentum left over from the stall.
		myRigidbody.velocity = Vector3.zero;
		myRigidbody.angularVelocity = Vector3.zero;

		for(int i = 0; i < renders.Length; i++)
		{
			renders[i].enabled = true;
		}
	}
	
	void setCanBrake()
	{
		// Ends the grace period; it runs 10 s after brakeLogic through Invoke.
		notBrake = false;
	}
	
	void setTargetPointPosInMotor()
	{
		// Uses boxCol rather than the bike's own transform as the steering reference frame.
		tempWayPoint = getCurrentTarget();
		tempPos = boxCol.InverseTransformPoint(tempWayPoint);
		pointLocalPos = tempPos;
	}

	#endregion
}
