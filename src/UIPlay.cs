/*
 * Runs the in-race HUD and turns touch or keyboard input into the static speedRatio,
 * directionRatio and isBrake values that other classes can read. init must run first: it clears
 * the inputs, caches the player's MotorController, derives the acceleration rate and then calls
 * show, which resets button flags and hides transient hints. Button callbacks only set flags. On
 * Android, FixedUpdate turns those flags into a ramped speed value, while Update redraws speed,
 * time, laps, rank and hints each frame and fades the black overlay. reset returns the HUD to its
 * starting state between races.
 */
using UnityEngine;

public class UIPlay : MonoBehaviour
{

	public UIButton btPause;
	public UIButton btControl;
	public UIButton btAddSpeed;
	public UIButton btReduceSpeed;
	public UIButton btSwitchVision;
	
	/// <summary>
	/// Seconds for speedRatio to ramp from 0 to 1; init turns it into acc.
	/// </summary>
	public float addSpeedTime;

    public UnityEngine.GameObject gravity;
    public UnityEngine.GameObject joyStick;


    /// <summary>
    /// Fade flags for blackScreen. The two setters keep at most one of them true, and Update clears
    /// each once alpha reaches its end.
    /// </summary>
    private bool isSetNormalScreen = false;
    private bool isSetBlackScreen = false;
    public float alphaChangeSpeed = 2;

    /// <summary>
    /// On the Android path speedRatio is kept within -1 to 1. On other platforms it is whatever the
    /// Vertical axis returns.
    /// </summary>
    public static float speedRatio;
    public static float directionRatio;
    public static bool isBrake;

    public UISprite wrongDirection;
    public UISprite blackScreen;

    public UILabel lapsValue;
    public UILabel speedValue;
    public UILabel timeValue;
    public UILabel rank;

    public UILabel outFlag;
    public GameObject finalLapFlag;

    public GameObject countStartTime;
    public GameObject redLight;
    public GameObject yellowLight;
    public GameObject greenLight;

    public UIDragButtonSpring directionJoy;
    [HideInInspector]
    public MotorController playerMoto;

    public UILabel timeHintInTimaTrail;
    public GameObject timeHintInKnockOut;
    public UILabel timeHintValueInKnockOut;

    /// <summary>
    /// Ramp rate per second, equal to 1 / addSpeedTime. It is not assigned when addSpeedTime is 0,
    /// so on Android speedRatio then cannot rise. For addSpeedTime = 2, acc = 0.5 and full throttle
    /// is reached after 2 seconds.
    /// </summary>
    private float acc;
    
    
    public UILabel addTimeHint;

    public static UIPlay instance;

    private float showSpeed;
    private float speedPercent;
    private bool isBtAddSpeedPressed;

    /// <summary>
    /// isAddSpeed means throttle is applied, and isReadyAddSpeed records a press made before the
    /// race started. The private isBtAddSpeedPressed tracks the button itself, so FixedUpdate can
    /// start throttle once the race begins.
    /// </summary>
    public bool isReduceSpeed;
    public bool isAddSpeed;
    public bool isReadyAddSpeed;
    public float directionJoyLeprpSpeed;


    // Use this for initialization
    void Awake()
    {
        instance = this;

        UIEventListener.Get(this.btPause.gameObject).onClick = pause;
        UIEventListener.Get(this.btControl.gameObject).onClick = control;
        // The speed, reduce and view buttons use onPress, so their callbacks fire on both press
        // and release and act as hold buttons. Pause and control use onClick.
        UIEventListener.Get(this.btAddSpeed.gameObject).onPress = addSpeed;
        UIEventListener.Get(this.btReduceSpeed.gameObject).onPress = reduceSpeed;
        UIEventListener.Get(this.btSwitchVision.gameObject).onPress = switchVision;

        GameFuncShow.Instance.GameShowUpdate();
    }
   
    public void disableControl()
    {
        this.btPause.isEnabled = false;
        this.btAddSpeed.isEnabled = false;
        this.btReduceSpeed.isEnabled = false;
        // FixedUpdate reads directionJoy.joyStickPosX whether or not this component is enabled.
        this.directionJoy.enabled = false;
        this.directionJoy.resetPos();
        this.btSwitchVision.isEnabled = false;
        GameFuncShow.Instance.FuncShowLogic();
    }

    public void enableControl()
    {
        this.btPause.isEnabled = true;
        if (!this.btAddSpeed.isEnabled)
        {
            this.btAddSpeed.isEnabled = true;
        }
        this.btReduceSpeed.isEnabled = true;
        this.directionJoy.enabled = true;
        this.btSwitchVision.isEnabled = true;
        GameFuncShow.Instance.FuncShowLogic();
    }


    void FixedUpdate()
    {
        // A throttle press made during the countdown starts acceleration only here, on the first
        // physics step after startRace turns true while the button is still held.
        if (!isAddSpeed)
        {
            if (isBtAddSpeedPressed && GameController.instance.startRace)
            {
                isAddSpeed = true;
            }
        }

        // Only Android uses the on-screen controls. Every other platform reads the Horizontal and
        // Vertical axes and the Jump button, and only that path sets isBrake.
        if (UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            if (GlobalData.isGravityControl)
            {
                directionRatio = GravityControl.instance.inputRatio;
            }
            else
            {
                directionRatio = directionJoy.joyStickPosX;
            }

            // Throttle ramps up by acc per second but snaps straight to 0 on release, and holding
            // reduce as well stops the climb. Example: acc 0.5 with a 0.02 s physics step adds
            // 0.01 per step.
            if (isAddSpeed)
            {
                if (!isReduceSpeed)
                {
                    speedRatio += Time.deltaTime * acc;
                    if (speedRatio > 1)
                    {
                        speedRatio = 1;
                    }
                }
            }
            else
            {
                if (speedRatio > 0)
                {
                    speedRatio = 0;
                }
            }

            // Reduce ramps down to -1 and runs after the throttle branch, so holding both buttons
            // lowers the value. Releasing reduce lifts any negative value straight back to 0.
            if (isReduceSpeed)
            {
                speedRatio -= Time.deltaTime * acc;
                if (speedRatio < -1)
                {
                    speedRatio = -1;
                }
            }
            else
            {
                if (speedRatio < 0)
                {
                    speedRatio = 0;
                }
            }
        }
        else
        {
            directionRatio = Input.GetAxis("Horizontal");
            speedRatio = Input.GetAxis("Vertical");
            isBrake = Input.GetButton("Jump");

        }

        GameFuncShow.Instance.FuncShowLogic();
    }


    //外部可访问函数

    public void hide()
    {
        // Hides the HUD tree instead of destroying it, so init and reset can show it again.
        this.gameObject.SetActiveRecursively(false);
    }

    public void hideAddTimeHint()
    {
        addTimeHint.gameObject.SetActiveRecursively(false);
    }

    private void hideFinalLap()
    {
        finalLapFlag.SetActiveRecursively(false);
    }

    private void hideOutFlag()
    {
        outFlag.gameObject.SetActiveRecursively(false);
    }


    private void hideOutTimeHint()
    {
        timeHintInKnockOut.SetActiveRecursively(false);
    }

    public void hideStartTime()
    {
        countStartTime.gameObject.SetActiveRecursively(false);
    }

    public void hideTimeTrailHint()
    {
        timeHintInTimaTrail.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// 被goInGame通知，初始化
    /// </summary>

    public void init()
    {
        // Clears the shared input statics so nothing carries over from a previous race.
        speedRatio = 0;
        directionRatio = 0;
        isBrake = false;

        Time.timeScale = 1;

        // Looks up the player by the exact object name playerMoto. showLaps and Update dereference
        // this reference, so init must run before show or the first Update.
        playerMoto = GameObject.Find("playerMoto").GetComponent<MotorController>();
        // A zero addSpeedTime would divide by zero, so in that case acc is left as it was.
        if (!PublicTools.isFloatEqual(0, addSpeedTime))
        {
            acc = 1 / addSpeedTime;
        }
        show();
        GameFuncShow.Instance.FuncShowLogic();
    }

    void OnDestroy()
    {
        instance = null;
    }

    // 监听回调函数
    private void addSpeed(GameObject obj, bool isPressed)
    {
        if (isPressed)
        {
            isBtAddSpeedPressed = true;
            // Before the start only isReadyAddSpeed is set; FixedUpdate later promotes the held
            // press to isAddSpeed.
            if (GameController.instance.startRace)
            {
                isAddSpeed = true;
            }
            else
            {
                isReadyAddSpeed = true;
            }

            // While entry 3 of hasPassTutorial is false, each press is also reported to
            // TurtorialManager.
            if (!GameData.hasPassTutorial[3])
            {
                TurtorialManager.instance.onButtonClick();
            }
        }
        else
        {
            // Release clears all three throttle flags at once, so on Android FixedUpdate snaps
            // speedRatio back to 0 on the next step.
            isBtAddSpeedPressed = false;
            isAddSpeed = false;
            isReadyAddSpeed = false;
        }

        GameFuncShow.Instance.GameShowUpdate();
    }

    private void pause(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        GameController.instance.setState(GameState.Pause);
        /*调出插屏式广告或跳转*/
        CytarenSdk.Instance.ShowInterstitial();
    }

    private void control(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        // 重力控件与按钮控件的切换控制
        if (GlobalData.isGravityControl)
        {
            GlobalData.isGravityControl = false;
        }
        else
        {
            GlobalData.isGravityControl = true;
        }
        setControl(GlobalData.isGravityControl);

        GameData.setGravity(GlobalData.isGravityControl);
        GameData.saveData();
        GameFuncShow.Instance.FuncShowLogic();
    }

    private void reduceSpeed(GameObject obj, bool isPressed)
    {
        if (isPressed)
        {
            isReduceSpeed = true;

            // Same tutorial hook as addSpeed, keyed on entry 7.
            if (!GameData.hasPassTutorial[7])
            {
                TurtorialManager.instance.onButtonClick();
            }
        }
        else
        {
            isReduceSpeed = false;
        }

        GameFuncShow.Instance.GameShowUpdate();
    }

    public void reset()
    {
        // Clears every input and fade flag and hides the overlay instantly. It also restores the
        // grey time colour that the time-trail warning turns red.
        isReduceSpeed = false;
        isAddSpeed = false;
        isBtAddSpeedPressed = false;
        isReadyAddSpeed = false;
		
		isSetBlackScreen = false;
		isSetNormalScreen = false;
        blackScreen.alpha = 0;
        speedRatio = 0;
        directionRatio = 0;
        isBrake = false;

        timeValue.color = new Color(0.39f, 0.39f, 0.39f, 1);

        show();
        GameFuncShow.Instance.FuncShowLogic();
    }

    private void setControl(bool isGravityControl)
    {
        // Exactly one of the tilt and joystick objects stays active.
        gravity.gameObject.SetActiveRecursively(isGravityControl);
        joyStick.gameObject.SetActiveRecursively(!isGravityControl);
    }


    public void setToBlackScreen()
    {
        isSetBlackScreen = true;
        isSetNormalScreen = false;
    }

    public void setToNormalScreen()
    {
        isSetNormalScreen = true;
        isSetBlackScreen = false;
    }

    public void show()
    {

        // Throttle flags are cleared, so a button held across a hide and show does not keep
        // accelerating.
        isBtAddSpeedPressed = false;
        this.isAddSpeed = false;
        this.isReadyAddSpeed = false;
        this.isReduceSpeed = false;
        this.gameObject.SetActiveRecursively(true);
        outFlag.gameObject.SetActiveRecursively(false);
        addTimeHint.gameObject.SetActiveRecursively(false);
        timeHintInKnockOut.SetActiveRecursively(false);
        timeHintInTimaTrail.gameObject.SetActiveRecursively(false);
        finalLapFlag.SetActiveRecursively(false);
        showLaps();
        wrongDirection.enabled = false;
        // The countdown stays visible only if the race has not started yet.
        if (GameController.instance.startRace)
        {
            countStartTime.gameObject.SetActiveRecursively(false);
        }
        setControl(GlobalData.isGravityControl);
        GameFuncShow.Instance.FuncShowLogic();
    }

    public void showAddTimeHint(float addedTime)
    {
        // The "00" format pads to two digits and rounds, so 5 becomes "+ 05s" and 12.6 becomes "+
        // 13s".
        addTimeHint.text = "+ " + addedTime.ToString("00") + "s";
        addTimeHint.gameObject.SetActiveRecursively(true);
        // Invoke calls by method name, so renaming hideAddTimeHint, hideFinalLap or hideOutFlag
        // breaks these timers without a compile error.
        Invoke("hideAddTimeHint", 1);
    }

    private void showFinalLap()
    {
        // The final-lap banner appears for 3 seconds, and only once the race has started.
        if (GameController.instance.startRace)
        {
            finalLapFlag.SetActiveRecursively(true);
            Invoke("hideFinalLap", 3);
        }
        GameFuncShow.Instance.FuncShowLogic();
    }


    public void showLaps()
    {
        // Knock-out races show no lap count.
        if (GlobalData.currentPlayMethod == PlayMethod.KnockOut)
        {
            lapsValue.text = "0/0";
        }
        else
        {
            // The shown lap is the one in progress, capped at the total. With 3 laps and
            // hasPassedLaps 3 the label reads 3/3. With hasPassedLaps 2 it also reads 3/3 and
            // triggers the final-lap banner.
            if (GlobalData.currentPlayMethod != PlayMethod.KnockOut && playerMoto.hasPassedLaps + 1 == GlobalData.laps)
            {
                showFinalLap();
            }

            int temp = playerMoto.hasPassedLaps + 1;
            if (temp > GlobalData.laps)
            {
                temp = GlobalData.laps;
            }
            lapsValue.text = temp.ToString() + "/" + GlobalData.laps.ToString();
        }

        GameFuncShow.Instance.FuncShowLogic();
    }

    public void showOutFlag(string name)
    {
        outFlag.gameObject.SetActiveRecursively(true);
        outFlag.text = name + " out";
        Invoke("hideOutFlag", 3);
    }

    private void showOutTimeHint(int timeNum)
    {
        timeHintValueInKnockOut.text = timeNum.ToString();
    }

    public void showStartTime(int time)
    {
        // The countdown beep plays while startRaceTime is above 0, and the start sound plays
        // otherwise.
        if (GameController.instance.startRaceTime > 0)
        {

            AudioController.instance.play(AudioType.CountDown321);
        }
        else
        {

            AudioController.instance.play(AudioType.CountDownGo);
        }

        countStartTime.gameObject.SetActiveRecursively(true);
        // Lights are only switched off here. At 2 green and yellow go off, at 1 green goes off,
        // and any other value changes no light.
        if (time == 2)
        {
            greenLight.SetActiveRecursively(false);
            yellowLight.SetActiveRecursively(false);
        }
        else if (time == 1)
        {
            greenLight.SetActiveRecursively(false);
        }
        GameFuncShow.Instance.GameShowUpdate();
    }

    public void showTimeTrailHint(int timeNum)
    {
        timeHintInTimaTrail.text = timeNum.ToString();
    }

    private void switchVision(GameObject obj, bool isPressed)
    {
        // Held view button: isSwitchVision is true only while the button is pressed.
        if (isPressed)
        {
            GameController.instance.isSwitchVision = true;
        }
        else
        {
            GameController.instance.isSwitchVision = false;
        }

        GameFuncShow.Instance.FuncShowLogic();
    }

    void Update()
    {
        // The brake hint fires every frame while all conditions hold: speed above 90, entry 7 of
        // hasPassTutorial false, no crash, race not complete and game not paused.
        if (GameController.instance.isDetectSpeed && playerMoto.speed > 90 && !GameData.hasPassTutorial[7] && !playerMoto.isCrash && !GameController.instance.hasComplete && !(GlobalData.gameState == GameState.Pause))
        {

            TurtorialManager.instance.onHintBrake();
        }

        // Only one fade runs at a time. At alphaChangeSpeed 2 a full fade takes half a second.
        if (isSetBlackScreen)
        {
            blackScreen.alpha += Time.deltaTime * alphaChangeSpeed;
            if (blackScreen.alpha >= 1)
            {
                isSetBlackScreen = false;
            }
        }
        else if (isSetNormalScreen)
        {
            blackScreen.alpha -= Time.deltaTime * alphaChangeSpeed;
            if (blackScreen.alpha <= 0)
            {
				isSetNormalScreen = false;
            }
        }

        speedPercent = Mathf.Clamp01(playerMoto.speed / playerMoto.motoMaxSpeed);
        // Displayed speed is 1.5 times the motor speed, so 100 shows as 150 km/h. bestSpeed stores
        // this display value truncated to int.
        showSpeed = playerMoto.speed * 1.5f;
        if (showSpeed > GameData.bestSpeed)
        {
            GameData.bestSpeed = (int)showSpeed;
        }
        // Achievement entry 1 advances one step per frame, and only from the step just below: -1
        // to 0 at 120, 0 to 1 at 160, 1 to 2 at 180, and 2 to 3 at 200. With the entry at -1 and a
        // shown speed of 210, only the top branch runs and the entry stays -1.
        if (showSpeed >= 200)
        {
            if (GameData.canGetAchievementIndex[1] == 2)
            {
                GameData.canGetAchievementIndex[1] = 3;
            }
        }
        else if (showSpeed >= 180)
        {
            if (GameData.canGetAchievementIndex[1] == 1)
            {
                GameData.canGetAchievementIndex[1] = 2;
            }
        }
        else if (showSpeed >= 160)
        {
            if (GameData.canGetAchievementIndex[1] == 0)
            {
                GameData.canGetAchievementIndex[1] = 1;
            }
        }
        else if(showSpeed >= 120)
        {
            if (GameData.canGetAchievementIndex[1] == -1)
            {
                GameData.canGetAchievementIndex[1] = 0;
            }
        }

        speedValue.text = showSpeed.ToString("000") + " km/h";

        if (GlobalData.currentPlayMethod != PlayMethod.TimeTrail)
        {
            // Normal races show levelTime and knock-out races show knockOutLeftTime, both printed
            // as minutes and seconds, so 125.7 reads 02:05.
            float leftTimeNum = GameController.instance.levelTime;
            if (GlobalData.currentPlayMethod == PlayMethod.KnockOut)
            {
                leftTimeNum = GameController.instance.knockOutLeftTime;
            }
            timeValue.text = ((int)(leftTimeNum / 60)).ToString("00") + ":" + ((int)(leftTimeNum % 60)).ToString("00");
            if (GlobalData.currentPlayMethod == PlayMethod.KnockOut)
            {

                // The knock-out warning shows the whole seconds left only while 0 < time ≤ 6. It
                // is activated or hidden only on the frame the range is entered or left.
                if (GameController.instance.knockOutLeftTime > 0 && GameController.instance.knockOutLeftTime <= 6)
                {
                    if (!timeHintInKnockOut.active)
                    {
                        timeHintInKnockOut.SetActiveRecursively(true);
                    }
                    showOutTimeHint((int)GameController.instance.knockOutLeftTime);
                }
                else
                {
                    if (timeHintInKnockOut.active)
                    {
                        hideOutTimeHint();
                    }
                }
            }
        }
        else
        {
            float leftTimeNum = GameController.instance.timeTrailTimeLeft;

            int leftMin = (int)(leftTimeNum / 60);
            int leftSec = (int)(leftTimeNum % 60);
            timeValue.text = leftMin.ToString("00") + ":" + leftSec.ToString("00");
            // At 6 seconds or less, the time-trail hint shows leftSec and the clock turns red.
            // Both revert on the first frame above 6.
            if (leftTimeNum <= 6)
            {
                if (!timeHintInTimaTrail.gameObject.active)
                {
                    timeHintInTimaTrail.gameObject.SetActiveRecursively(true);
                    timeValue.color = new Color(1, 0, 0, 1);
                }
                showTimeTrailHint(leftSec);
            }
            else
            {
                if (timeHintInTimaTrail.gameObject.active)
                {
                    hideTimeTrailHint();
                    timeValue.color = new Color(0.39f, 0.39f, 0.39f, 1);

                }
            }
        }


        // After the start the rank is shown out of 6; before that the label just reads 6.
        if (GameController.instance.startRace)
        {
            rank.text = (GameController.instance.getMotoRank(GameController.instance.playerLoadID)).ToString() + "/6";
        }
        else
        {
            rank.text = "6";
        }

        // The wrong-way sprite mirrors isWrongDirection every frame.
        if (playerMoto != null)
        {
            if (playerMoto.isWrongDirection)
            {
                wrongDirection.enabled = true;
            }
            else
            {
                wrongDirection.enabled = false;
            }
        }

        GameFuncShow.Instance.GameShowUpdate();
    }
}
