using UnityEngine;

public class Platform
{
	public static bool hasWaitFakeLoadingOver { get { return Loading.hasGet100; } }
	public static string[] notification = new string[] { "Your daily bonus is ready, come and claim it!", "Your bikes miss you, come back and race!" };

	private static int billingIndex;
	private static bool isPaid;

	// false only when the store reports item index paid
	public static bool callBilling (int index)
	{
		if (Application.platform != RuntimePlatform.Android) {
			return true;
		}
		billingIndex = index;
		isPaid = false;
		CytarenSdk.PaySuccess -= onPaySuccess;
		CytarenSdk.PaySuccess += onPaySuccess;
		CytarenSdk.Instance.PayFor (index);
		return !isPaid;
	}

	static void onPaySuccess (string id)
	{
		if (CytarenSdk.Instance.GetItemIdx (id) == billingIndex) {
			isPaid = true;
		}
	}

	public static void setNotification (int id, bool isOn, long delay, string title, string text)
	{
		callPhone ("setNotification", id, isOn, delay, title, text);
	}

	public static void rating ()
	{
		callPhone ("rating");
	}

	public static void showFeatureView ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			CytarenSdk.Instance.ShowBannerAd ();
		}
	}

	public static void hideFeatureView ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			CytarenSdk.Instance.HideBannerAd ();
		}
	}

	public static void hideFullScreenSmall ()
	{
		CytarenSdk.Instance.CloseQuitGame ();
	}

	public static void showMoreGames ()
	{
		CytarenSdk.Instance.OpenMoreGame ();
	}

	public static void playRewardVideo ()
	{
		CytarenSdk.PlayVideo (rewardVideoOver);
	}

	// the reward the pop window tells of: money 100 in the money store, else gold 1
	static void rewardVideoOver ()
	{
		if (UIMoney.instance != null) {
			GameData.currentMoney += 100;
			GameData.setMoney (GameData.currentMoney);
		} else {
			GameData.currentGold += 1;
			GameData.setGold (GameData.currentGold);
		}
		GameData.saveData ();
		if (UIPublic.instance != null) {
			UIPublic.instance.refreshMoneyAndGold ();
		}
	}

	public static void setDailyBonusDay ()
	{
		callPhone ("setDailyBonusDay", DailyTimeManger.Instance.LastRewardDay ());
	}

	public static int getBonusAlreadyGetCount ()
	{
		return DailyTimeManger.Instance.getBonusAlreadyGetCount ();
	}

	static void callPhone (string method, params object[] args)
	{
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		using (AndroidJavaClass platform = new AndroidJavaClass ("com.game.platform.Platform")) {
			platform.CallStatic (method, args);
		}
	}
}
