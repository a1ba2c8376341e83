using UnityEngine;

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

	void Awake()
	{
		instance = this;
	}

	public void init() { }
	public void setState(GameState state) { }
	public void setState(GameState state, bool b) { }
	public void showSetting() { }
	public void hideSetting() { }
	public void showDailyBonus() { }
	public void hideDailyBonus() { }
	public void showAchievement() { }
	public void showGold() { }
	public void showMoney() { }
	public void hideSale() { }
	public void hidePopWindow() { }
}
