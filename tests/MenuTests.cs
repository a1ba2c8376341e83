/*
 * Drives the main menu the way a player would, through text commands such as tap, wait, scroll,
 * key and screen, each test on a new Game with a fresh save. Assertions read the printed screen
 * listing ("button name", "label name: text", "Toast: ..."), the static GameData and GlobalData,
 * and the singleton UI instances, then check that no exception was logged. Some tests write
 * GameData or GlobalData first, or call Loading.loadLevel directly, to put the menu into a state
 * that would otherwise need a finished race. The home and garage command lists are shared starting
 * points for most tests.
 */
using UnityEngine;
using System.Globalization;
using Xunit;

// The main menu's jobs, typed as a player would (issue 4).
public class MenuTests
{
	/// <summary>
	/// Tapping the title and then waiting four seconds lets the loading finish, so the home page is
	/// up.
	/// </summary>
	static readonly string[] home = { "tap TapToStart", "wait 4" };
	/// <summary>
	/// From home, opens Career, centres the first level and goes on to the moto garage.
	/// </summary>
	static readonly string[] garage = { "tap TapToStart", "wait 4", "tap btCareer", "scroll 0", "tap NextBtn" };

	[Fact]
	public void TheHomePageOpensOnceTheTapAndTheLoadingAreDoneInEitherOrder()
	{
		using (Game game = new Game())
		{
			// Tapping before the loading ends must not show the home page yet; the page appears
			// only once the wait lets the loading finish.
			Assert.DoesNotContain("btCareer", game.Do("tap TapToStart", "screen"));
			Assert.Contains("button btCareer", game.Do("wait 4", "screen"));
			Assert.Empty(game.Exceptions());
		}
		using (Game game = new Game())
		{
			// The reverse order: the loading finishes first, and the home page shows only after
			// the tap.
			Assert.DoesNotContain("btCareer", game.Do("wait 4", "screen"));
			string shown = game.Do("tap TapToStart", "screen");
			Assert.Contains("button btCareer", shown);
			// On a fresh save there is no quick race; it appears only after a second moto is
			// bought (see the quick race and phone purchase tests). Money starts at 2000.
			Assert.DoesNotContain("btQuickGame", shown);
			Assert.Contains("label moneyValue: 2000", shown);
			Assert.Contains("button btGet", shown);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void BackFromARaceTheCareerOpensWithoutTheTitleAndPlaysTheUnlock()
	{
		using (Game game = new Game())
		{
			game.Do(home);
			// Sets up a return from a race that unlocked level 2: the unlock flag is raised and
			// the state is set to CareerUI before the menu scene loads again.
			GameData.setIsLevelUnlock(2, true);
			GlobalData.unlockNextLevelSuccess = true;
			GlobalData.gameState = GameState.CareerUI;
			Loading.loadLevel("MainMenu");
			string shown = game.Do("wait 6", "screen");
			Assert.False(UIStart.Instance.gameObject.activeSelf);
			Assert.Contains("label levelID: 40", shown);
			Assert.Contains("button btBack", shown);
			// Playing the unlock animation consumes the flag.
			Assert.False(GlobalData.unlockNextLevelSuccess);
			// Level numbers start at 1 and item indexes at 0, so unlocking level 2 clears item 1's
			// lock while item 2 stays locked.
			Assert.False(UICareerMode.instance.levelItem[1].lockIcon.activeSelf);
			Assert.True(UICareerMode.instance.levelItem[2].lockIcon.activeSelf);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void AnUnlockedLevelGoesToTheGarageWithItsTrackAndRaceTypeALockedOneDoesNothing()
	{
		using (Game game = new Game())
		{
			// Unlocks level 2 before the menu starts, so the level list is built with it open.
			GameData.setIsLevelUnlock(2, true);
			game.Do(home);
			string shown = game.Do("tap btCareer", "screen");
			Assert.Contains("label raceLabel: KnockOut", shown);
			Assert.Contains("button NextBtn", shown);
			// Item 2 is still locked, so Next leaves the moto garage unopened.
			game.Do("scroll 2", "tap NextBtn");
			Assert.Null(UISelectMoto.instance);
			// Item 1 is the unlocked level 2; choosing it sets the knockout play method and track
			// 0 before the garage opens.
			shown = game.Do("scroll 1", "tap NextBtn", "screen");
			Assert.Contains("label motoName: YMH256", shown);
			Assert.Equal(PlayMethod.KnockOut, GlobalData.currentPlayMethod);
			Assert.Equal(0, GameData.currentTrackID);
			// Back goes one page at a time: first to the level list, then to home.
			Assert.Contains("label levelID: 1", game.Do("tap btBack", "screen"));
			Assert.Contains("button btCareer", game.Do("tap btBack", "screen"));
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void TheCareerReachesTheRaceThroughTheGarage()
	{
		using (Game game = new Game())
		{
			game.Do(garage);
			// The second moto is not bought, and on the desktop its buy button is disabled rather
			// than showing a toast.
			Assert.Contains("btBuy is disabled", game.Do("tap btNext", "tap btBuy"));
			// Upgrading the first moto takes 1000 of the starting 2000 and starts a one-minute
			// timer, which reads 58 seconds two seconds later.
			string shown = game.Do("tap btPrevious", "tap btUpgrade", "screen");
			Assert.Contains("label upgradeTime: 00:01:00", shown);
			Assert.Contains("label moneyValue: 1000", shown);
			Assert.Contains("label upgradeTime: 00:00:58", game.Do("wait 2", "screen"));
			Transform turntable = MainMenuGameControl.instance.garage.motoShowPlatform;
			// The turntable shows exactly one moto, and it has turned away from 0 degrees of yaw.
			Assert.Single(turntable.GetComponentsInChildren<MotoShowPart>());
			Assert.NotEqual(0, turntable.eulerAngles.y);
			game.Do("tap btStart", "wait 0.1");
			Assert.Equal("Racing", Application.loadedLevelName);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void AnUpgradeCompletesByItselfOrForGold()
	{
		using (Game game = new Game())
		{
			// on a phone whose language writes a decimal comma, the moto data still reads
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			game.Do(garage);
			// Waiting 61 seconds outlasts the 60-second timer, so the upgrade finishes by itself:
			// the level becomes 2 and the next upgrade costs 2000.
			string upgraded = game.Do("tap btUpgrade", "wait 61", "screen");
			Assert.Contains("label motoUpgradeCostTXT: 2000", upgraded);
			Assert.Contains("label speedTimeValue: 5,9s", upgraded);
			Assert.Equal(2, GameData.motoLevel[0]);
			// Exactly enough money for the second upgrade. Finishing it with btFinish after one
			// second raises the level to 3, and gold falls from the starting 10 to 4.
			GameData.setMoney(2000);
			string shown = game.Do("tap btUpgrade", "wait 1", "tap btFinish", "screen");
			Assert.Equal(3, GameData.motoLevel[0]);
			Assert.Contains("label goldValue: 4", shown);
			Assert.Contains("button btUpgrade", shown);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void OnThePhoneTheNextMotoIsBoughtWithMoneyAndOpensTheQuickRace()
	{
		using (Game game = new Game(true))
		{
			GameData.setMotoLevel(0, 6);
			game.Do(garage);
			// On the phone, buying without enough money shows a toast and leaves the moto
			// unbought.
			Assert.Contains("Toast: Money is not enough!", game.Do("tap btNext", "tap btBuy"));
			Assert.False(GameData.isMotoBuy[1]);
			Assert.Contains("Toast: Coming Soon!", game.Do("tap btColor1"));
			// 12000 is enough for the purchase, which completes within the two-second wait.
			GameData.setMoney(12000);
			game.Do("tap btBuy", "wait 2");
			Assert.True(GameData.isMotoBuy[1]);
			// Two steps back reach home, which now offers the quick race because a second moto is
			// owned.
			Assert.Contains("button btQuickGame", game.Do("tap btBack", "tap btBack", "screen"));
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void FreeGoldPlaysTheVideoThenGivesGoldAndMoney()
	{
		using (Game game = new Game())
		{
			game.Do(garage);
			// Gold is still 10 while the video plays; the reward of 5 gold and 500 money arrives
			// after the wait.
			Assert.Contains("label goldValue: 10", game.Do("tap btfreegold", "screen"));
			string shown = game.Do("wait 2", "screen");
			Assert.Contains("label goldValue: 15", shown);
			Assert.Contains("label moneyValue: 2500", shown);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void TheQuickRaceStartsAOneLapRaceOnTheCentredTrack()
	{
		using (Game game = new Game())
		{
			// Owning the second moto is what shows the quick race button on the home page.
			GameData.setIsMotoBuy(1, true);
			game.Do(home);
			string shown = game.Do("tap btQuickGame", "screen");
			Assert.Contains("label btTrack4: Brazil", shown);
			// Centring item 3 picks the fourth track, and a quick race always has one lap.
			game.Do("scroll 3", "tap NextBtn", "wait 0.1");
			Assert.Equal("Racing", Application.loadedLevelName);
			Assert.Equal(3, GlobalData.currentTrackID);
			Assert.Equal(1, GlobalData.laps);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void TheStoreListsThePacksAndAnUnpaidPurchaseGivesNothing()
	{
		using (Game game = new Game())
		{
			game.Do(garage);
			// A pack tapped without payment changes nothing. The moto name is hidden while the
			// store covers the garage, and money and gold keep their starting 2000 and 10.
			string shown = game.Do("tap btGold", "tap btBuyGold0", "screen");
			Assert.Contains("label goldValueTXT5: 1300", shown);
			Assert.DoesNotContain("motoName", shown);
			shown = game.Do("tap btMoney", "tap btBuyMoney0", "screen");
			Assert.Contains("label moneyValueTXT0: 5000", shown);
			Assert.Contains("label moneyValue: 2000", shown);
			Assert.Contains("label goldValue: 10", shown);
			// Back leaves the store for the garage and clears the flag for the money page.
			Assert.Contains("label motoName: YMH256", game.Do("tap btBack", "screen"));
			Assert.False(UIControlInMainMenu.instance.isShowMoney);
			Assert.Empty(game.Exceptions());
		}
		using (Game game = new Game())
		{
			// The sale offer opens from the home page, and closing it removes its button from the
			// home page.
			Assert.Contains("label moneyValue: 2000", game.Do("tap TapToStart", "wait 4", "tap btGet", "screen"));
			Assert.NotNull(UISale.instance);
			Assert.DoesNotContain("btGet", game.Do("tap btClose", "screen"));
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void ThePopWindowOpensTheStoreClosesOrRefreshesTheTopBar()
	{
		using (Game game = new Game())
		{
			game.Do(home);
			// Each pop-up type is chosen by raising its flag on UIControlInMainMenu before
			// showPopWindow is called.
			UIControlInMainMenu.instance.isShowGoldNotEnoughPop = true;
			MainMenuGameControl.instance.showPopWindow();
			string shown = game.Do("screen");
			// The description holds a backslash-n escape, which the screen listing prints
			// literally. The back button stays hidden while the pop-up is up.
			Assert.Contains("label description: Gold not enough,\\nsure to buy?", shown);
			Assert.DoesNotContain("button btBack", shown);
			// Yes on the gold pop-up opens the gold store, whose first pack shows 20.
			Assert.Contains("label goldValueTXT0: 20", game.Do("tap btYes", "screen"));
			UIControlInMainMenu.instance.isShowMoneyNotEnoughPop = true;
			MainMenuGameControl.instance.showPopWindow();
			shown = game.Do("tap btNo", "screen");
			Assert.DoesNotContain("btNo", shown);
			Assert.Contains("button btBack", shown);
			UIControlInMainMenu.instance.isShowVideoReward = true;
			MainMenuGameControl.instance.showPopWindow();
			// Gold is changed before OK, so the check shows that OK refreshes the top bar and
			// closes the pop-up.
			GameData.setGold(11);
			Assert.Contains("label goldValue: 11", game.Do("tap btOK", "screen"));
			Assert.Null(UIPopWindow.instance);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void EscapeOpensTheExitDialogNoClosesItYesQuits()
	{
		using (Game game = new Game())
		{
			game.Do(home);
			// Escape is pressed and released (1, then 0) to open the dialog; No closes it.
			Assert.Contains("button btYes", game.Do("key Escape 1", "key Escape 0", "screen"));
			Assert.DoesNotContain("btYes", game.Do("tap btNo", "screen"));
			// Yes logs the quit call and sets the engine's quitting flag instead of ending the
			// process.
			Assert.Contains("Application.Quit", game.Do("key Escape 1", "tap btYes"));
			Assert.True(Engine.quitting);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void AHintShowsOnItsScreenAndIsPassedForGoodByItsButton()
	{
		using (Game game = new Game())
		{
			Assert.Contains("label hints1: Choose the first city", game.Do("tap TapToStart", "wait 4", "tap btCareer", "screen"));
			// Going on to the garage marks hint 1 as passed and shows hint 2.
			string shown = game.Do("scroll 0", "tap NextBtn", "screen");
			Assert.True(GameData.hasPassTutorial[1]);
			Assert.Contains("label hints2: Tap Start", shown);
			// Backing out hides hint 2 but does not mark it as passed; only Start does that.
			Assert.DoesNotContain("hints2", game.Do("tap btBack", "screen"));
			Assert.False(GameData.hasPassTutorial[2]);
			game.Do("scroll 0", "tap NextBtn", "tap btStart", "wait 0.1");
			Assert.True(GameData.hasPassTutorial[2]);
			// Returns to the menu in the SelectMoto state. The passed hint 2 no longer shows, and
			// hint 4 shows in its place.
			GlobalData.gameState = GameState.SelectMoto;
			Loading.loadLevel("MainMenu");
			shown = game.Do("wait 4", "screen");
			Assert.DoesNotContain("hints2", shown);
			Assert.Contains("label hints4: Upgrade your moto", shown);
			Assert.Empty(game.Exceptions());
		}
	}
}
