using UnityEngine;

// The main menu. It loads the saved game and the data at start; after the title and the loading, init shows the
// state the game is in (the home page at launch, or the screen a race came back to). The screens are prefabs
// under Resources/UI, each shown with the top bar: a state's screen (home page, career, quick race, garage) is kept,
// hidden, under the store and achievement screens, and setState(state, false) shows it again.
public class MainMenuGameControl : MonoBehaviour
{
	public static MainMenuGameControl instance;
	public UIRoot thisRoot;
	public Garage garage;

	[System.Serializable]
	public class Garage
	{
		public Transform motoShowPlatform;
	}

	private GameObject stateScreen;

	void Awake()
	{
		instance = this;
		GameData.loadData();
		MotoData.init();
		AchievementData.init();
		AchievementData.getAchievementData();
	}

	void Start()
	{
		AudioController.instance.play(AudioType.Menu);
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && UIExit.instance == null)
		{
			load<UIExit>().show();
		}
	}

	private T load<T>() where T : Component
	{
		GameObject obj = Instantiate(Resources.Load("UI/" + typeof(T).Name)) as GameObject;
		return obj.GetComponent<T>();
	}

	public void init()
	{
		GameState state = GlobalData.gameState;
		if(state != GameState.CareerUI && state != GameState.QuickStart && state != GameState.SelectMoto)
		{
			state = GameState.HomePage;
		}
		setState(state);
		if(state == GameState.HomePage && !GameData.hasBuySale)
		{
			load<UISale>().show();
		}
	}

	public void setState(GameState state)
	{
		setState(state, true);
	}

	public void setState(GameState state, bool isNewScreen)
	{
		hideOverlays();
		TurtorialManager.instance.hideHint();
		if(isNewScreen || stateScreen == null)
		{
			if(UIHomePage.instance != null)
			{
				UIHomePage.instance.hide();
			}
			if(UICareerMode.instance != null)
			{
				UICareerMode.instance.hide();
			}
			if(UIQuickStart.instance != null)
			{
				UIQuickStart.instance.hide();
			}
			if(UISelectMoto.instance != null)
			{
				UISelectMoto.instance.hide();
			}
			GlobalData.gameState = state;
			switch(state)
			{
			case GameState.CareerUI:
				UICareerMode career = load<UICareerMode>();
				career.show();
				stateScreen = career.gameObject;
				break;
			case GameState.QuickStart:
				UIQuickStart quickStart = load<UIQuickStart>();
				quickStart.show();
				stateScreen = quickStart.gameObject;
				break;
			case GameState.SelectMoto:
				UISelectMoto selectMoto = load<UISelectMoto>();
				selectMoto.show();
				stateScreen = selectMoto.gameObject;
				break;
			default:
				UIHomePage homePage = load<UIHomePage>();
				homePage.show();
				stateScreen = homePage.gameObject;
				break;
			}
		}
		stateScreen.SetActive(true);
		showPublic();
	}

	private void showPublic()
	{
		if(UIPublic.instance == null)
		{
			load<UIPublic>();
		}
		UIPublic.instance.show();
	}

	// Closes the store, achievement and the dialogs; the state's screen stays.
	private void hideOverlays()
	{
		UIControlInMainMenu ui = UIControlInMainMenu.instance;
		ui.isShowGold = false;
		ui.isShowMoney = false;
		ui.isShowAchievement = false;
		ui.isShowPopWindow = false;
		ui.isShowGoldNotEnoughPop = false;
		ui.isShowMoneyNotEnoughPop = false;
		ui.isShowVideoReward = false;
		if(UIGold.instance != null)
		{
			UIGold.instance.hide();
		}
		if(UIMoney.instance != null)
		{
			UIMoney.instance.hide();
		}
		if(UIAchievement.instance != null)
		{
			UIAchievement.instance.hide();
		}
		hideSetting();
		hideDailyBonus();
		hideSale();
		hidePopWindow();
		ui.hideExit();
	}

	// The store and achievement screens take the place of the state's screen.
	private void showOverlay()
	{
		hideOverlays();
		stateScreen.SetActive(false);
	}

	public void showSetting()
	{
		if(UISetting.instance == null)
		{
			load<UISetting>().show();
		}
	}

	public void hideSetting()
	{
		if(UISetting.instance != null)
		{
			UISetting.instance.hide();
		}
	}

	public void showDailyBonus()
	{
		if(UIDailyBonus.instance == null)
		{
			load<UIDailyBonus>().show();
		}
	}

	public void hideDailyBonus()
	{
		if(UIDailyBonus.instance != null)
		{
			UIDailyBonus.instance.hide();
			UIPublic.instance.refreshMoneyAndGold();
		}
	}

	public void showAchievement()
	{
		if(UIAchievement.instance == null)
		{
			showOverlay();
			UIControlInMainMenu.instance.isShowAchievement = true;
			load<UIAchievement>().show();
			showPublic();
		}
	}

	public void showGold()
	{
		if(UIGold.instance == null)
		{
			showOverlay();
			UIControlInMainMenu.instance.isShowGold = true;
			load<UIGold>().show();
			showPublic();
		}
	}

	public void showMoney()
	{
		if(UIMoney.instance == null)
		{
			showOverlay();
			UIControlInMainMenu.instance.isShowMoney = true;
			load<UIMoney>().show();
			showPublic();
		}
	}

	public void hideSale()
	{
		if(UISale.instance != null)
		{
			UISale.instance.hide();
		}
	}

	// The caller sets which pop it is (UIControlInMainMenu's isShowGoldNotEnoughPop, isShowMoneyNotEnoughPop or isShowVideoReward).
	public void showPopWindow()
	{
		UIControlInMainMenu.instance.isShowPopWindow = true;
		UIPublic.instance.disableControl();
		load<UIPopWindow>().show();
	}

	public void hidePopWindow()
	{
		if(UIPopWindow.instance != null)
		{
			UIPopWindow.instance.hide();
		}
	}
}
