/*
 * xUnit tests drive a Host with text commands such as click, load, wait, touch and call, then
 * check scene objects by name, PlayerPrefs "LevelOpen", Time.timeScale and the static
 * TimeController.buttonEnabling. Play.Started(n) supplies a host already in level n, and
 * Play.LoadBothRobots reaches the truck stage. Within a test, PlayerPrefs values set directly or
 * by one command are read by later commands.
 */
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class Rules
{
	[Fact]
	public void ALockedLevelCannotBeChosen ()
	{
		var host = new Host ();
		host.Run ("click level2");
		// Clicking the locked button leaves level 2 loaded and the loading panel hidden.
		Assert.Equal (2, Application.loadedLevel);
		Assert.False (host["loading"].activeSelf);
	}

	[Theory]
	[InlineData (0, 1)]
	[InlineData (16, 15)]
	public void LevelOpenIsBroughtIntoRange (int saved, int open)
	{
		var host = new Host ();
		PlayerPrefs.SetInt ("LevelOpen", saved);
		// Loading the selection scene clamps the saved value: 0 becomes 1 and 16 becomes 15.
		host.Run ("load 2");
		Assert.Equal (open, host["LevelSelection"].GetComponent<LevelSelection> ().levelOpen);
	}

	[Fact]
	public void TheClockHaltsWhilePausedAndTimesUpFiresOnce ()
	{
		var host = Play.Started (3);
		host.Run ("click pause");
		host.Run ("wait 5");
		// The display still reads 199 / 200 after five paused seconds, so paused time is not
		// counted.
		Assert.Equal ("199 / 200", Play.Text (host, "timegame"));
		host.Run ("click Btn_Resume");
		host.Run ("wait 200");
		Assert.True (host["timesup"].activeSelf);
		Assert.Equal (0, Time.timeScale);
		// Hiding the panel and waiting one more second shows that times-up does not fire again.
		host["timesup"].SetActive (false);
		host.Run ("wait 1");
		Assert.False (host["timesup"].activeSelf);
	}

	[Fact]
	public void TouchingACubeASecondTimeDoesNothing ()
	{
		var host = Play.Started (3);
		Play.LoadBothRobots (host);
		// The robots already touched des1Cube, so a second touch reports no contact and des2 stays
		// hidden.
		Assert.StartsWith ("no contact", host.Run ("touch yellowRoboot des1Cube"));
		Assert.False (host["des2"].activeSelf);
	}

	[Fact]
	public void SuccessUnlocksTheNextLevelAndNeverLowersIt ()
	{
		var host = Play.Started (5);
		host.Run ("call GameDialogs.Dia_Success");
		Assert.Equal (4, PlayerPrefs.GetInt ("LevelOpen"));
		// Winning level 3 while 9 is stored leaves 9, so success only raises LevelOpen.
		host.Run ("load 3");
		PlayerPrefs.SetInt ("LevelOpen", 9);
		host.Run ("call GameDialogs.Dia_Success");
		Assert.Equal (9, PlayerPrefs.GetInt ("LevelOpen"));
	}

	// Mode 1 is played in the pause job; here the car mode and the truck stage that forces 3.
	[Fact]
	public void PauseHidesTheControlsOfTheCurrentMode ()
	{
		var host = Play.Started (6);
		host.Run ("click carBtn");
		host.Run ("click pause");
		Assert.False (host["carcontrol"].activeSelf || host["robootBtn"].activeSelf);
		host.Run ("click Btn_Resume");
		Assert.True (host["carcontrol"].activeSelf && host["robootBtn"].activeSelf);
		host.Run ("click robootBtn");
		Play.LoadBothRobots (host);
		host.Run ("click pause");
		// Pausing in the truck stage sets mode 3 even though robot mode was chosen.
		Assert.Equal (3, TimeController.buttonEnabling);
		Assert.False (host["truckControlls"].activeSelf);
		host.Run ("click Btn_Resume");
		Assert.True (host["truckControlls"].activeSelf);
		Assert.False (host["carBtn"].activeSelf || host["robootBtn"].activeSelf || host["joyStick2"].activeSelf);
	}

	[Fact]
	public void TheLastLevelCanBeWonAndLevelOpenIsCappedAt15 ()
	{
		var host = Play.Started (17);
		Play.LoadBothRobots (host);
		host.Run ("wait 2");
		Assert.True (host["success"].activeSelf);
		// Winning level 17 stores 16, but the selection screen reads 15.
		Assert.Equal (16, PlayerPrefs.GetInt ("LevelOpen"));
		host.Run ("load 2");
		Assert.Equal (15, host["LevelSelection"].GetComponent<LevelSelection> ().levelOpen);
	}

	[Fact]
	public void ARestartAfterTheTruckStageStartsAtStageOne ()
	{
		var host = Play.Started (6);
		Play.LoadBothRobots (host);
		host.Run ("click pause");
		host.Run ("click Btn_Restart");
		host.Run ("click LSB");
		host.Run ("wait 0.2");
		Assert.Equal (host["des1"].transform.position, host["TargetPod"].transform.rotation.forward);
		host.Run ("click pause");
		Assert.False (host["carBtn"].activeSelf || host["joyStick1"].activeSelf);
	}
}
