/*
 * Drives each job of the three scenes through Program.Open and Program.Step, as the command line
 * would, and checks object state between steps. Steps use the example's strings: a number runs
 * that many seconds of 0.02 s frames, A.message sends a message, and enter, exit and hit raise
 * triggers or collisions on both objects. xUnit builds a new instance for each test, so the
 * constructor resets the static game state and captures Console output, and the assertions read ad
 * calls and errors from that capture. A second Run inside a test rebuilds the scene, while static
 * state outside it, such as PlayerPrefs, is not reset by the rebuild.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of shared/JOBS.md, each built through the example's scene code and driven by the
/// frame loop and SendMessage, as the example does.
/// </summary>
public class JobTests : IDisposable
{
	/// <summary>
	/// The stub Debug and the ad stubs write to Console, so every logged line ends up here;
	/// assertions look for ad calls and "couldn't be called" in it.
	/// </summary>
	readonly StringWriter log = new StringWriter();
	/// <summary>
	/// The runner's own writer, put back in Dispose so later output is not swallowed.
	/// </summary>
	readonly TextWriter console = Console.Out;

	public JobTests()
	{
		// Without these resets a previous test would leak into the next one, for example a time
		// scale of 0 left by a game over, which would stop every later frame.
		Time.timeScale = 1f;
		AudioListener.pause = false;
		PlayerPrefs.DeleteAll();
		GameManager.Instance.FadeProcess = false;
		Console.SetOut(log);
	}

	public void Dispose() { Console.SetOut(console); }

	/// <summary>Builds the scene of args[0] and runs the steps after it.</summary>
	static void Run(params string[] args)
	{
		// Open returns 2 for playscreen and 1 for jetski or bicycle, so the level argument is not
		// run as a step; -1 on a bad scene makes Skip return every argument.
		foreach (string step in args.Skip(Program.Open(args))) Program.Step(step);
	}

	/// <summary>
	/// Continues the current scene without rebuilding it.
	/// </summary>
	static void Steps(params string[] steps) { foreach (string step in steps) Program.Step(step); }

	static GameObject O(string name) { return Scenes.Get(name); }
	static CollisionScript Truck { get { return O("Truck").GetComponent<CollisionScript>(); } }
	/// <summary>
	/// Screens are built at y 10; a screen counts as shown when its y is within 0.01 of 0.
	/// </summary>
	static bool In(string screen) { return Math.Abs(O(screen).transform.position.y) < 0.01f; }
	/// <summary>
	/// Throws NullReferenceException when the camera follows nothing.
	/// </summary>
	static string Follows { get { return O("RCCCamera").GetComponent<RCCCarCamera>().playerCar.name; } }
	/// <summary>
	/// Controls count as shown only when Gas's alpha is exactly 1, not merely fading in.
	/// </summary>
	static bool ControlsShown { get { return O("Gas").GetComponent<Image>().color.a == 1f; } }

	[Theory]
	[InlineData(1, 215f, 154f, 169f, 691f, 220f)]
	[InlineData(2, 188f, 701f, 400.94f, 512.14f, 100f)]
	[InlineData(3, 402f, 525f, 585f, 540f, 90f)]
	[InlineData(4, 326f, 573f, 583f, 488f, 90f)]
	[InlineData(5, 584f, 498f, 169f, 691f, 145f)]
	[InlineData(6, 188f, 701f, 470f, 510f, 90f)]
	[InlineData(7, 458f, 510f, 585f, 540f, 60f)]
	[InlineData(8, 188f, 701f, 400.94f, 512.14f, 150f)]
	public void Job01_LevelStartPlacesTruckAndParkingPointAndSetsTheCountdown(int level, float truckX, float truckZ, float parkX, float parkZ, float count)
	{
		// A level given without a colon sets both levelConditions and Level to it; the single 0.02
		// s frame runs Start and one Update.
		Run("playscreen", level.ToString(), "0.02");
		Assert.Equal(truckX, O("Truck").transform.position.x, 2);
		Assert.Equal(truckZ, O("Truck").transform.position.z, 2);
		Assert.False(O("Truck").GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(parkX, O("intermediate").transform.localPosition.x, 2);
		Assert.Equal(parkZ, O("intermediate").transform.localPosition.z, 2);
		Assert.True(O("intermediate").activeSelf);
		// One Update has taken one frame off the row's countdown: level 1 expects 220 - 0.02 =
		// 219.98, to 2 decimals.
		Assert.Equal(count - 0.02f, O("tk2dCamera").GetComponent<tk2dcam>().count, 2);
		// Only the hurdle whose number matches the level may be active.
		for (int i = 1; i <= 8; i++) Assert.Equal(i == level, O("hurdle" + i).activeSelf);
		Assert.True(ControlsShown);
		Assert.Equal("Truck", Follows);
		Assert.Same(O("Truck"), O("map").GetComponent<KGFMapSystem>().target);
	}

	[Fact]
	public void Job02_CountdownShowsMinutesAndSecondsAndTimeOutEndsTheGame()
	{
		// Level 7 starts at 60 s (Job01's row); after 1.5 s, 58.5 s remain and the timer shows the
		// whole seconds, 00:58.
		Run("playscreen", "7", "1.5");
		Assert.Equal("00:58", O("Timer").GetComponent<tk2dTextMesh>().text);
		// At 60.5 s the count has run out, but the screen arrives only within the next 3 s.
		Steps("59");
		Assert.False(In("game_over_screen"));
		Steps("3");
		Assert.True(In("game_over_screen"));
		Assert.Contains("TsAdsManager.ShowUnityAd", log.ToString());
		Assert.Equal(0f, Time.timeScale);
		Assert.True(O("Truck").GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void Job03_PauseStopsTimeASecondLaterAndResumeBringsTheControlsBack()
	{
		// The pause screen comes in at once, but the time scale stays 1 until between 0.9 and 1.1
		// s after pause_game.
		Run("playscreen", "2", "1", "tk2dCamera.pause_game", "0.9");
		Assert.True(In("pause_screen"));
		Assert.Equal(1f, Time.timeScale);
		Steps("0.2");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Truck.paus);
		// resume_game goes to the timer object, not to tk2dCamera, which received pause_game.
		Steps("timer.resume_game");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Truck.paus);
		Assert.False(O("Truck").GetComponent<Rigidbody>().isKinematic);
		// Within 1.6 s of resuming, the pause screen has left and the controls and map are back.
		Steps("1.6");
		Assert.False(In("pause_screen"));
		Assert.True(ControlsShown);
		Assert.True(O("map").activeSelf);
	}

	[Fact]
	public void Job04_ForkArmGoesUpThenBackDown()
	{
		// The arm rises from 13.5 to 28 in local y within 2.1 s; a second forkLifterArm brings it
		// back down.
		Run("playscreen", "1", "1", "tk2dCamera.forkLifterArm", "2.1");
		Assert.Equal(28f, O("arm").transform.localPosition.y, 2);
		Steps("tk2dCamera.forkLifterArm", "2.1");
		Assert.Equal(13.5f, O("arm").transform.localPosition.y, 2);
	}

	[Fact]
	public void Job05_IntermediateStopPlacesTheDummyTruckAndHandsControlToTheCart()
	{
		// Level 2's stop is at x 400.94 (Job01), and the dummy truck and cart are placed beside
		// it. The camera hands over to the cart between 1.4 and 1.6 s after the trigger.
		Run("playscreen", "2", "1", "enter:Truck:intermediate", "1.4");
		Assert.True(O("dummyTruck").activeSelf);
		Assert.Equal(401.23f, O("dummyTruck").transform.position.x, 2);
		Assert.Equal(400.31f, O("Cart").transform.position.x, 2);
		Assert.True(O("Truck").GetComponent<Rigidbody>().isKinematic);
		Assert.Equal("Truck", Follows);
		Steps("0.2");
		Assert.Equal("Cart", Follows);
		Assert.True(O("cartCamera").activeSelf);
		Assert.False(O("RCCCamera").activeSelf);
		Assert.False(O("Cart").GetComponent<Rigidbody>().isKinematic);
		Assert.True(O("dCart4").activeSelf);
	}

	[Theory]
	[InlineData(1, 4, "dCart")]
	[InlineData(2, 2, "m1Cart")]
	[InlineData(4, 2, "m2Cart")]
	[InlineData(6, 2, "m3Cart")]
	public void Job06_CartDeliveriesShowThePlacedCartsAndTheLastCompletesTheLevel(int level, int arrivals, string firstCart)
	{
		// Two seconds give the handover time, so the cart is driving when deliveries start.
		Run("playscreen", level.ToString(), "1", "enter:Truck:intermediate", "2");
		Assert.Equal("Cart", Follows);
		Vector3 drop = O("point").transform.position;
		// The point moves after each arrival, so one point object serves every drop.
		Steps("enter:Cart:point", "1.1");
		Assert.True(O(firstCart).activeSelf);
		Assert.NotEqual(drop, O("point").transform.position);
		// With level 1 and 4 arrivals, this loop adds arrivals 2 and 3, so int_count is expected
		// to be 3.
		for (int i = 2; i < arrivals; i++) Steps("enter:Cart:point", "1.1");
		Assert.Equal(arrivals - 1, Truck.int_count);
		Assert.False(In("level_complete_screen"));
		// The last arrival needs 1.2 s, not 1.1, before the complete screen is in.
		Steps("enter:Cart:point", "1.2");
		Assert.True(In("level_complete_screen"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void Job06_LevelEightHandsBackToTheTruckThenEndsWithTheGameComplete()
	{
		Run("playscreen", "8", "1", "enter:Truck:intermediate", "2", "enter:Cart:point", "1.1", "enter:Cart:point", "0.1");
		Assert.Equal("Truck", Follows);
		// After the second delivery, level 8 returns control to the truck, placed at z 521, for a
		// second stop that uses dCart2.
		Assert.Equal(521f, O("Truck").transform.position.z, 2);
		Steps("enter:Truck:intermediate", "2");
		Assert.Equal("Cart", Follows);
		Assert.True(O("dCart2").activeSelf);
		Steps("enter:Cart:point", "1.1", "enter:Cart:point", "1.2");
		// Level 8 is the last, so the game-complete screen shows instead of level complete.
		Assert.True(In("game_complete_screen"));
		Assert.False(In("level_complete_screen"));
	}

	[Fact]
	public void Job07_AnimatedStopsCompleteLevelThreeAndSendLevelSevenOn()
	{
		// Level 3's stop plays p_anim instead of a cart delivery, and the level completes between
		// 6.5 and 8.1 s after it.
		Run("playscreen", "3", "1", "enter:Truck:intermediate", "6.5");
		Assert.True(O("p_anim").activeSelf);
		Assert.False(In("level_complete_screen"));
		Steps("1.6");
		Assert.True(In("level_complete_screen"));

		// Run rebuilds the scene for level 7, whose first animated stop moves the stop to x 169
		// and counts one.
		Run("playscreen", "7", "1", "enter:Truck:intermediate", "6.5");
		Assert.True(O("p_anim").activeSelf);
		Assert.False(O("intermediate").activeSelf);
		Steps("0.6");
		Assert.False(O("p_anim").activeSelf);
		Assert.True(O("intermediate").activeSelf);
		Assert.Equal(169f, O("intermediate").transform.localPosition.x, 2);
		Assert.Equal(1, Truck.int_count);
		// The crash comes right after the last stop, with no frame between; the level completes
		// and game_over stays false.
		Steps("enter:Truck:intermediate", "0.5", "enter:Truck:intermediate", "hit:Truck:TrafficCar", "0.6");
		Assert.True(In("level_complete_screen"));
		Assert.False(Truck.game_over);
	}

	[Theory]
	[InlineData("4:4", "Truck", 5, "level_complete_screen")]
	[InlineData("2:2", "point", 3, "level_complete_screen")]
	[InlineData("2:3", "Truck", 3, "level_complete_screen")]
	[InlineData("2:3", "point", 3, "level_complete_screen")]
	[InlineData("8:8", "Truck", 8, "game_complete_screen")]
	[InlineData("8:8", "point", 8, "game_complete_screen")]
	public void Job08_LevelCompleteUnlocksOnlyTheNextOfTheHighestLevelUpToEight(string level, string script, int unlocked, string screen)
	{
		// Level strings are levelConditions:Level, so 2:3 plays level 2 with 3 already unlocked.
		// The rows expect Level to become the next level, never lower than before and never above
		// 8: 4:4 gives 5, 2:3 keeps 3 and 8:8 stays 8, whether levelComplete goes to Truck or
		// point.
		Run("playscreen", level, "1", "enter:Truck:intermediate", "2", script + ".levelComplete", "1.2");
		Assert.True(In(screen));
		Assert.Equal(unlocked, PlayerPrefs.GetInt("Level"));
		Assert.Contains("TsAdsManager.ShowChartboost", log.ToString());
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void Job09_CrashShowsGameOverAndFreezesTheTruck()
	{
		// game_over_screen_1 is the crash screen; game_over_screen belongs to the time-out of
		// Job02.
		Run("playscreen", "5", "1", "hit:Truck:TrafficCar", "1.2");
		Assert.True(Truck.game_over);
		Assert.True(In("game_over_screen_1"));
		Assert.True(O("Truck").GetComponent<Rigidbody>().isKinematic);
		Assert.False(ControlsShown);
		Assert.Contains("TsAdsManager.ShowUnityAd", log.ToString());
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void Job10_FadeGoesOpaqueAndBackThenMarksTheFadeDone()
	{
		// The fade is opaque after a second, and FadeProcess turns true only when it has faded
		// back, within 2.2 s more.
		Run("playscreen", "1", "1", "Truck.start_fading", "1");
		Assert.True(O("fadeImg").activeSelf);
		Assert.True(O("fadeImg").GetComponent<Image>().color.a >= 0.99f);
		Assert.False(GameManager.Instance.FadeProcess);
		Steps("2.2");
		Assert.True(GameManager.Instance.FadeProcess);
		Assert.False(O("fadeImg").activeSelf);
		Assert.Equal(0f, O("fadeImg").GetComponent<Image>().color.a);
	}

	[Fact]
	public void Job11_ScreenButtonsResetTimeAndLoadTheirScene()
	{
		// Replay reloads playscreen, which the onLoadLevel hook in Scenes rebuilds, and
		// levelConditions stays 3. next_level then raises it to 4 and loads levelselection, which
		// ends the scene without a rebuild, so the next Run builds it anew.
		Run("playscreen", "3", "1", "hit:Truck:TrafficCar", "2", "timer.replay_game", "1");
		Assert.Equal("playscreen", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(In("game_over_screen_1"));
		Assert.Equal(3, PlayerPrefs.GetInt("levelConditions"));
		Steps("timer.next_level");
		Assert.Equal("levelselection", Application.loadedLevelName);
		Assert.Equal(4, PlayerPrefs.GetInt("levelConditions"));
		Run("playscreen", "4", "1", "timer.game_finished");
		Assert.Equal("menu", Application.loadedLevelName);
		// goto_menu from a paused game puts the time scale back to 1.
		Run("playscreen", "4", "1", "tk2dCamera.pause_game", "2", "timer.goto_menu");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("TsAdsManager.VisibleAdmob", log.ToString());
	}

	[Fact]
	public void Job12_WaitAndTheTimedFlagsRunForAnOutsideCaller()
	{
		// wait counts a delivery and unfreezes the truck with no cart arrival.
		Run("playscreen", "2", "1", "enter:Truck:intermediate", "2", "Truck.wait");
		Assert.Equal(1, Truck.int_count);
		Assert.False(O("Truck").GetComponent<Rigidbody>().isKinematic);

		// The isAnim flags are set directly, as an outside animation would; each clears itself
		// about 5 s later.
		Run("playscreen", "1", "1");
		Truck.isAnimStarted = true;
		Steps("5.2");
		Assert.False(Truck.isAnimStarted);
		Steps("1");
		Assert.True(In("level_complete_screen"));

		Run("playscreen", "1", "1");
		Truck.isAnim2started = true;
		Steps("5.2");
		Assert.False(Truck.isAnim2started);
		Assert.Equal(1, Truck.int_count);
		Assert.True(ControlsShown);

		// Level 5 switches Prison2 off at once, then Prison within 2 s, and completes within 3 s
		// after that.
		Run("playscreen", "5", "1");
		Truck.isAnim3started = true;
		Steps("0.1");
		Assert.False(O("Prison2").activeSelf);
		Assert.True(O("Prison").activeSelf);
		Steps("2");
		Assert.False(O("Prison").activeSelf);
		Steps("3");
		Assert.False(Truck.isAnim3started);
		Assert.True(In("level_complete_screen"));
	}

	[Fact]
	public void Job12_LetStartHandsControlBackToTheTruckTwoSecondsLater()
	{
		// letStart hides the controls and the car camera, and about 2 s later brings them back;
		// the log check shows that no Invoke named a missing method.
		Run("playscreen", "1", "1", "Truck.letStart", "1");
		Assert.False(ControlsShown);
		Assert.False(O("RCCCamera").activeSelf);
		Steps("2");
		Assert.True(ControlsShown);
		Assert.True(O("map").activeSelf);
		Assert.True(O("RCCCamera").activeSelf);
		Assert.False(AudioListener.pause);
		Assert.DoesNotContain("couldn't be called", log.ToString());
	}

	[Fact]
	public void Job13_StuntRampTiltsTheJetSkiAndRestoresTilesAfterTheJump()
	{
		// Entering the ramp turns CameraX on, makes the tiles triggers and moves the dome to the
		// jet ski's x of 12.
		Run("jetski", "enter:JETSKI:Ramp", "0.1");
		Assert.True(O("CameraX").activeSelf);
		Assert.True(O("Tile4").GetComponent<BoxCollider>().isTrigger);
		Assert.Equal(12f, O("Dome").transform.position.x, 2);
		Steps("1.5");
		// After 1.6 s the jet ski is expected to be tilted 43 degrees about local x.
		Assert.Equal(43f, O("JETSKI").transform.localRotation.eulerAngles.x, 2);
		// Moving the jet ski to y 35 ends the jump: the tiles turn solid within 0.1 s and CameraX
		// goes off about a second later.
		Steps("at:JETSKI:12,35,34", "0.1");
		Assert.False(O("Tile1").GetComponent<BoxCollider>().isTrigger);
		Assert.True(O("CameraX").activeSelf);
		Steps("1");
		Assert.False(O("CameraX").activeSelf);
		// At a time scale of 0.5, leaving the ramp restores 1 only between 0.6 and 0.8 s of real
		// time later.
		Time.timeScale = 0.5f;
		Steps("exit:JETSKI:Ramp", "0.6");
		Assert.Equal(0.5f, Time.timeScale);
		Steps("0.2");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Job14_SlowMotionZoneSlowsTimeUntilAfterLeavingIt()
	{
		// Frames at scale 0.2 advance scaled time by 0.004 s each, so 1.6 s real is 0.32 s scaled.
		// The scale returns to 1 between that and 0.36 s scaled.
		Run("jetski", "enter:JETSKI:SlowZone", "0.1");
		Assert.Equal(0.2f, Time.timeScale);
		Steps("exit:JETSKI:SlowZone", "1.6");
		Assert.Equal(0.2f, Time.timeScale);
		Steps("0.2");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Job15_JetSkiAndWorldLocks()
	{
		// setFIRST leaves jet ski 1 unlocked and the others and world 2 locked; the check methods
		// return true for locked.
		Run("jetski", "prefs.setFIRST");
		prefs1 prefs = O("prefs").GetComponent<prefs1>();
		Assert.False(prefs.check_jetski_locked(1));
		Assert.True(prefs.check_jetski_locked(5));
		Assert.True(prefs.check_world2());
		// Step parses the 3 after the colon as the int argument of unlock_jetski.
		Steps("prefs.unlock_jetski:3", "prefs.unlock_WORLD2");
		Assert.False(prefs.check_jetski_locked(3));
		Assert.True(prefs.check_jetski_locked(2));
		Assert.False(prefs.check_world2());
	}

	[Fact]
	public void Job16_PropsSpin()
	{
		// After 1 s the prop has turned 180 degrees about z; the accessory reads 8 to 9 degrees
		// about y both after 1 s and after 81 s.
		Run("jetski", "1");
		Assert.Equal(180f, O("Prop").transform.rotation.eulerAngles.z, 1);
		Assert.InRange(O("Accessory").transform.rotation.eulerAngles.y, 8f, 9f);
		Steps("80");
		Assert.InRange(O("Accessory").transform.rotation.eulerAngles.y, 8f, 9f);
	}

	[Fact]
	public void Job17_PedalSpinsAtTheBikesSpeedAndStopsWithIt()
	{
		// speed:90 sets BikeControl.speed, which reaches LoopRotate_X. 50 frames at 1.8 degrees
		// would give 90, and the range allows for the rotator starting a frame or so late.
		Run("bicycle", "speed:90", "1");
		Assert.Equal(90f, O("Pedal").GetComponent<LoopRotate_X>().speed);
		float angle = O("Pedal").transform.rotation.eulerAngles.x;
		Assert.InRange(angle, 85f, 90f);
		// At speed 0 the angle holds to 3 decimals.
		Steps("speed:0", "1");
		Assert.Equal(angle, O("Pedal").transform.rotation.eulerAngles.x, 3);
	}

	[Fact]
	public void Job18_PedalFootIsStraightenedEveryFifthFrame()
	{
		// After four frames z is still 0. The fifth frame sets -178.826, which reads back
		// unwrapped because the rotation was made from Euler angles.
		Run("bicycle", "0.08");
		Assert.Equal(0f, O("PedalFoot").transform.rotation.eulerAngles.z);
		Steps("0.02");
		Assert.Equal(-178.826f, O("PedalFoot").transform.rotation.eulerAngles.z, 3);
	}

	[Fact]
	public void StopsCrashesAndPauseAreIgnoredWhilePausedOrAfterTheGameEnds()
	{
		// Three runs: while paused, a stop and a crash are ignored; after a crash, a stop and a
		// pause are ignored; on level 3, a crash right after its stop is ignored.
		Run("playscreen", "1", "1", "tk2dCamera.pause_game", "1.1", "enter:Truck:intermediate", "hit:Truck:TrafficCar", "1");
		Assert.False(O("dummyTruck").activeSelf);
		Assert.False(Truck.game_over);

		Run("playscreen", "1", "1", "hit:Truck:TrafficCar", "enter:Truck:intermediate", "2", "tk2dCamera.pause_game");
		Assert.False(O("dummyTruck").activeSelf);
		Assert.False(Truck.paus);

		Run("playscreen", "3", "1", "enter:Truck:intermediate", "hit:Truck:TrafficCar", "1");
		Assert.False(Truck.game_over);
	}

	[Fact]
	public void ArrivalNotTaggedCartIsIgnored()
	{
		// Only a collider tagged cart counts at the point, so the truck's arrival leaves the count
		// at 0.
		Run("playscreen", "1", "1", "enter:Truck:intermediate", "2", "enter:Truck:point", "1");
		Assert.Equal(0, Truck.int_count);
		Assert.False(O("dCart").activeSelf);
	}

	[Fact]
	public void TimeOutDoesNotFireOnceTheLevelIsCompleted()
	{
		// Level 3 counts down from 90 s; the stop at 85 s completes the level, so the time-out
		// reached at 90 s must not show game over.
		Run("playscreen", "3", "85", "enter:Truck:intermediate", "8");
		Assert.False(In("game_over_screen"));
		Assert.True(In("level_complete_screen"));
	}
}
