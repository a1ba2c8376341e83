using UnityEngine;

// The menu's UI panel: its transform holds the screens; the flags tell which overlay is shown.
public class UIControlInMainMenu : MonoBehaviour
{
	public static UIControlInMainMenu instance;
	public bool isShowGold;
	public bool isShowMoney;
	public bool isShowAchievement;
	public bool isShowPopWindow;
	public bool isShowGoldNotEnoughPop;
	public bool isShowMoneyNotEnoughPop;
	public bool isShowVideoReward;

	void Awake()
	{
		instance = this;
	}

	public void hideExit()
	{
		if(UIExit.instance != null)
		{
			UIExit.instance.hide();
		}
	}
}
