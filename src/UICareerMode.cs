/*
 * Builds the career level select. show() attaches the panel to the main menu, resets scales and
 * fixes the count at 40 levels. It creates one item per level, filling in its track image, race
 * type, ID, rank and cup, and hands the items to myscrollview. It then centers the grid on the
 * last unlocked level and hides the scroll view briefly. setScrollActive turns it back on,
 * refreshes lock and rank display and, when a level was just unlocked, locks input while Update
 * animates the glare and completeUnlock restores input. The Next button starts the level chosen by
 * myscrollview, but only if it is unlocked.
 */
using UnityEngine;
using System;

public class UICareerMode : MonoBehaviour {
    public GameObject NextBtn;
    public MyScrollView myscrollview;
	
	public UIButton[] btSelectTrack;
    public UILevelItem[] levelItem;
    public UnityEngine.Object itemPrefab;
    public Transform grid;

    UICenterOnChild uiGridCenter;
    public UIScrollView thisScrollView;
    UIWidget thisWidget;
    public GameObject scrollView;

    int levelCount;
	
	public static UICareerMode instance;

    int lastUnlockIndex;

    bool isUnlockLevel = false;
	
	[HideInInspector]
	public UIRoot thisRoot;
	public Transform scroll;
	
	Texture[] trackTexture=new Texture[5];
	Texture[] raceIconTexture=new Texture[3];
	Texture[] cupTexture=new Texture[3];
	
	
	/// <summary>
	/// This list is indexed by LevelData trackID, one texture per track.
	/// </summary>
	string[] trackName=new string[]{"mountain_city","AGT_city","indiana_city","Brazil01_city","Mala_city"};
	/// <summary>
	/// These names are indexed by raceType - 1, so raceType runs from 1 to 3. They serve both as
	/// texture names and as the race label text.
	/// </summary>
	string[] raceIconName=new string[]{"Normal","KnockOut","TimeLimit"};
	Vector2[] raceIconSize=new Vector2[]{new Vector2(63,49),new Vector2(63,49),new Vector2(63,49)};
	string[] cupName=new string[]{"goldCup","silverCup","bronzeCup"};
	
	/// <summary>
	/// The value is a fill rate per second; at 5 the glare goes from 0 to 1 in about 0.2 seconds.
	/// </summary>
	public float unlockFillAmountChangeSpeed=5;
	
	/// <summary>
	/// This list is indexed by rank - 1. Ranks above 6 show no rank at all.
	/// </summary>
	string[] rankTXT=new string[]{"1st","2nd","3rd","4th","5th","6th"};



    void activeWidget()
    {
        // Turns back on the grid widget that centerCurrentLevel turns off.
        thisWidget.enabled = true;
    }
    void Awake()
    {
        instance=this;
        uiGridCenter = grid.GetComponent<UICenterOnChild>();
        thisWidget = grid.GetComponent<UIWidget>();
        GameFuncShow.Instance.GameShowUpdate();
    }
    void centerCurrentLevel()
    {
        thisWidget.enabled = false;
        Transform current = getCurrentCenterLevel();
        uiGridCenter.CenterOn(current);

        // The scroll view is switched off and then turned back on by setScrollActive after a delay
        // of two frames' deltaTime.
        NGUITools.SetActive(scrollView, false);
        Invoke("setScrollActive", Time.deltaTime * 2);
        GameFuncShow.Instance.GameShowUpdate();
    }

    /// <summary>
    /// 在出现解锁关卡时候处理
    /// </summary>
    void completeUnlock()
    {
        // Runs 0.5 seconds after the glare fills. It removes the new level's lock and restores
        // input on this panel and on UIPublic.
        levelItem[lastUnlockIndex].lockIcon.SetActiveRecursively(false);
        enableControl();
        if (UIPublic.instance != null)
        {
            UIPublic.instance.enableControl();
        }
        GameFuncShow.Instance.GameShowUpdate();
    }

    public void disableControl()
    {
        for (int i = 0; i < btSelectTrack.Length; i++)
        {
            btSelectTrack[i].isEnabled = false;
        }
        thisScrollView.enabled = false;
        GameFuncShow.Instance.GameShowUpdate();
    }

    public void enableControl()
    {
        for (int i = 0; i < btSelectTrack.Length; i++)
        {
            // isLevelUnlock is indexed by levelID - 1, so level IDs start at 1.
            if (!GameData.isLevelUnlock[LevelData.levels[i].levelID - 1])
            {
                btSelectTrack[i].isEnabled = true;//把锁着的关卡设置为可点击
            }
            else
            {
                btSelectTrack[i].isEnabled = true;
            }
        }
        thisScrollView.enabled = true;

        GameFuncShow.Instance.GameShowUpdate();
    }

    Transform getCurrentCenterLevel()
    {
        int currentIndex = 0;
        currentIndex = lastUnlockIndex;

        // Clamps the index to 1..38. For example, a lastUnlockIndex of -1 centers item 1 and 39
        // centers item 38.
        if (currentIndex < 1)
        {
            currentIndex = 1;
        }
        else if(currentIndex > 38)
        {
            currentIndex = 38;
        }

        GameFuncShow.Instance.GameShowUpdate();
        return levelItem[currentIndex].transform;
    }

    int getLastUnlockLevelindex()
    {
        int lastIndex = 0;
        // The scan stops at the first locked level, and the index just before it is returned. With
        // levels 0–4 unlocked and 5 locked the result is 4. If all 40 are unlocked it is 39, and
        // if level 0 is locked it is -1.
        for (lastIndex = 0; lastIndex < levelCount; lastIndex++)
        {
            if (!GameData.isLevelUnlock[lastIndex])
            {
                break;
            }
        }
        lastIndex--;//把上一个时已解锁的索引返回
        GameFuncShow.Instance.GameShowUpdate();

        return lastIndex;
    }
	
	void getLevelCount()
	{
        levelCount = 40;//写死
	}
	
	public void hide()
	{
		// This hides the platform feature view that show() opened.
		Platform.hideFeatureView();
		Destroy(gameObject);
	}
	
	void levelShow()
	{
		// These arrays are rebuilt with one slot per level, replacing any set in the Inspector.
		// LevelData.levels needs at least levelCount entries.
		btSelectTrack=new UIButton[levelCount];
        levelItem = new UILevelItem[levelCount];
        myscrollview.scrollItems = new GameObject[levelCount];
		
		loadAsset();

        for (int i = 0; i < levelCount; i++)
        {
            levelItem[i] = (Instantiate(itemPrefab) as GameObject).GetComponent<UILevelItem>();

            levelItem[i].transform.parent = grid;
            levelItem[i].transform.localScale = Vector3.one;
            // Item names are 1-based (item01..item40), while button names are 0-based
            // (btTrack0..btTrack39). selectTrack matches clicks by these button names.
            levelItem[i].name = "item" + (i + 1).ToString("00");
            levelItem[i].btTrack.name = "btTrack" + i;
            btSelectTrack[i] = levelItem[i].btTrack;
            if (!GameData.isLevelUnlock[LevelData.levels[i].levelID - 1])
            {
                btSelectTrack[i].isEnabled = true;//把锁着的关卡设置为可点击
                levelItem[i].unlockGlare.gameObject.SetActiveRecursively(false);
            }
            else
            {
                levelItem[i].lockIcon.SetActiveRecursively(false);
            }
            levelItem[i].trackBackground.mainTexture = trackTexture[LevelData.levels[i].trackID];
            levelItem[i].raceLabel.text = raceIconName[LevelData.levels[i].raceType - 1];
            levelItem[i].levelID.text = LevelData.levels[i].levelID.ToString();

            // Ranks 1–3 get a cup texture, so rank 2 shows "2nd" with silverCup. Ranks 4–6 show
            // only the text, and anything above 6 hides the rank. Ranks are expected to be 1 or
            // more.
            int rankData = GameData.levelRank[LevelData.levels[i].levelID - 1];
            if (rankData > 6)
            {
                levelItem[i].rankObj.SetActiveRecursively(false);
            }
            else
            {
                levelItem[i].rankNum.text = rankTXT[rankData - 1];
                if (rankData > 3)
                {
                    levelItem[i].cup.gameObject.SetActiveRecursively(false);
                }
                else
                {
                    levelItem[i].cup.mainTexture = cupTexture[rankData - 1];
                }
            }
        }
        for (int i = 0; i < levelCount; i++)
        {
            myscrollview.scrollItems[i] = levelItem[i].gameObject;
        }
        UIEventListener.Get(NextBtn).onClick = SelectTrackNext;

        GameFuncShow.Instance.GameShowUpdate();
	}
	
	void loadAsset(){
		for(int i=0;i<trackTexture.Length;i++)
		{
			trackTexture[i]=Resources.Load("UITexture/citys/"+trackName[i]) as Texture;
		}
		for(int i=0;i<raceIconTexture.Length;i++)
		{
			raceIconTexture[i]=Resources.Load("UITexture/"+raceIconName[i]) as Texture;
		}
		for(int i=0;i<cupTexture.Length;i++)
		{
			cupTexture[i]=Resources.Load("UITexture/"+cupName[i]) as Texture;
		}

        GameFuncShow.Instance.FuncShowLogic();
	}
	
	void normaliseScale()
	{
		Transform[] tt=transform.GetComponentsInChildren<Transform>();
		for(int i=0;i<tt.Length;i++)
		{
			tt[i].localScale=Vector3.one;
		}
		
		if(MainMenuGameControl.instance!=null)
		{
			thisRoot=MainMenuGameControl.instance.thisRoot;
		}
		else if(GameController.instance!=null)
		{
			thisRoot=GameController.instance.thisRoot;
		}
		
		if(thisRoot != null)
        {
            //不做缩放
		}

        GameFuncShow.Instance.GameShowUpdate();
	}
	
	void OnDestroy(){
		instance=null;
	}

    private void SelectTrackNext(GameObject obj)
    {
        // curSelectItem is used directly as an index into LevelData.levels. If that level is
        // locked, nothing is selected.
        int index = myscrollview.curSelectItem;
        if (GameData.isLevelUnlock[LevelData.levels[index].levelID - 1])
        {
            GlobalData.currentLevel = LevelData.levels[index];

            GlobalData.currentTrackID = GlobalData.currentLevel.trackID;
            GlobalData.currentPlayMethod = (PlayMethod)GlobalData.currentLevel.raceType;
            GameData.setCurrentTrackID(GlobalData.currentTrackID);
            GameData.saveData();
            TurtorialManager.instance.onButtonClick();

            MainMenuGameControl.instance.setState(GameState.SelectMoto);
        }

        GameFuncShow.Instance.GameShowUpdate();
    }

	void selectTrack(GameObject obj)
	{
        AudioController.instance.play(AudioType.Button_Press);
		// This matches the clicked button by name and, unlike the Next handler, does not check the
		// unlock state.
		for(int i = 0;i < btSelectTrack.Length; i++)
		{
			if(obj.name.CompareTo(btSelectTrack[i].name)==0)
			{
				GlobalData.currentLevel=LevelData.levels[i];
				
				GlobalData.currentTrackID=GlobalData.currentLevel.trackID;
				GlobalData.currentPlayMethod=(PlayMethod)GlobalData.currentLevel.raceType;
				GameData.setCurrentTrackID(GlobalData.currentTrackID);
				GameData.saveData();
				TurtorialManager.instance.onButtonClick();
				MainMenuGameControl.instance.setState(GameState.SelectMoto);
				break;
			}
		}

        GameFuncShow.Instance.GameShowUpdate();
	}

    void setScrollActive()
    {
        NGUITools.SetActive(scrollView, true);
        // This repeats the lock and rank pass, but here every rank other than 1 hides the cup, so
        // after it only first-place items still show one.
        for (int i = 0; i < levelCount; i++)
        {
            if (!GameData.isLevelUnlock[LevelData.levels[i].levelID - 1])
            {
                btSelectTrack[i].isEnabled = true;//把锁着的关卡设置为可点击
                levelItem[i].unlockGlare.gameObject.SetActiveRecursively(false);
            }
            else
            {
                levelItem[i].lockIcon.SetActiveRecursively(false);
            }
            int rankData = GameData.levelRank[LevelData.levels[i].levelID - 1];
            if (rankData > 6)
            {
                levelItem[i].rankObj.SetActiveRecursively(false);
            }
            else
            {
                levelItem[i].rankNum.text = rankTXT[rankData-1];
                if (rankData != 1)
                {
                    levelItem[i].cup.gameObject.SetActiveRecursively(false);
                }
            }
        }

        // The flag is cleared once used, so the unlock animation plays once. The lock icon is
        // shown again with the glare empty and input frozen until completeUnlock.
        if (GlobalData.unlockNextLevelSuccess)
        {
            levelItem[lastUnlockIndex].lockIcon.SetActiveRecursively(true);
            levelItem[lastUnlockIndex].unlockGlare.fillAmount = 0;
            disableControl();
            if (UIPublic.instance != null)
            {
                UIPublic.instance.disableControl();
            }
            isUnlockLevel = true;
            GlobalData.unlockNextLevelSuccess = false;
        }

        GameFuncShow.Instance.GameShowUpdate();
    }

	public void show()
	{
		transform.parent=UIControlInMainMenu.instance.transform;
		normaliseScale();
		
		getLevelCount();
		levelShow();

		Platform.showFeatureView();
		TurtorialManager.instance.onHintFirstCity();

        // lastUnlockIndex must be set before centerCurrentLevel and before the delayed
        // setScrollActive and Update read it.
        lastUnlockIndex =getLastUnlockLevelindex();
        centerCurrentLevel();

        // SetCenterItem runs a frame later and uses getUnlockLevel as a direct levelItem index, so
        // that value must be within 0..39.
        Invoke("SetCenterItem", Time.deltaTime);

        GameFuncShow.Instance.GameShowUpdate();
	}

    private void SetCenterItem()
    {
        int index=GameData.getUnlockLevel();

        Transform current = levelItem[index].gameObject.transform;

        if (uiGridCenter != null && uiGridCenter.enabled)
        {
            uiGridCenter.CenterOn(current);
        }

        GameFuncShow.Instance.GameShowUpdate();  
    }

    void Update()
    {
        if (isUnlockLevel)
        {
            // The fill grows by deltaTime times the speed each frame. At 1 or more, isUnlockLevel
            // is cleared first so the animations and the completeUnlock call fire only once.
            levelItem[lastUnlockIndex].unlockGlare.fillAmount += Time.deltaTime * unlockFillAmountChangeSpeed;
            if (levelItem[lastUnlockIndex].unlockGlare.fillAmount >= 1)
            {
                isUnlockLevel = false;
                levelItem[lastUnlockIndex].unlockUp.animation.Play("unlockUpMove");
                levelItem[lastUnlockIndex].unlockDown.animation.Play("unlockDownMove");
                Invoke("completeUnlock", 0.5f);
            }
        }
        GameFuncShow.Instance.GameShowUpdate();
    }
}
