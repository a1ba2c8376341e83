using UnityEngine;

public class Platform
{
	public static bool hasWaitFakeLoadingOver { get { return Loading.hasGet100; } }
	public static string[] notification = new string[] { "", "" };

	public static bool callBilling(int index) { return true; }
	public static void setNotification(int id, bool isOn, long delay, string title, string text) { }
	public static void rating() { }
	public static void showFeatureView() { }
	public static void hideFeatureView() { }
	public static void hideFullScreenSmall() { }
	public static void showMoreGames() { }
	public static void playRewardVideo() { }
	public static void setDailyBonusDay() { }
	public static int getBonusAlreadyGetCount() { return 0; }
}
