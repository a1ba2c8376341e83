/*
 * The main menu home screen. It wires the career, quick race, settings and daily bonus buttons to
 * MainMenuGameControl, GlobalData and the tutorial. Quick race stays disabled, with a lock icon
 * and hint shown, until GameData.isMotoBuy[1] is true, and both show and enableControl apply that
 * check. The connection hint is a prefab loaded from Resources on demand, parented to this screen
 * and removed three seconds later; uiHintConnection tracks it so repeated calls reuse one copy.
 * show must run after creation to reparent, rescale and set the lock state.
 */
using UnityEngine;

public class UIHomePage : MonoBehaviour
{

    public UIButton btCareer;
    public UIButton btQuickGame;
    public UIButton btSetting;
    public UIButton btDailyBonus;
    private GameObject uiHintConnection;
    public int saleHour=48;
    public GameObject smallButton;
    private long timeLeft;
    public GameObject lockIcon;
    public GameObject unlockQuickGameHint;
    public static UIHomePage instance;

    void Awake ()
    {
        instance = this;
        UIEventListener.Get(btCareer.gameObject).onClick = goToCareerMode;
        UIEventListener.Get(btQuickGame.gameObject).onClick = goToQuickGame;
        UIEventListener.Get(btSetting.gameObject).onClick = goToSetting;
        UIEventListener.Get(btDailyBonus.gameObject).onClick = dailyBonus;
		GameFuncShow.Instance.FuncShowLogic();
    }
	
	void dailyBonus(GameObject obj){
		AudioController.instance.play(AudioType.Button_Press);
		MainMenuGameControl.instance.showDailyBonus();
	}

    public void disableControl()
    {
        // Every button is disabled here, but enableControl re-applies the quick race lock instead
        // of enabling it unconditionally.
        btCareer.isEnabled = false;
        btQuickGame.isEnabled = false;
        btSetting.isEnabled = false;
        btDailyBonus.isEnabled = false;
		GameFuncShow.Instance.FuncShowLogic();
    }

    public void enableControl()
    {
        btCareer.isEnabled = true;
        if (GameData.isMotoBuy[1])
        {
            btQuickGame.isEnabled = true;
        }else {
            btQuickGame.isEnabled = false;
        }
        btSetting.isEnabled = true;
        btDailyBonus.isEnabled = true;
		GameFuncShow.Instance.GameShowUpdate();
    }

    void goToCareerMode (GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        GlobalData.currentRaceType = RaceType.Normal;
        TurtorialManager.instance.onButtonClick();
        MainMenuGameControl.instance.setState (GameState.CareerUI);
        GameFuncShow.Instance.FuncShowLogic();
    }
	
	void goToQuickGame (GameObject obj)
	{
        AudioController.instance.play(AudioType.Button_Press);
        GlobalData.currentRaceType = RaceType.QuickRace;
        MainMenuGameControl.instance.setState(GameState.QuickStart);
	}

    void goToSetting(GameObject obj) {
        AudioController.instance.play(AudioType.Button_Press);
        // Any connection hint is removed first so it does not stay on screen over the settings
        // view.
        hideHintNet();
        MainMenuGameControl.instance.showSetting();
    }

    public void hide ()
    {
        Object.Destroy (gameObject);
    }

    void hideHintNet ()
    {
        // After Destroy, Unity's overloaded null check treats the destroyed hint as null, so the
        // next hintNet creates a fresh one.
        if (uiHintConnection != null) {
            Object.Destroy (uiHintConnection);
        }
    }

    void hintNet ()
    {
        // A hint already on screen is reused, so only the tween restart and the three-second timer
        // repeat.
        if (uiHintConnection == null) {
            uiHintConnection = Instantiate (Resources.Load ("UI/UIHintConnection")) as GameObject;
        }
        if (uiHintConnection != null) {
            uiHintConnection.transform.parent = transform;
            uiHintConnection.transform.localScale = Vector3.one;
            TweenPosition tp = uiHintConnection.GetComponent<TweenPosition> ();
            // Placing the hint at the tween's from position before enabling it replays the slide
            // from the start every time.
            uiHintConnection.transform.localPosition = tp.from;
            tp.enabled = true;
            Invoke ("hideHintNet", 3);
        }
		GameFuncShow.Instance.FuncShowLogic();
    }
	
	void moreGame (GameObject obj)
	{
        AudioController.instance.play(AudioType.Button_Press);
        hideHintNet ();
        Platform.showMoreGames ();
        GameData.hasShowMoreGame = true;
        GameData.setHasShowMoreGame (true);
        GameData.saveData ();
		GameFuncShow.Instance.FuncShowLogic();
    }

    void normaliseScale ()
    {
        Transform[] children = transform.GetComponentsInChildren<Transform> ();
        for (int i = 0; i < children.Length; i++) {
            children [i].localScale = Vector3.one;
        }
		GameFuncShow.Instance.FuncShowLogic();
    }

    void OnDestroy ()
    {
        instance = null;
    }

    public void show ()
    {
        transform.parent =UIControlInMainMenu.instance.transform;
        normaliseScale ();
        // Uses the same isMotoBuy[1] check as enableControl, and here also toggles the lock icon
        // and the unlock hint.
        if (GameData.isMotoBuy[1])
        {
            btQuickGame.isEnabled = true;
            lockIcon.SetActiveRecursively(false);
            unlockQuickGameHint.SetActiveRecursively(false);
        }
        else
        {
            btQuickGame.isEnabled = false;
            lockIcon.SetActiveRecursively(true);
            unlockQuickGameHint.SetActiveRecursively(true);
        }
        // The career-mode tutorial hint appears only once a player name has been created.
        if (GameData.hasCreateName){
			TurtorialManager.instance.onHintCareerMode();
        }
		GameFuncShow.Instance.FuncShowLogic();
    }
    void Update() { 
        
    }
}
