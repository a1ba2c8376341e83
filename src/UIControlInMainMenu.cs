using UnityEngine;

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

	public void hideExit() { }
}
