using UnityEngine;

public class GameController : MonoBehaviour
{
	public static GameController instance;
	public static int endCount;
	public static float startTime;

	public bool startRace;
	public bool testTrackLength;
	public UIRoot thisRoot;
	public int playerLoadID;
	public MotorController playerMoto;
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

	void Awake()
	{
		instance = this;
	}

	public void setState(GameState state) { }
	public void reset() { }
	public void startCountTime() { }
	public float getAIPassePoint(int id) { return 0; }
	public int getMotoRank(int id) { return 1; }
	public void enableCameraControl() { }
	public void disableCameraControl(Transform target) { }
	public void setToNormalScreen() { }
}
