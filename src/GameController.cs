/*
 * Runs one race from countdown to results. Awake records the instance, sets laps and difficulty
 * for career races and clears the race state. startCountTime shows 3, 2, 1, 0 a second apart
 * through Invoke, then starts the race, starts the AI riders' speed changes and enables the
 * controls. While the race runs, Update keeps the lap display current and ends the race by the
 * play method's rule; raceOver stops the motos, sound and effects and shows the results.
 * motoCtrl's six slots and playerMoto must be set before the countdown starts, since Update,
 * ranking and reset read them.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null once the race scene is gone.
	/// </summary>
	public static GameController instance;
	public static int endCount;
	/// <summary>
	/// Real time at the start signal; realtimeSinceStartup keeps running while a pause sets
	/// timeScale to 0.
	/// </summary>
	public static float startTime;

	public bool startRace;
	public bool testTrackLength;
	public UIRoot thisRoot;
	public int playerLoadID;
	[HideInInspector]
	public MotorController playerMoto;
	[HideInInspector]
	public MotorController[] motoCtrl = new MotorController[6];
	public int difficulty = 1;
	public bool isFailed;
	public bool hasComplete;
	public bool isDetectSpeed;
	public bool isSwitchVision;
	public float levelTime;
	public float knockOutLeftTime;
	public float timeTrailTimeLeft;
	public int startRaceTime;
	public AnimationCurve gravityControlCurve;
	public AnimationCurve joyControlCurve;

	// KnockOut: the last rider is out every knockOutTime seconds; TimeTrail: the time to begin with and what each
	// checkpoint (the start line and the half lap) adds
	public float knockOutTime = 20;
	public float timeTrailTime = 30;
	public float timeTrailAddTime = 10;

	// the rank a knocked-out rider keeps (0 while it rides)
	int[] outRank = new int[6];
	/// <summary>
	/// The rank the next knocked-out rider gets: the first one out is 6th, the next 5th.
	/// </summary>
	int ridersLeft;
	/// <summary>
	/// Half laps of the time trail already credited, so each one adds time once.
	/// </summary>
	int passedCheckPoint;
	int shownLaps;
	bool isCameraControl = true;

	void Awake()
	{
		instance = this;
		// a quick race rides the one lap UIQuickStart sets; a career race rides two
		if(GlobalData.currentRaceType == RaceType.Normal)
		{
			GlobalData.laps = 2;
			// Levels 1 to 14 give difficulty 1, 15 to 28 give 2, and 29 onward give 3; e.g. level
			// 15: 14 / 14 + 1 = 2.
			difficulty = (GlobalData.currentLevel.levelID - 1) / 14 + 1;
		}
		initRaceData();
	}

	void OnDestroy()
	{
		instance = null;
	}

	void initRaceData()
	{
		startRace = false;
		hasComplete = false;
		isFailed = false;
		levelTime = 0;
		knockOutLeftTime = knockOutTime;
		timeTrailTimeLeft = timeTrailTime;
		outRank = new int[6];
		ridersLeft = 6;
		passedCheckPoint = 0;
		shownLaps = 0;
	}

	public void setState(GameState state)
	{
		GlobalData.gameState = state;
		switch(state)
		{
		case GameState.Play:
			Time.timeScale = 1;
			if(UIPause.instance != null)
			{
				UIPause.instance.hide();
			}
			break;
		case GameState.Pause:
			// Time.deltaTime and Invoke both stop at timeScale 0, so the race clock and countdown
			// wait. A pause screen is made only when none exists, so repeated pauses don't stack
			// copies.
			Time.timeScale = 0;
			if(UIPause.instance == null)
			{
				((GameObject)Instantiate(Resources.Load("UI/UIPause"))).GetComponent<UIPause>().show();
			}
			break;
		default:
			// CareerUI, QuickStart, SelectMoto: the menu opens at the state set above
			Time.timeScale = 1;
			Loading.loadLevel("MainMenu");
			break;
		}
	}

	public void reset()
	{
		// Drops any countdown step or hideStartTime still pending, so a second countTime chain
		// can't run beside the new one.
		CancelInvoke();
		// Restores timeScale 1 first; at 0 the Invoke-driven countdown below would not advance.
		setState(GameState.Play);
		initRaceData();
		for(int i = 0; i < 6; i++)
		{
			// Brings back riders a knock-out switched off.
			motoCtrl[i].gameObject.SetActiveRecursively(true);
			motoCtrl[i].GetComponent<MotoManager>().reset();
		}
		BrakeMark.instance.reset();
		FXManager.instance.stopAll();
		AudioController.instance.stopAll();
		UIPlay.instance.reset();
		UIPlay.instance.disableControl();
		UIPlay.instance.btAddSpeed.isEnabled = true;
		startCountTime();
	}

	public void startCountTime()
	{
		UIPlay.instance.show();
		startRaceTime = 3;
		// The first step shows 3 at once; then 2, 1 and 0 follow a second apart, and the start
		// comes with the 0.
		countTime();
	}

	void countTime()
	{
		UIPlay.instance.showStartTime(startRaceTime);
		if(startRaceTime > 0)
		{
			startRaceTime--;
			Invoke("countTime", 1);
			return;
		}
		startRace = true;
		startTime = Time.realtimeSinceStartup;
		isDetectSpeed = true;
		for(int i = 0; i < 6; i++)
		{
			if(motoCtrl[i].isAI)
			{
				motoCtrl[i].GetComponent<AIControl>().speedChange = true;
			}
		}
		UIPlay.instance.enableControl();
		// The start display goes away one second after the start.
		Invoke("hideStartTime", 1);
	}

	void hideStartTime()
	{
		UIPlay.instance.hideStartTime();
	}

	void Update()
	{
		if(!startRace || hasComplete)
		{
			return;
		}
		levelTime += Time.deltaTime;
		// The lap display is refreshed only when the player's lap count changes.
		if(playerMoto.hasPassedLaps != shownLaps)
		{
			shownLaps = playerMoto.hasPassedLaps;
			UIPlay.instance.showLaps();
		}
		switch(GlobalData.currentPlayMethod)
		{
		case PlayMethod.Normal:
			// Only the player's laps end the race.
			if(playerMoto.hasPassedLaps >= GlobalData.laps)
			{
				raceOver();
			}
			break;
		case PlayMethod.KnockOut:
			knockOutLeftTime -= Time.deltaTime;
			if(knockOutLeftTime <= 0)
			{
				knockOut();
			}
			break;
		case PlayMethod.TimeTrail:
			timeTrailTimeLeft -= Time.deltaTime;
			// Progress divided by half a lap's waypoints counts half laps; e.g. with 20 waypoints,
			// progress 25.4 gives 2, so the second half-lap crossing adds timeTrailAddTime.
			int checkPoint = (int)(getAIPassePoint(playerLoadID) / (playerMoto.wayPointsCount / 2));
			if(checkPoint > passedCheckPoint)
			{
				passedCheckPoint = checkPoint;
				timeTrailTimeLeft += timeTrailAddTime;
				UIPlay.instance.showAddTimeHint(timeTrailAddTime);
			}
			// Finishing is checked before the clock, so a finish in the frame the time runs out
			// still counts.
			if(playerMoto.hasPassedLaps >= GlobalData.laps)
			{
				raceOver();
			}
			else if(timeTrailTimeLeft <= 0)
			{
				timeTrailTimeLeft = 0;
				isFailed = true;
				raceOver();
			}
			break;
		}
	}

	void knockOut()
	{
		int last = -1;
		for(int i = 0; i < 6; i++)
		{
			// The still-riding rider with the least progress; on a tie the lower index stays
			// chosen because the test is strict.
			if(outRank[i] == 0 && (last < 0 || getAIPassePoint(i) < getAIPassePoint(last)))
			{
				last = i;
			}
		}
		outRank[last] = ridersLeft;
		ridersLeft--;
		knockOutLeftTime = knockOutTime;
		UIPlay.instance.showOutFlag(SceneLoader.aiInfo[last].name);
		// The player's moto stays active; losing it ends the race as failed.
		if(last == playerLoadID)
		{
			isFailed = true;
			raceOver();
			return;
		}
		motoCtrl[last].gameObject.SetActiveRecursively(false);
		// The last rider left takes first place and the race ends.
		if(ridersLeft == 1)
		{
			raceOver();
		}
	}

	void raceOver()
	{
		hasComplete = true;
		startRace = false;
		isDetectSpeed = false;
		for(int i = 0; i < 6; i++)
		{
			motoCtrl[i].rigidbody.velocity = Vector3.zero;
		}
		UIPlay.instance.hide();
		AudioController.instance.stopAll();
		FXManager.instance.stopAll();
		// the rate prompt is offered over the results until the player has answered it once
		bool offerRate = !GameData.hasRate;
		((GameObject)Instantiate(Resources.Load("UI/UIComplete"))).GetComponent<UIComplete>().show();
		if(offerRate)
		{
			((GameObject)Instantiate(Resources.Load("UI/UIRate"))).GetComponent<UIRate>().show();
		}
	}

	// waypoints passed since the start, with the part of the current segment: laps × waypoints + segment + fraction
	public float getAIPassePoint(int id)
	{
		// Projects the moto onto the segment from its previous to its current waypoint; e.g. lap 1
		// of 20 waypoints, previous 5, halfway along: 1 × 20 + 5 + 0.5 = 25.5.
		MotorController moto = motoCtrl[id];
		Vector3 from = moto.mWayPoints[moto.previousTargetCursor];
		Vector3 segment = moto.mWayPoints[moto.currentTargetCursor] - from;
		float part = Vector3.Dot(moto.transform.position - from, segment) / segment.sqrMagnitude;
		return moto.hasPassedLaps * moto.wayPointsCount + moto.previousTargetCursor + Mathf.Clamp01(part);
	}

	public int getMotoRank(int id)
	{
		// Knocked-out riders keep their fixed rank; the rest count riders still in who are further
		// on, so they rank 1 up to ridersLeft.
		if(outRank[id] > 0)
		{
			return outRank[id];
		}
		int rank = 1;
		float passed = getAIPassePoint(id);
		for(int i = 0; i < 6; i++)
		{
			// Equal progress puts the lower id ahead, so two riders never share a rank.
			if(i != id && outRank[i] == 0 && (getAIPassePoint(i) > passed || getAIPassePoint(i) == passed && i < id))
			{
				rank++;
			}
		}
		return rank;
	}

	public void enableCameraControl()
	{
		isCameraControl = true;
	}

	// the camera stops following and watches the target (a crash) while the screen goes black
	public void disableCameraControl(Transform target)
	{
		isCameraControl = false;
		// Looks at the target once; LateUpdate leaves the camera alone until enableCameraControl.
		Camera.main.transform.LookAt(target);
		UIPlay.instance.setToBlackScreen();
	}

	public void setToNormalScreen()
	{
		UIPlay.instance.setToNormalScreen();
	}

	void LateUpdate()
	{
		// during the race: behind and above the player; the view button, held, takes the rider's own view
		if(startRace && !hasComplete && isCameraControl)
		{
			Transform player = playerMoto.transform;
			Transform cameraTransform = Camera.main.transform;
			// In the moto's own space: 3 up and 7 behind, or 1.5 up and 0.5 ahead for the rider's
			// view.
			cameraTransform.position = player.TransformPoint(isSwitchVision ? new Vector3(0, 1.5f, 0.5f) : new Vector3(0, 3, -7));
			cameraTransform.rotation = player.rotation;
		}
	}
}
