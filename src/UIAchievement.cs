/*
 * Runs the achievements panel. show() attaches the panel under the main-menu UI and resets every
 * child's scale. It then fills currentData with the player's stats and loads the lock textures.
 * Finally it calls refreshUI, which sorts each achievement into completed, claimable or in
 * progress, fills its widgets and renames the item objects so claimable ones come first. Clicking
 * a bonus button calls getBonus, which pays the bonusValue that refreshUI stored for that
 * achievement, advances its tier, redraws and saves. For that reason refreshUI must run before any
 * payout.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIAchievement : MonoBehaviour {
	/// <summary>
	/// Every per-achievement array below is indexed from 0 to AchievementCount - 1, in
	/// AchievementData's order.
	/// </summary>
	public const int AchievementCount = AchievementData.achievementCount;
	
	public Transform scroll;
	[HideInInspector]
	public UIRoot thisRoot;

	public static UIAchievement instance;
	
	private Texture lockTexture;
	private Texture unlockTexture;
	
	[HideInInspector]
	public int[] bonusValue=new int[AchievementCount];
	
	public UIButton[] btGetBonus=new UIButton[AchievementCount];
	public UILabel[] bonusValueTXT=new UILabel[AchievementCount];
	public UILabel[] description=new UILabel[AchievementCount];
	public UITexture[] lockIcon=new UITexture[AchievementCount];
	public UISlider[] progress=new UISlider[AchievementCount];
	public UILabel[] progressTXT=new UILabel[AchievementCount];
	
	/// <summary>
	/// Holds the player's raw stat for each achievement. setCurrentData fills it by fixed index,
	/// and refreshUI compares it with the current tier's threshold.
	/// </summary>
	int[] currentData=new int[AchievementCount];

    public GameObject[] item = new GameObject[AchievementCount];

    string completeStr = "Complete!";
    Vector2 completeSize = new Vector2(100, 32);

    /// <summary>
    /// These three lists are cleared and rebuilt on every refreshUI and decide the order of the
    /// renamed items.
    /// </summary>
    List<int> completeIndexList = new List<int>();
    List<int> canGetIndexList = new List<int>();
    List<int> normalIndexList = new List<int>();

    

    void Awake()
    {
        instance = this;
        for (int i = 0; i < AchievementCount; i++)
        {
            // All buttons share one handler, and getBonus tells them apart only by GameObject
            // name, so the button names must differ.
            UIEventListener.Get(btGetBonus[i].gameObject).onClick = getBonus;
        }
        GameFuncShow.Instance.FuncShowLogic();
    }
	
	void getBonus(GameObject obj)
	{
        AudioController.instance.play(AudioType.Button_Press);
		for(int i = 0;i < AchievementCount; i++)
		{
			if(btGetBonus[i].name.CompareTo(obj.name)==0)
			{
				GameData.currentGold+=bonusValue[i];
				GameData.setGold(GameData.currentGold);
				
				// Moves this achievement to its next tier. Once the index reaches the item's num,
				// refreshUI shows it as complete.
				GameData.nextAchievementGetIndex[i]++;
				GameData.setNextAchievementGetIndex(i,GameData.nextAchievementGetIndex[i]);
				
				if(UIPublic.instance!=null)
				{
					UIPublic.instance.refreshMoneyAndGold();
                    UIPublic.instance.showAchievementHint();
				}
				
				// The refresh runs before saving so that bonusValue and the labels already show
				// the next tier's reward.
				refreshUI();
				GameData.saveData();
				break;
			}
		}
        GameFuncShow.Instance.GameShowUpdate();
	}
	
	public void hide()
	{
		Destroy(gameObject);
	}
	
	void loadLockIcon()
	{
		lockTexture=Resources.Load("UITexture/locked_achievement") as Texture;
		unlockTexture=Resources.Load("UITexture/unlock_achievement") as Texture;
	}
	
	void normaliseScale()
	{
        // GetComponentsInChildren also returns this object's own transform, so the panel root is
        // reset to scale one as well.
        Transform[] tt = transform.GetComponentsInChildren<Transform>();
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

        GameFuncShow.Instance.FuncShowLogic();
	}
	
	void OnDestroy()
	{
		instance=null;
	}

    public void refreshUI()
    {
        completeIndexList.Clear();
        canGetIndexList.Clear();
        normalIndexList.Clear();
        for (int i = 0; i < AchievementCount; i++)
        {
            // An achievement counts as finished once every tier is claimed. For example, with num
            // 3, a next index of 3 marks it complete and hides its button and count.
            if (GameData.nextAchievementGetIndex[i] >= AchievementData.achievementItems[i].num)
            {
                lockIcon[i].mainTexture = unlockTexture;
                description[i].text = completeStr;
                description[i].width = (int)(completeSize.x);
                description[i].height = (int)(completeSize.y);
                progress[i].value = 1;
                progressTXT[i].gameObject.SetActiveRecursively(false);
                btGetBonus[i].gameObject.SetActiveRecursively(false);
                
                completeIndexList.Add(i);
            }
            else
            {
                // The bonus is claimable when the unlocked tier count has reached the next tier to
                // claim. With canGet 1 and next 1 the button is enabled; with canGet 0 and next 1
                // it is locked.
                if (GameData.canGetAchievementIndex[i] >= GameData.nextAchievementGetIndex[i])
                {
                    lockIcon[i].mainTexture = unlockTexture;
                    btGetBonus[i].isEnabled = true;

                    canGetIndexList.Add(i);
                }
                else
                {
                    lockIcon[i].mainTexture = lockTexture;
                    btGetBonus[i].isEnabled = false;

                    normalIndexList.Add(i);
                }
                // Progress is the stat divided by the current tier's threshold. For example, 30
                // against a threshold of 50 gives 0.6, shown as "30/50".
                progress[i].value = (float)currentData[i] / (float)AchievementData.achievementItems[i].achieveValue[GameData.nextAchievementGetIndex[i]];
                progressTXT[i].text = currentData[i].ToString() + "/" + AchievementData.achievementItems[i].achieveValue[GameData.nextAchievementGetIndex[i]].ToString();
                bonusValue[i] = AchievementData.achievementItems[i].reward[GameData.nextAchievementGetIndex[i]];
                bonusValueTXT[i].text = bonusValue[i].ToString();
                // The content text is split at every '('. temp[0] and temp[1] are joined around
                // the threshold, so the '(' is dropped and content needs at least one '('.
                char[] splits=new char[]{'('};
                string[] temp=(AchievementData.achievementItems[i].content.Split(splits));
                description[i].text = temp[0] + AchievementData.achievementItems[i].achieveValue[GameData.nextAchievementGetIndex[i]].ToString() + temp[1];
            }
            
        }

        // The numbers are two-digit and run without gaps across the groups. With 2 claimable and 3
        // in progress, those become item00–item01 and item02–item04, and the completed ones start
        // at item05. Within each group the original index order is kept.
        int iCount = 0;
        //可领取的成就排在最前面
        for (int i = 0; i < canGetIndexList.Count; i++)
        {
            item[canGetIndexList[i]].name = "item" + iCount.ToString("00");
            iCount++;
        }
        //没有领取的
        for (int i = 0; i < normalIndexList.Count; i++)
        {
            item[normalIndexList[i]].name = "item" + iCount.ToString("00");
            iCount++;
        }
        //已经领取的
        for (int i = 0; i < completeIndexList.Count; i++)
        {
            item[completeIndexList[i]].name = "item" + iCount.ToString("00");
            iCount++;
        }

        GameFuncShow.Instance.GameShowUpdate();
    }

    void setCurrentData(){
		// Slot 0 is the platform's count plus one; the other slots copy GameData stats directly.
		currentData[0]=Platform.getBonusAlreadyGetCount()+1;
		currentData[1]=GameData.bestSpeed;
		currentData[2]=GameData.gameLength;
		currentData[3]=GameData.completeRaceNum;
		currentData[4]=GameData.raceGetMoney;
		currentData[5]=GameData.hasMotoNum;
		currentData[6]=GameData.buyColorNum;
		currentData[7]=GameData.upgradeNum;
        GameFuncShow.Instance.GameShowUpdate();
	}

    public void show()
    {
        // The order matters: refreshUI needs currentData from setCurrentData and the textures from
        // loadLockIcon already in place.
        transform.parent = UIControlInMainMenu.instance.transform;
        normaliseScale();
        setCurrentData();

        loadLockIcon();
        refreshUI();
        GameFuncShow.Instance.GameShowUpdate();
    }
}
