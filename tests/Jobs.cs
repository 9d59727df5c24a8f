/*
 * Plays the project's scripts through the example Host one command at a time and checks the
 * objects, texts, PlayerPrefs, static flags and printed lines that follow. Play gathers the steps
 * several tests share: loading a level, tapping its mission dialog and waiting, and loading both
 * robots. Scene numbers are level numbers plus 2, so level1 is scene 3. Each Host resets the
 * shared static Runner, and tests also read and set static fields of scripts and Time.timeScale,
 * so the assembly attribute turns off parallel test runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The steps that several tests take through the example host.
public static class Play
{
	// A level scene whose mission dialog has been tapped: the clock runs.
	public static Host Started (int scene, bool android = false)
	{
		var host = new Host (android);
		host.Run ("load " + scene);
		host.Run ("click LSB");
		// 0.2 seconds is 10 frames, past the 0.1 seconds after which the tapping test finds the
		// clock shown.
		host.Run ("wait 0.2");
		return host;
	}

	public static void LoadBothRobots (Host host)
	{
		// Order matters: des2Cube hangs under des2, hidden at the start and shown once the white
		// robot is loaded, and touch needs both objects active.
		host.Run ("touch whiteRoboot des1Cube");
		host.Run ("touch yellowRoboot des2Cube");
	}

	public static string Text (Host host, string name)
	{
		return host[name].GetComponent<TextMesh> ().text;
	}
}

// One test a job of shared/DESIGN.md, each played through the example host.
public class Jobs
{
	[Fact]
	public void LevelSelectionOpensWithSavedProgress ()
	{
		var host = new Host ();
		// Set after the Host is made, since its constructor clears PlayerPrefs; the load that
		// follows builds the selection with them.
		PlayerPrefs.SetInt ("LevelOpen", 2);
		host.Run ("load 2");
		Assert.True (host["level2"].GetComponent<Button> ().enabled);
		Assert.False (host["lock2"].activeSelf);
		Assert.False (host["level3"].GetComponent<Button> ().enabled);
		Assert.True (host["lock3"].activeSelf);
		// level3's button is disabled, so Runner.Click does not invoke it, yet the sound line is
		// printed.
		Assert.Contains ("(sound) bsound on LevelSelection", host.Run ("click level3"));
		// Reloading keeps the progress, because a scene load does not clear PlayerPrefs.
		host.Run ("load 2");
		Assert.True (host["level2"].GetComponent<Button> ().enabled);
	}

	[Fact]
	public void AnOpenLevelLoadsItsScene ()
	{
		var host = new Host ();
		PlayerPrefs.SetInt ("LevelOpen", 3);
		host.Run ("load 2");
		// LevelOpen 3 opens level3, which is scene 5.
		Assert.Contains ("scene 5 (level3) loaded", host.Run ("click level3"));
	}

	[Fact]
	public void TheBackButtonAndTheAndroidBackKeyLeaveTheLevelSelection ()
	{
		Assert.Contains ("scene 0 (MainMenu) loaded", new Host ().Run ("click backBtn"));
		var android = new Host (true);
		// started holds the output of the constructor's load of scene 2, which on Android includes
		// the Java call the stub logs.
		Assert.Contains ("(android) com.unity.exitdialog.MainActivity.CreateExitDialog called", android.started);
		Assert.Contains ("scene 0 (MainMenu) loaded", android.Run ("key escape"));
	}

	[Fact]
	public void TappingTheMissionDialogStartsTheLevel ()
	{
		var host = new Host ();
		host.Run ("load 3");
		Assert.True (host["MD"].activeSelf);
		host.Run ("click LSB");
		Assert.True (host["Loading"].activeSelf);
		Assert.False (host["timegame"].activeSelf);
		// Another 5 frames, 0.1 seconds after the tap.
		host.Run ("wait 0.1");
		Assert.False (host["Loading"].activeSelf);
		Assert.True (host["timegame"].activeSelf && host["cash"].activeSelf);
		Assert.True (host["pause"].GetComponent<Collider> ().enabled);
		Assert.True (host["mainCam"].GetComponent<TimeController> ().enabled);
	}

	[Fact]
	public void TheBriefingIsTypedOneCharacterATickWithAClick ()
	{
		var host = new Host ();
		host.Run ("load 3");
		// 0.3 seconds is 15 frames; the three merged sound lines match the three characters typed.
		Assert.Contains ("(sound) clip on Missions (x3)", host.Run ("wait 0.3"));
		Assert.Equal ("Our", Play.Text (host, "mission"));
	}

	[Fact]
	public void TheBriefingIsHiddenThenTheSecondMessageIsTypedWhole ()
	{
		var host = new Host ();
		host.Run ("load 3");
		// 345 frames still show the briefing; 10 more, 7.1 seconds after the load, hide it.
		host.Run ("wait 6.9");
		Assert.True (host["mission"].activeSelf);
		host.Run ("wait 0.2");
		Assert.False (host["mission"].activeSelf);
		host.Run ("call Missions.StartMissionMessage");
		host.Run ("wait 4.2");
		Assert.Equal ("Criminal is Breaking Out his Gang Members", Play.Text (host, "mission"));
		host.Run ("wait 5");
		Assert.False (host["mission"].activeSelf);
		// Asked for before the typed briefing is hidden.
		host.Run ("load 3");
		// 5.5 seconds in, before the hide found between 6.9 and 7.1 seconds; at 9.7 seconds the
		// second message is still shown.
		host.Run ("wait 5.5");
		host.Run ("call Missions.StartMissionMessage");
		host.Run ("wait 4.2");
		Assert.True (host["mission"].activeSelf);
		Assert.Equal ("Criminal is Breaking Out his Gang Members", Play.Text (host, "mission"));
	}

	[Fact]
	public void TheClockCountsDownAndTheCashShowsTheReward ()
	{
		// Scene 4 is level2; after the 0.2 seconds of Started and 10 more, the clock reads 189 of
		// 200.
		var host = Play.Started (4);
		host.Run ("wait 10");
		Assert.Equal ("189 / 200", Play.Text (host, "timegame"));
		Assert.Equal ("500$", Play.Text (host, "cash"));
	}

	[Fact]
	public void PauseHidesTheControlsAndFreezesTimeUntilResume ()
	{
		var host = Play.Started (3);
		Assert.Contains ("(ad) Chartboost: show an interstitial at Default", host.Run ("click pause"));
		Assert.True (host["paused"].activeSelf && host["allBG"].activeSelf);
		Assert.False (host["carBtn"].activeSelf || host["joyStick1"].activeSelf);
		// With timeScale 0, waits pass no scaled time until Resume.
		Assert.Equal (0, Time.timeScale);
		host.Run ("click Btn_Resume");
		Assert.False (host["paused"].activeSelf || host["allBG"].activeSelf);
		Assert.True (host["carBtn"].activeSelf && host["joyStick1"].activeSelf);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void SettingsRevealTheChoicesAndAChoiceSetsItsFlag ()
	{
		var host = Play.Started (3);
		host.Run ("click settings");
		// After 0.1 seconds only cartilt is shown; by 0.3 seconds all three choices are.
		host.Run ("wait 0.1");
		Assert.True (host["cartilt"].activeSelf);
		Assert.False (host["carsteer"].activeSelf);
		host.Run ("wait 0.2");
		Assert.True (host["carsteer"].activeSelf && host["carbutton"].activeSelf);
		host.Run ("click carsteer");
		Assert.True (TimeController.controllsteer);
		Assert.False (host["cartilt"].activeSelf || host["carsteer"].activeSelf || host["carbutton"].activeSelf);
		// The flag is static and keeps its value between tests, so it is set before the click.
		RCCCarChange.camerachange = true;
		host.Run ("click camera");
		Assert.False (RCCCarChange.camerachange);
	}

	[Fact]
	public void TheRobotTurnsIntoTheCarOfItsStageAndBack ()
	{
		var host = Play.Started (3);
		host.Run ("click carBtn");
		Assert.True (host["whiteCar"].activeSelf && host["robootBtn"].activeSelf && host["carcontrol"].activeSelf);
		Assert.False (host["whiteRoboot"].activeSelf || host["carCam"].activeSelf);
		Assert.True (host["whiteCar"].GetComponent<Rigidbody> ().isKinematic);
		host.Run ("click robootBtn");
		Assert.True (host["whiteRoboot"].activeSelf && host["carBtn"].activeSelf);
		Assert.False (host["whiteCar"].activeSelf);
		// Loading the white robot moves play to stage 2, where carBtn gives the yellow car and the
		// car camera.
		host.Run ("touch whiteRoboot des1Cube");
		host.Run ("click carBtn");
		Assert.True (host["yellowCar"].activeSelf && host["carCam"].activeSelf && host["controls"].activeSelf);
		Assert.False (host["yellowCar"].GetComponent<Rigidbody> ().isKinematic);
		host.Run ("click robootBtn");
		Assert.True (host["yellowRoboot"].activeSelf);
		Assert.False (host["yellowCar"].activeSelf);
	}

	[Fact]
	public void TheFirstRobotLoadedSwitchesToStageTwo ()
	{
		var host = Play.Started (3);
		// Runner.Call logs any exception thrown inside a script as "error: ...", so this checks
		// that no script threw during the touch frame.
		Assert.DoesNotContain ("error", host.Run ("touch whiteRoboot des1Cube"));
		Assert.Equal (2, TimeController.conversionCounter);
		Assert.True (host["yellowRoboot"].activeSelf && host["joyStick2"].activeSelf && host["tempWhiteLimo"].activeSelf && host["des2"].activeSelf);
		Assert.False (host["whiteRoboot"].activeSelf || host["joyStick1"].activeSelf);
		Assert.True (host["mainCam"].GetComponent<Camera> ().enabled);
		host["yellowRoboot"].transform.position = new Vector3 (5, 0, 5);
		host.Run ("wait 0.02");
		// One frame lets CameraFollow place the camera at the yellow robot plus the offset (0, 3,
		// -6): (5, 0, 5) gives (5, 3, -1).
		Assert.Equal (new Vector3 (5, 3, -1), host["mainCam"].transform.position);
	}

	[Fact]
	public void TheSecondRobotLoadedEndsTheLevelTwoSecondsLater ()
	{
		var host = Play.Started (3);
		Play.LoadBothRobots (host);
		// 95 frames after the second loading the level has not ended; at 100 frames, 2 seconds,
		// success shows.
		host.Run ("wait 1.9");
		Assert.False (host["success"].activeSelf);
		host.Run ("wait 0.1");
		Assert.True (host["success"].activeSelf);
	}

	[Fact]
	public void TheSecondRobotLoadedStartsTheTruckStage ()
	{
		// Scene 6 is no truck level, so the truck objects start hidden and the second loading
		// shows them.
		var host = Play.Started (6);
		Play.LoadBothRobots (host);
		Assert.Equal (2, CarLoading.truckPauseCounter);
		Assert.True (host["loadedTruck"].activeSelf && host["loadedTruckCam"].activeSelf && host["truckControlls"].activeSelf && host["truckDes"].activeSelf);
		host.Run ("wait 2");
		Assert.False (host["success"].activeSelf);
		host.Run ("touch loadedTruck truckDes");
		Assert.True (host["success"].activeSelf);
	}

	[Fact]
	public void ParkingTheTruckEndsTheLevelOnceItHasStarted ()
	{
		var host = new Host ();
		host.Run ("load 4");
		// Level2 starts disabled in a truck level, and the contact reaches it but is ignored.
		host.Run ("touch loadedTruck truckDes");
		Assert.False (host["success"].activeSelf);
		host.Run ("click LSB");
		host.Run ("wait 0.2");
		host.Run ("touch loadedTruck truckDes");
		Assert.True (host["success"].activeSelf);
		host["success"].SetActive (false);
		// The parked flag keeps a second parking from showing success again.
		host.Run ("touch loadedTruck truckDes");
		Assert.False (host["success"].activeSelf);
	}

	[Theory]
	[InlineData ("Dia_Success", "success")]
	[InlineData ("Dia_Failed", "failed")]
	[InlineData ("Dia_GameOver", "gameover")]
	[InlineData ("Dia_TimesUp", "timesup")]
	public void EndDialogsShowOverTheBackgroundAndHideTheControls (string method, string dialog)
	{
		var host = Play.Started (3);
		Assert.Contains ("(ad) Google Mobile Ads: show an interstitial", host.Run ("call GameDialogs." + method));
		Assert.True (host[dialog].activeSelf && host["allBG"].activeSelf);
		Assert.False (host["pause"].activeSelf || host["carBtn"].activeSelf || host["joyStick1"].activeSelf);
		Assert.True (TimeController.isGamePaused);
	}

	[Fact]
	public void DialogButtonsLoadTheNextTheSameOrTheMainScene ()
	{
		var host = Play.Started (3);
		Assert.Contains ("scene 4 (level2) loaded", host.Run ("click Btn_Next"));
		// Called directly, so no frame runs: Loading shows at once, and the one-frame wait
		// performs the load of the same scene.
		host["mainCam"].GetComponent<GameDialogs> ().Btn_Restart ();
		Assert.True (host["Loading"].activeSelf);
		Assert.False (host["joystickcontrols"].activeSelf);
		Assert.Contains ("scene 4 (level2) loaded", host.Run ("wait 0.02"));
		Assert.Contains ("scene 0 (MainMenu) loaded", host.Run ("click Btn_Main"));
	}

	[Fact]
	public void TheArrowFacesTheDestinationOfTheSceneAndStage ()
	{
		var host = Play.Started (6);
		// TargetPod sits at the origin, so the direction LookAt stores equals the destination's
		// position.
		Assert.Equal (host["des1"].transform.position, host["TargetPod"].transform.rotation.forward);
		host.Run ("touch whiteRoboot des1Cube");
		Assert.Equal (host["des2"].transform.position, host["TargetPod"].transform.rotation.forward);
		host.Run ("touch yellowRoboot des2Cube");
		Assert.Equal (host["truckDes"].transform.position, host["TargetPod"].transform.rotation.forward);
		// In a truck level the arrow faces truckDes from the start.
		host.Run ("load 4");
		Assert.Equal (host["truckDes"].transform.position, host["TargetPod"].transform.rotation.forward);
	}

	[Fact]
	public void FixingTheCraneCompletesTheLevel ()
	{
		var host = Play.Started (3);
		Assert.Contains ("(animation) fixAnim plays", host.Run ("click fixCrane"));
		Assert.True (TimeController.levelCompl);
		// fixCrane is hidden after the first click, so a second click finds no active object.
		Assert.StartsWith ("no active object", host.Run ("click fixCrane"));
		host.Run ("wait 2");
		Assert.True (host["success"].activeSelf);
	}

	[Fact]
	public void TheDiggerBringsThePizzaBoyAndSaltSpaghettiIsLogged ()
	{
		var host = Play.Started (3);
		Assert.DoesNotContain ("error", host.Run ("click diggerIcon"));
		Assert.True (host["pizzaboy"].activeSelf && host["controls"].activeSelf);
		Assert.False (host["diggerIcon"].activeSelf);
		Assert.Contains ("SaltSpaghetti", host.Run ("click SaltSpaghetti"));
	}

	[Fact]
	public void TheAndroidBackKeyInALevelGoesToTheLevelSelection ()
	{
		// Started with Android as the platform; the back key in scene 3 goes to scene 2.
		Assert.Contains ("scene 2 (LevelSelection) loaded", Play.Started (3, true).Run ("key escape"));
	}
}
