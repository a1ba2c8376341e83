/*
 * Checks the save's values on a first launch and that menu actions write to it. The sound and
 * music switches survive a restart from the same PlayerPrefs file. The daily bonus allows one
 * claim a day, steps through its days, and feeds the first achievement. A claimable achievement is
 * sorted first and paid only once. Days are advanced by rewriting the last claim time rather than
 * by waiting.
 */
using UnityEngine;
using System.Globalization;
using Xunit;

// The saved game, settings, daily bonus, achievements and top bar (issue 3, the menu's side).
public class SaveTests
{
	[Fact]
	public void AFirstLaunchStartsWithTheFirstMotoAndLevelOpen()
	{
		using (Game game = new Game())
		{
			Assert.True(GameData.isMotoBuy[0] && !GameData.isMotoBuy[1] && GameData.motoLevel[0] == 1);
			Assert.True(GameData.isLevelUnlock[0] && !GameData.isLevelUnlock[1] && GameData.isMotoColorBuy[0]);
			Assert.True(GameData.isSoundOn && GameData.isMusicOn && GameData.isNotificationOn);
			Assert.Equal(7, GameData.levelRank[0]);
			Assert.Equal("N/A,N/A,N/A", GameData.levelTop3ScoreAndName[0, 0]);
			Assert.Equal(-1, GameData.canGetAchievementIndex[0]);
			// For moto 0, upgrade level 2 costs 1000.
			Assert.Equal(1000, MotoData.getUpGradePrice(0, 2));
			Assert.Equal(3, AchievementData.achievementItems[0].num);
			Assert.True(AudioController.instance.audioSources[(int)AudioType.Menu].isPlaying);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void TheSoundAndMusicSwitchesSlideStopTheMusicAndSurviveARestart()
	{
		using (Game game = new Game())
		{
			string shown = game.Do("tap TapToStart", "wait 4", "tap btSetting", "tap btSoundSwitch", "tap btMusicSwitch", "wait 2", "screen");
			Assert.Contains("label soundSwitchLabel: off", shown);
			Assert.Contains("label musicSwitchLabel: off", shown);
			// The switch's back slides to x = -30, checked to three decimals.
			Assert.Equal(-30, UISetting.instance.soundSwitchBack.localPosition.x, 3);
			Assert.False(AudioController.instance.audioSources[(int)AudioType.Menu].isPlaying);
			game.Do("tap btClose");
			// The prefs are saved and IsfirstEnter is reset, so Host.Setup relaunches the game on
			// the same save file as a fresh start.
			PlayerPrefs.Save();
			UIStart.IsfirstEnter = true;
			Host.Setup(game.output, false, PlayerPrefs.path);
			shown = game.Do("tap TapToStart", "wait 4", "tap btSetting", "screen");
			Assert.Contains("label soundSwitchLabel: off", shown);
			Assert.Contains("label musicSwitchLabel: off", shown);
			Assert.False(AudioController.instance.audioSources[(int)AudioType.Menu].isPlaying);
			Assert.Contains("label musicSwitchLabel: on", game.Do("tap btMusicSwitch", "screen"));
			Assert.True(AudioController.instance.audioSources[(int)AudioType.Menu].isPlaying);
			Assert.Empty(game.Exceptions());
		}
	}

	static void NextDay()
	{
		// Writing yesterday as the last claim makes the next opening treat today as a new day.
		PlayerPrefs.SetString("LastReceiveTime1", DailyTimeManger.GetToday().AddDays(-1).ToString());
	}

	[Fact]
	public void TheDailyBonusIsClaimedOnceADayAndCountsTowardItsAchievement()
	{
		using (Game game = new Game())
		{
			game.Do("tap TapToStart", "wait 4", "tap btDailyBonus");
			// The first claim takes gold from the starting 10 to 15; a second claim the same day
			// finds btGet0 disabled.
			Assert.Contains("label goldValue: 15", game.Do("tap btGet0", "tap btClose", "screen"));
			string shown = game.Do("tap btDailyBonus", "tap btGet0", "screen");
			Assert.Contains("btGet0 is disabled", shown);
			Assert.DoesNotContain("button btGet0", shown);
			NextDay();
			// The next day's claim brings gold to 25, and the third day's claim, which shows money
			// at 5000, makes achievement 0 claimable.
			Assert.Contains("label goldValue: 25", game.Do("tap btClose", "tap btDailyBonus", "tap btGet1", "tap btClose", "screen"));
			NextDay();
			Assert.Equal(-1, GameData.canGetAchievementIndex[0]);
			Assert.Contains("label moneyValue: 5000", game.Do("tap btDailyBonus", "tap btGet2", "tap btClose", "screen"));
			Assert.Equal(0, GameData.canGetAchievementIndex[0]);
			Assert.True(GameData.hasGetDailyBonus);
			// With the claimed-day count set to 6, the next day offers btGet0 again.
			PlayerPrefs.SetInt("CanreceiveDays1", 6);
			NextDay();
			// the phone's language changes before the next claim: the saved date still reads
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			Assert.Contains("button btGet0", game.Do("tap btDailyBonus", "screen"));
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void AClaimableAchievementComesFirstAndIsTakenOnce()
	{
		using (Game game = new Game())
		{
			// Five upgrades complete the first step of achievement 7, which is marked claimable;
			// achievement 5 is set to a finished step.
			GameData.setUpgradeNum(5);
			GameData.setCanGetAchievementIndex(7, 0);
			GameData.setNextAchievementGetIndex(5, 3);
			string shown = game.Do("tap TapToStart", "wait 4", "tap btAchievement", "screen");
			Assert.True(UIPublic.instance.achievementHint.activeSelf);
			Assert.Contains("label progressTXT7: 5/5", shown);
			Assert.Contains("label description5: Complete!", shown);
			// The claimable item is sorted to item00 and the finished one to the end, item07.
			Assert.Equal("item00", UIAchievement.instance.item[7].name);
			Assert.Equal("item07", UIAchievement.instance.item[5].name);
			// A double tap pays once: gold reads 15, the button is disabled, and the description
			// moves on to the next step.
			shown = game.Do("tap btGetBonus7", "tap btGetBonus7", "screen");
			Assert.Contains("btGetBonus7 is disabled", shown);
			Assert.Contains("label goldValue: 15", shown);
			Assert.Contains("label description7: Upgrade motos 10 times", shown);
			Assert.False(UIPublic.instance.achievementHint.activeSelf);
			Assert.Contains("button btCareer", game.Do("tap btBack", "screen"));
			Assert.Empty(game.Exceptions());
		}
	}
}
