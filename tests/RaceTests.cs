/*
 * Starts races through the menu taps a player would use, then advances simulated time with game.Do
 * waits and direct Engine.Step calls. It checks the loading screen and countdown, speed and
 * braking, both control modes, the AI, the knock-out and time-trial rules, pause, and crash
 * recovery. Race unlocks the needed save entries before tapping, and Started adds the wait through
 * load, presentation and countdown. Ride feeds the input axes frame by frame, and Label reads
 * screen text back from the printed output, taking the last line for a name so that later screens
 * override earlier ones.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The race, started from the menu as the player starts it.
public class RaceTests
{
	// A career race of that level, or a quick race on the first track, from a save where they are open
	// (the quick race opens with the second moto).
	internal static Game Race(RaceType type, int level, bool android = false)
	{
		Game game = new Game(android);
		// The second moto is bought before the start because the quick race only opens with it.
		GameData.setIsMotoBuy(1, true);
		game.Do("tap TapToStart", "wait 4");
		if (type == RaceType.QuickRace) game.Do("tap btQuickGame", "scroll 0", "tap NextBtn");
		else
		{
			GameData.setIsLevelUnlock(level, true);
			// The career list is scrolled to level minus one, so level 2 scrolls to entry 1.
			game.Do("tap btCareer", "scroll " + (level - 1), "tap NextBtn", "tap btStart");
		}
		// Both paths must end in the racing scene; otherwise the test fails here before any
		// waiting.
		Assert.Equal(Host.Racing, Engine.loadedScene);
		return game;
	}

	// Loading (100 frames), the riders (2 s), the countdown (3 s).
	internal static Game Started(RaceType type, int level, bool android = false)
	{
		Game game = Race(type, level, android);
		// The nine seconds cover those three stages; startRace being true shows that the countdown
		// has ended.
		game.Do("wait 9");
		Assert.True(GameController.instance.startRace);
		return game;
	}

	// Rides the player's bike through the input: full throttle, steering toward the waypoint after the next.
	static void Ride(float seconds)
	{
		MotorController moto = GameController.instance.playerMoto;
		// The loop stops early once the results UI exists, so a long duration such as 90 s is only
		// an upper bound.
		for (float t = 0; t < seconds && UIComplete.instance == null; t += Host.FrameTime)
		{
			// Aims at the middle-lane waypoint one past the current target; the modulo wraps the
			// last waypoint round to the first.
			Vector3 target = moto.transform.InverseTransformPoint(moto.mWayPoints[(moto.currentTargetCursor + 1) % moto.wayPointsCount]);
			// The angle to the target in degrees is divided by 15 and clamped: a target 7.5° to
			// the right gives 0.5 steering, and anything beyond 15° gives full lock.
			Input.SetAxis("Horizontal", Mathf.Clamp(Mathf.Atan2(target.x, target.z) * Mathf.Rad2Deg / 15, -1, 1));
			Input.SetAxis("Vertical", 1);
			Engine.Step(Host.FrameTime);
		}
		// The axes are reset so that later game.Do steps do not keep riding.
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", 0);
	}

	static string Label(string printed, string name)
	{
		// Substring skips "label " (6 characters), the name and ": " (2 characters): for "label
		// rank: 3/6", 4 + 8 = 12 characters are dropped, leaving "3/6".
		return printed.Split('\n').Last(l => l.StartsWith("label " + name + ": ")).Substring(name.Length + 8).Trim();
	}

	[Fact]
	public void ARaceLoadsPresentsTheRidersAndCountsDown()
	{
		using (Game game = Race(RaceType.Normal, 2))
		{
			// One second in, the load is only partway, so the progress must lie between 1 and 99
			// and match its label.
			string loading = game.Do("wait 1", "screen");
			Assert.Equal(Loading.progress + "%", Label(loading, "progressTXT"));
			Assert.InRange(Loading.progress, 1, 99);
			Assert.Equal("Make sure you are not the last one at then end of timing", Label(loading, "description"));
			Assert.Equal("Dubai", Label(loading, "countryName"));
			// The six names follow aiInfo order; slot 4 is the player, and the other five carry
			// AIControl.
			for (int i = 0; i < 6; i++) Assert.Equal(SceneLoader.aiInfo[i].name, Label(loading, "bikerName" + i));
			Assert.Equal("playerMoto", GameController.instance.motoCtrl[4].name);
			Assert.Equal(5, GameController.instance.motoCtrl.Count(m => m.isAI && m.GetComponent<AIControl>() != null));
			Assert.Equal(2, GlobalData.laps);

			// At 6.5 s in, only the red light shows, the 3-2-1 sound plays, and neither the race
			// nor pause has started; two seconds later the race is on.
			game.Do("wait 5.5");
			UIPlay ui = UIPlay.instance;
			Assert.True(ui.countStartTime.activeInHierarchy && ui.redLight.activeInHierarchy && !ui.yellowLight.activeInHierarchy && !ui.greenLight.activeInHierarchy);
			Assert.True(AudioController.instance.audioSources[(int)AudioType.CountDown321].isPlaying);
			Assert.False(GameController.instance.startRace);
			Assert.False(ui.btPause.isEnabled);
			game.Do("wait 2");
			Assert.True(GameController.instance.startRace);
			Assert.True(AudioController.instance.audioSources[(int)AudioType.CountDownGo].isPlaying);
			Assert.True(ui.btPause.isEnabled);
			game.Do("wait 1");
			Assert.False(ui.countStartTime.activeInHierarchy);
			Assert.Empty(game.Exceptions());
		}
		// A quick race shows no description and runs a single lap.
		using (Game game = Race(RaceType.QuickRace, 1))
		{
			string printed = game.Do("wait 9", "screen");
			Assert.DoesNotContain("label description", printed);
			Assert.Equal("1/1", Label(printed, "lapsValue"));
			Assert.True(GameController.instance.startRace);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void ThrottleRaisesTheSpeedAndBrakingBringsItDownLeavingMarks()
	{
		using (Game game = Started(RaceType.QuickRace, 1))
		{
			MotorController moto = GameController.instance.playerMoto;
			// The speed label reads as a number and a unit, so only the text before the first
			// space is parsed.
			float slow = float.Parse(Label(game.Do("key Vertical 1", "wait 1", "screen"), "speedValue").Split(' ')[0]);
			float fast = float.Parse(Label(game.Do("wait 2", "screen"), "speedValue").Split(' ')[0]);
			Assert.True(slow > 0 && fast > slow);
			// The shown speed must be within 1 of 1.5 times moto.speed.
			Assert.InRange(fast, moto.speed * 1.5f - 1, moto.speed * 1.5f + 1);
			Assert.True(GameData.bestSpeed >= fast - 1);
			Assert.True(moto.engineAudio.isPlaying);

			float braked = float.Parse(Label(game.Do("key Jump 1", "wait 0.5", "screen"), "speedValue").Split(' ')[0]);
			Assert.True(braked < fast);
			Assert.True(BrakeMark.instance.hasInitMesh && FXManager.instance.isPlayingBrakeDust);
			Mesh mark = BrakeMark.instance.brakeMark[BrakeMark.instance.currentMark].mesh;
			Assert.True(mark.vertices.Length >= 4);
			// The mark is a strip in which each vertex pair after the first adds a quad of two
			// triangles: 8 vertices give 3 quads and 18 indices.
			Assert.Equal((mark.vertices.Length / 2 - 1) * 6, mark.triangles.Length);
			game.Do("key Jump 0", "wait 0.1");
			// Releasing the brake clears both the mark and the dust within 0.1 s.
			Assert.False(BrakeMark.instance.hasInitMesh || FXManager.instance.isPlayingBrakeDust);

			// steering hard round: the bike ends up riding the wrong way, and the sign shows
			game.Do("key Horizontal 1", "wait 1.5", "key Horizontal 0", "wait 0.5");
			// Full right steering held for 1.5 s turns the bike round far enough to trip the
			// wrong-way sign.
			Assert.True(moto.isWrongDirection && UIPlay.instance.wrongDirection.enabled);

			// the camera follows behind the player; held, the view button takes the rider's view
			Transform cam = Camera.main.transform;
			// The follow camera sits 7 to 8 units from the bike; while the view button is held, it
			// moves within 2.
			Assert.InRange(Vector3.Distance(cam.position, moto.transform.position), 7, 8);
			game.Do("press btSwitchVision");
			Assert.True(Vector3.Distance(cam.position, moto.transform.position) < 2);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void OnThePhoneTheButtonsAndTheTiltRideSwitchedAndSavedByTheControlButton()
	{
		using (Game game = Started(RaceType.QuickRace, 1, true))
		{
			MotorController moto = GameController.instance.playerMoto;
			game.Do("press btAddSpeed", "wait 2");
			// Holding btAddSpeed for two seconds must pass 20 while the bike is still in first
			// gear.
			Assert.True(moto.speed > 20 && moto.currentGear == 1);
			float heading = moto.transform.eulerAngles.y;
			// After switching to tilt, a 0.5 tilt must turn the heading more than 20° within half
			// a second, and the joystick hides.
			game.Do("tap btControl", "tilt 0.5", "wait 0.5");
			Assert.True(GlobalData.isGravityControl && UIPlay.instance.gravity.activeSelf && !UIPlay.instance.joyStick.activeSelf);
			Assert.True(Vector3.Angle(Quaternion.Euler(0, heading, 0) * Vector3.forward, moto.transform.forward) > 20);
			// loadData re-reads the save, which shows that the switch was stored.
			GameData.loadData();
			Assert.True(GameData.isGravityControl);

			float speed = moto.speed;
			game.Do("release btAddSpeed", "press btReduceSpeed", "wait 0.5");
			Assert.True(moto.speed < speed);
			game.Do("wait 5");
			// Holding btReduceSpeed for 5.5 s in all ends in gear -1.
			Assert.Equal(-1, moto.currentGear);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void AIRidersRideTheirLanesChangeRanksAndArePutBackWhenStalled()
	{
		using (Game game = Started(RaceType.Normal, 1))
		{
			GameController control = GameController.instance;
			// At the start, the six ranks are 1 to 6, each exactly once.
			int[] ranks = Enumerable.Range(0, 6).Select(control.getMotoRank).ToArray();
			Assert.Equal(Enumerable.Range(1, 6), ranks.OrderBy(r => r));
			game.Do("wait 8");
			MotorController ai = control.motoCtrl[0];
			Assert.True(ai.currentTargetCursor > 10 && ai.speed > 50);
			// After eight seconds at least one rank differs, and the HUD shows the player's (slot
			// 4) rank over 6.
			Assert.NotEqual(ranks, Enumerable.Range(0, 6).Select(control.getMotoRank).ToArray());
			Assert.Equal(control.getMotoRank(4) + "/6", Label(game.Do("screen"), "rank"));

			// a rider stuck off the road is put back on its lane, facing the way
			ai.transform.position += ai.transform.right * 20;
			ai.rigidbody.isKinematic = true;
			game.Do("wait 1.1");
			ai.rigidbody.isKinematic = false;
			// currentRoad, taken as an int, selects the left, middle or right lane in that order.
			Vector3[] lane = new[] { ai.lWayPoints, ai.mWayPoints, ai.rWayPoints }[(int)ai.GetComponent<AIControl>().currentRoad];
			Vector3 from = lane[ai.previousTargetCursor], to = lane[ai.currentTargetCursor];
			// The y part of the cross product of the segment direction and the offset is the
			// horizontal distance from the lane line; under 1 means the rider is back on its lane.
			Assert.True(Mathf.Abs(Vector3.Cross((to - from).normalized, ai.transform.position - from).y) < 1);
			game.Do("wait 2");
			Assert.True(ai.speed > 20);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void ANormalRaceRiddenThroughTheInputEndsAtTheResults()
	{
		using (Game game = Started(RaceType.Normal, 1))
		{
			Ride(90);
			GameController control = GameController.instance;
			int rank = control.getMotoRank(control.playerLoadID);
			Assert.True(control.hasComplete && !control.isFailed && control.playerMoto.hasPassedLaps == 2);
			string printed = game.Do("wait 2", "screen");
			Assert.Equal(GlobalData.rankString[rank - 1], Label(printed, "currentPlayerRank"));
			// The reward is 1000 times the rank's ratio, added to the 2000 starting money.
			int reward = (int)(1000 * GlobalData.rewardRatioWithRank[rank - 1]);
			Assert.Equal(reward.ToString(), Label(printed, "rewardMoney"));
			Assert.Equal(2000 + reward, GameData.currentMoney);
			Assert.Equal(1, GameData.completeRaceNum);
			// The next level unlocks, and a cup shows, only for a finish in the top three.
			Assert.Equal(rank <= 3, GameData.isLevelUnlock[1]);
			Assert.Equal(rank <= 3, UIComplete.instance.goldCup.activeSelf || UIComplete.instance.silverCup.activeSelf || UIComplete.instance.bronzeCup.activeSelf);
			// The first record no longer holds the N/A default written on a first launch.
			Assert.StartsWith("t,", GameData.levelTop3ScoreAndName[0, 0]);

			// the rate prompt is offered once; No closes it and the results go on to the career list
			Assert.NotNull(UIRate.instance);
			// No closes the prompt and sets hasRate, which enables btNextRace.
			game.Do("tap btNo", "wait 0.1");
			Assert.Null(UIRate.instance);
			Assert.True(GameData.hasRate && UIComplete.instance.btNextRace.isEnabled);
			game.Do("tap btNextRace", "wait 0.1");
			Assert.Equal(Host.MainMenu, Engine.loadedScene);
			Assert.Equal(GameState.CareerUI, GlobalData.gameState);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void AKnockOutRaceLeftAloneEndsWithThePlayerOut()
	{
		using (Game game = Started(RaceType.Normal, 2))
		{
			string printed = game.Do("wait 15", "screen");
			// The cast truncates to whole seconds and the label is matched as "00:0" plus that
			// number, so 4.6 left is expected as "00:04".
			string left = ((int)GameController.instance.knockOutLeftTime).ToString();
			Assert.Equal("00:0" + left, Label(printed, "timeValue"));
			Assert.Equal(left, Label(printed, "timeHintValueInKnockOut"));
			Assert.Equal("0/0", Label(printed, "lapsValue"));
			// Another 5.1 s passes the first knock-out; the idle player is last, so the race fails
			// at 6th with 10% of 1250, which is 125 over the 2000.
			printed = game.Do("wait 5.1", "screen");
			Assert.True(GameController.instance.hasComplete && GameController.instance.isFailed);
			Assert.Equal("6th", Label(printed, "currentPlayerRank"));
			Assert.True(UIComplete.instance.loseIcon.activeSelf);
			Assert.Equal(0, GameData.currentMoney - 2000 - (int)(1250 * 0.1f));
			Assert.False(GameData.isLevelUnlock[2]);
			game.Do("tap btYes");
			Assert.True(GameData.hasRate);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void KnockOutPutsTheLastRiderOutAtEachInterval()
	{
		using (Game game = Started(RaceType.Normal, 2))
		{
			Ride(20.1f);
			GameController control = GameController.instance;
			// After 20.1 s of riding, exactly one rider is inactive; it ranks 6th, its name is on
			// the out flag, and the race goes on.
			int outRider = Enumerable.Range(0, 6).Single(i => !control.motoCtrl[i].gameObject.activeSelf);
			Assert.Equal(6, control.getMotoRank(outRider));
			Assert.Equal(SceneLoader.aiInfo[outRider].name + " out", UIPlay.instance.outFlag.text);
			Assert.True(UIPlay.instance.outFlag.gameObject.activeSelf);
			Assert.False(control.hasComplete);

			// ridden on to its end (past the two laps), the results show the time raced
			Ride(120);
			Assert.True(control.hasComplete && control.playerMoto.hasPassedLaps > 2);
			string time = Label(game.Do("wait 2", "screen"), "timeValue");
			// The finish time is parsed as a TimeSpan and must be within 1 s of levelTime.
			Assert.InRange(System.TimeSpan.Parse(time).TotalSeconds, control.levelTime - 1, control.levelTime + 1);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void ATimeTrailAddsTimeAtCheckpointsAndFailsWhenTimeRunsOut()
	{
		using (Game game = Started(RaceType.Normal, 3))
		{
			GameController control = GameController.instance;
			Ride(12);
			// Twelve seconds of riding reach a checkpoint that adds 10 s.
			Assert.Equal("+ 10s", UIPlay.instance.addTimeHint.text);
			Assert.True(control.timeTrailTimeLeft > 25);
			// Holding the brake for 36 s runs the clock down to 0, which fails the race.
			game.Do("key Jump 1", "wait 36");
			Assert.True(control.hasComplete && control.isFailed && control.timeTrailTimeLeft == 0);
			Assert.True(UIComplete.instance.loseIcon.activeSelf);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void PauseStopsTimeResumeGoesOnResetRestartsMenuGoesBack()
	{
		using (Game game = Started(RaceType.QuickRace, 1))
		{
			MotorController moto = GameController.instance.playerMoto;
			game.Do("key Vertical 1", "wait 2", "tap btPause");
			Vector3 at = moto.transform.position;
			// While paused, timeScale is 0, so two seconds pass without the bike moving.
			string paused = game.Do("wait 2", "screen");
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(at, moto.transform.position);
			Assert.Contains("button btResume", paused);
			game.Do("tap btResume", "wait 0.5");
			Assert.Null(UIPause.instance);
			// After resuming, half a second is enough to move more than 5 units.
			Assert.True(Time.timeScale == 1 && Vector3.Distance(at, moto.transform.position) > 5);

			// Reset restarts the countdown: the race is stopped and speed and distance are zero,
			// and 3.1 s later it has started again.
			game.Do("tap btPause", "tap btReset");
			Assert.True(Time.timeScale == 1 && !GameController.instance.startRace && moto.speed == 0);
			Assert.Equal(0, moto.distance);
			game.Do("key Vertical 0", "wait 3.1");
			Assert.True(GameController.instance.startRace);

			// Menu returns to the main menu in the QuickStart state, with the time scale back at
			// 1.
			game.Do("tap btPause", "tap btMenu", "wait 0.1");
			Assert.Equal(Host.MainMenu, Engine.loadedScene);
			Assert.Equal(GameState.QuickStart, GlobalData.gameState);
			Assert.Equal(1, Time.timeScale);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void ACrashThrowsTheRiderAndPutsHimBackOnTheRoad()
	{
		using (Game game = Started(RaceType.QuickRace, 1))
		{
			MotorController moto = GameController.instance.playerMoto;
			game.Do("key Vertical 1", "wait 2");
			moto.transform.position += moto.transform.right * 3;
			// The bike is moved 3 units off its line, then a side hit at 20 is sent: it crashes,
			// is disabled and stops.
			moto.gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(20, 0, 0) });
			Assert.True(moto.isCrash && !moto.enabled && moto.speed == 0);
			game.Do("wait 2.1");
			Assert.True(!moto.isCrash && moto.enabled && UIPlay.instance.btPause.isEnabled);
			// After 2.1 s it rides again on the middle-lane line; a cross-product magnitude under
			// 0.1 means less than 0.1 off the segment.
			Vector3 from = moto.mWayPoints[moto.previousTargetCursor], to = moto.mWayPoints[moto.currentTargetCursor];
			Assert.True(Vector3.Cross((to - from).normalized, moto.transform.position - from).magnitude < 0.1f);
			Assert.Empty(game.Exceptions());
		}
	}
}
