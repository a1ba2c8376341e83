/*
 * Drives the game through the scripted Game host, with android on or off, and checks the
 * phone-only paths from the printed output and the static game state. These paths are the rating
 * page, ads, toasts, store payments answered through a faked Java side, notifications on the daily
 * claim and exit, and the package check that quits. Most tests begin from Home, which passes the
 * title and closes the sale popup. Each test ends by asserting that no exception was logged.
 */
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using Xunit;

// The phone side: Platform, ads, purchases through the payment bridge, toasts, notifications, the package check.
public class PhoneTests
{
	// The start, past the title, with the sale closed.
	static Game Home(bool android)
	{
		Game game = new Game(android);
		// The four-second wait lets the title pass before btClose is tapped, so the sale popup is
		// already up when it is closed.
		game.Do("tap TapToStart", "wait 4", "tap btClose");
		return game;
	}

	[Fact]
	public void PlatformReachesThePhoneOnlyOnThePhone()
	{
		foreach (bool android in new[] { false, true })
			using (Game game = Home(android))
			{
				// Only output written after this point is checked, so text the start already
				// printed, such as its init toast, cannot satisfy the Contains checks.
				int from = game.output.GetStringBuilder().Length;
				Platform.rating();
				Platform.setDailyBonusDay();
				Platform.showFeatureView();
				ValvirelSDK.showToast("Money is not enough!");
				CytarenSdk.showToast("from the ads");
				string printed = game.output.ToString().Substring(from);
				// The assertions compare with the flag rather than with true: the same calls must
				// print on the phone run and print nothing on the desktop run.
				Assert.Equal(android, printed.Contains("Rating: the store's page opened"));
				Assert.Equal(android, printed.Contains("Daily bonus day set: -1"));
				Assert.Equal(android, printed.Contains("Ad: banner shown"));
				Assert.Equal(android, printed.Contains("Toast: Money is not enough!\nToast: from the ads"));
				// Platform's count must agree with DailyTimeManger's on both runs, whatever the
				// platform.
				Assert.Equal(DailyTimeManger.Instance.getBonusAlreadyGetCount(), Platform.getBonusAlreadyGetCount());
				Assert.Empty(game.Exceptions());
			}
	}

	[Fact]
	public void OnThePhoneASecondVideoBeforeTheReloadIsNotReadyAndTheGaragesStartShowsAnInterstitial()
	{
		using (Game game = Home(true))
		{
			// The second btfreegold tap comes before the video has reloaded, so it gets the
			// not-ready toast. Gold ends at 15, which is five above the 10 the start has, from the
			// first video only.
			string printed = game.Do("tap btCareer", "scroll 0", "tap NextBtn", "tap btfreegold", "tap btfreegold", "wait 2", "tap btStart");
			Assert.Contains("Toast: Sorry,video is not ready ,please wait !", printed);
			Assert.Contains("Ad: interstitial shown", printed);
			Assert.Equal(15, GameData.currentGold);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void OnThePhoneAnUnpaidGoldPackGivesNothingAndShowsTheUnpaidToast()
	{
		using (Game game = Home(true))
		{
			// With no payment side defined, the purchase is cancelled: gold stays at 10 and the
			// cancel response itself appears as a toast.
			string printed = game.Do("tap btGold", "tap btBuyGold0");
			Assert.Equal(10, GameData.currentGold);
			Assert.Contains("Toast: {\"code\":-1,\"msg\":\"pay canceled\"}", printed);
			// The init toast is searched in the whole output because it was printed before these
			// taps.
			Assert.Contains("Toast: Init Success!", game.output.ToString());
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void AGoldPackPaidIsGiven()
	{
		using (Game game = Home(true))
		{
			// The payment SDK made to pay: it answers the listener with the product asked for.
			JavaSide.Define("com.ninegame.payment.sdk.SDKUnityCore", (member, args) =>
			{
				// args[1] is read as the JSON request, and its product id is echoed back so the
				// game grants the pack that was tapped.
				Dictionary<string, string> request = JsonSerializer.Deserialize<Dictionary<string, string>>((string)args[1]);
				string data = "{\"" + PayResponse.PRO_NAME + "\":\"gold\",\"" + PayResponse.PRO_ID + "\":\"" + request[SDKUnityProtocolKeys.PRODUCT_ID] + "\"}";
				// The data object is serialized a second time, so it arrives as a JSON string
				// inside the outer message of type 2.
				GameObject.Find("SDKUnityCallbackListener").SendMessage("onSuccessful", "{\"type\":2,\"data\":" + JsonSerializer.Serialize(data) + "}");
				return null;
			});
			string printed = game.Do("tap btGold", "tap btBuyGold1");
			// btBuyGold1 maps to goldValue[1], which is added to the starting 10.
			Assert.Equal(10 + UIGold.instance.goldValue[1], GameData.currentGold);
			Assert.Contains("Toast: Pay Success!", printed);
			Assert.False(Platform.callBilling(12));
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void TheDailyClaimAndTheExitSetTheirNotificationsWhenTheyAreOn()
	{
		foreach (bool on in new[] { false, true })
			using (Game game = Home(true))
			{
				// The flag is set after Home so that it governs this claim and exit; when it is
				// false, neither notification line may appear.
				GameData.isNotificationOn = on;
				string printed = game.Do("tap btDailyBonus", "tap btGet0", "key Escape 1", "tap btYes");
				Assert.Equal(on, printed.Contains("Notification scheduled: id 1, every day, in 0 s: " + Platform.notification[0]));
				// 259200 s is three days; the first notification repeats daily and this one fires
				// once.
				Assert.Equal(on, printed.Contains("Notification scheduled: id 2, once, in 259200 s: " + Platform.notification[1]));
				// Escape followed by btYes quits whether notifications are on or off.
				Assert.True(Engine.quitting);
				Assert.Empty(game.Exceptions());
			}
	}

	[Fact]
	public void ThePackageCheckQuitsForAnUnsetOrForeignPackage()
	{
		// No Home here, because the check runs as the component starts up; both an empty package
		// and a foreign package must lead to a quit.
		foreach (string package in new[] { "", "com.other.game" })
			using (Game game = new Game(true))
			{
				// The app's package is set to a value that matches neither tested string.
				JavaSide.packageName = "com.some.game";
				GameObject holder = new GameObject("ValvirelSDK");
				// The holder is inactive while the component is added, so curGamePackage is set
				// before the component's startup runs on SetActive(true).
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
		using (Game game = Home(true))
		{
			Transform turntable = MainMenuGameControl.instance.garage.motoShowPlatform;
			// Pressing the turntable for half a second and releasing it must leave it turned away
			// from zero yaw.
			game.Do("tap btCareer", "scroll 0", "tap NextBtn", "press MotoShowPlatform", "wait 0.5", "release MotoShowPlatform");
			Assert.NotEqual(0f, turntable.eulerAngles.y);
			Button button = GameObject.Find("Button").GetComponent<Button>();
			// A press alone sets isEnter; only the release sets isClick.
			game.Do("press Button");
			Assert.True(button.isEnter);
			game.Do("release Button");
			Assert.True(button.isClick);
			Assert.Empty(game.Exceptions());
		}
	}
}
