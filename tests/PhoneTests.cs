using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using Xunit;

// The phone side: Platform, ads, purchases through the payment bridge, toasts, notifications, the package check.
public class PhoneTests
{
	// The scene's object of that type, or one made beside it when the scene does not hold it.
	static T Have<T>() where T : Component
	{
		T found = Object.FindObjectOfType<T>();
		return found != null ? found : new GameObject(typeof(T).Name).AddComponent<T>();
	}

	// The start, with the ads and payment object of the menu scene started.
	static Game Start(bool android)
	{
		Game game = new Game(android);
		Have<CytarenSdk>();
		game.Do("wait 0.1");
		GameData.loadData();
		Have<AudioController>();
		Have<UIPublic>();
		return game;
	}

	[Fact]
	public void PlatformReachesThePhoneOnlyOnThePhone()
	{
		foreach (bool android in new[] { false, true })
			using (Game game = Start(android))
			{
				Have<DailyTimeManger>();
				int from = game.output.GetStringBuilder().Length;
				Platform.rating();
				Platform.setDailyBonusDay();
				Platform.showFeatureView();
				ValvirelSDK.showToast("Money is not enough!");
				CytarenSdk.showToast("from the ads");
				string printed = game.output.ToString().Substring(from);
				Assert.Equal(android, printed.Contains("Rating: the store's page opened"));
				Assert.Equal(android, printed.Contains("Daily bonus day set: -1"));
				Assert.Equal(android, printed.Contains("Ad: banner shown"));
				Assert.Equal(android, printed.Contains("Toast: Money is not enough!\nToast: from the ads"));
				Assert.Equal(DailyTimeManger.Instance.getBonusAlreadyGetCount(), Platform.getBonusAlreadyGetCount());
				Assert.Empty(game.Exceptions());
			}
	}

	[Fact]
	public void InterstitialsShowOnThePhoneAndTheVideoPaysWhenItEnds()
	{
		foreach (bool android in new[] { false, true })
			using (Game game = Start(android))
			{
				int paid = 0;
				CytarenSdk.Instance.ShowInterstitial();
				CytarenSdk.ShowVideoAd(() => paid++);
				Assert.Equal(0, paid);
				game.Do("wait 1.5");
				Assert.Equal(1, paid);
				CytarenSdk.ShowVideoAd(() => paid++);
				game.Do("wait 1.5");
				Assert.Equal(1, paid);
				string printed = game.output.ToString();
				Assert.Equal(android, printed.Contains("Ad: interstitial shown"));
				Assert.Equal(android, printed.Contains("Toast: Sorry,video is not ready ,please wait !"));
				Assert.Empty(game.Exceptions());
			}
	}

	[Fact]
	public void AGoldPackUnpaidGivesNothingAndOnThePhoneShowsTheUnpaidToast()
	{
		foreach (bool android in new[] { false, true })
			using (Game game = Start(android))
			{
				Have<UIGold>();
				int gold = GameData.currentGold;
				string printed = game.Do("tap btBuyGold0");
				Assert.Equal(gold, GameData.currentGold);
				Assert.True(Platform.callBilling(12));
				Assert.Equal(android, printed.Contains("Toast: {\"code\":-1,\"msg\":\"pay canceled\"}"));
				Assert.Equal(android, game.output.ToString().Contains("Toast: Init Success!"));
				Assert.Empty(game.Exceptions());
			}
	}

	[Fact]
	public void AGoldPackPaidIsGiven()
	{
		using (Game game = Start(true))
		{
			// The payment SDK made to pay: it answers the listener with the product asked for.
			JavaSide.Define("com.ninegame.payment.sdk.SDKUnityCore", (member, args) =>
			{
				Dictionary<string, string> request = JsonSerializer.Deserialize<Dictionary<string, string>>((string)args[1]);
				string data = "{\"" + PayResponse.PRO_NAME + "\":\"gold\",\"" + PayResponse.PRO_ID + "\":\"" + request[SDKUnityProtocolKeys.PRODUCT_ID] + "\"}";
				GameObject.Find("SDKUnityCallbackListener").SendMessage("onSuccessful", "{\"type\":2,\"data\":" + JsonSerializer.Serialize(data) + "}");
				return null;
			});
			UIGold store = Have<UIGold>();
			int gold = GameData.currentGold;
			string printed = game.Do("tap btBuyGold1");
			Assert.Equal(gold + store.goldValue[1], GameData.currentGold);
			Assert.Contains("Toast: Pay Success!", printed);
			Assert.False(Platform.callBilling(12));
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void TheDailyClaimAndTheExitSetTheirNotificationsWhenTheyAreOn()
	{
		foreach (bool on in new[] { false, true })
			using (Game game = Start(true))
			{
				GameData.isNotificationOn = on;
				Have<DailyTimeManger>();
				Have<UIDailyBonus>();
				Have<UIExit>();
				string printed = game.Do("tap btGet0", "tap btYes");
				Assert.Equal(on, printed.Contains("Notification scheduled: id 1, on, in 0 s: " + Platform.notification[0]));
				Assert.Equal(on, printed.Contains("Notification scheduled: id 2, off, in 259200 s: " + Platform.notification[1]));
				Assert.True(Engine.quitting);
				Assert.Empty(game.Exceptions());
			}
	}

	[Fact]
	public void ThePackageCheckQuitsForAnUnsetOrForeignPackage()
	{
		foreach (string package in new[] { "", "com.other.game" })
			using (Game game = new Game(true))
			{
				JavaSide.packageName = "com.some.game";
				GameObject holder = new GameObject("ValvirelSDK");
				holder.SetActive(false);
				holder.AddComponent<ValvirelSDK>().curGamePackage = package;
				holder.SetActive(true);
				Assert.True(Engine.quitting);
				Assert.Contains("Application.Quit", game.output.ToString());
			}
	}

	[Fact]
	public void OnThePhoneTheGarageTurntableAndButtonsTakeTouches()
	{
		using (Game game = Start(true))
		{
			GameState state = GlobalData.gameState;
			GlobalData.gameState = GameState.SelectMoto;
			Transform turntable = Have<MotoShowPlatform>().transform;
			game.Do("press MotoShowPlatform", "wait 0.5", "release MotoShowPlatform");
			GlobalData.gameState = state;
			Assert.NotEqual(0f, turntable.eulerAngles.y);
			GameObject touched = new GameObject("btTouch");
			touched.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 60, 40);
			Button button = touched.AddComponent<Button>();
			button.transform.position = new Vector3(0.5f, 0.5f, 0);
			game.Do("press btTouch");
			Assert.True(button.isEnter);
			game.Do("release btTouch");
			Assert.True(button.isClick);
			Assert.Empty(game.Exceptions());
		}
	}
}
