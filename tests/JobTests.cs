/*
 * Plays whole scenarios through Program.Command by way of the Game base, then checks the text that
 * "show" prints. The assertions look for names between newlines, so an object counts as visible
 * only when it is active, and as "name: text" only when its Text is enabled. Many tests chain Play
 * calls that carry on from the state left by the previous call. Every typed line must print
 * nothing, so a command that fails stops the test at that line.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each thing the game does, from the first launch to the in-race control panel.
public class JobTests : Game {
	[Fact]
	public void FirstLaunchShowsWelcomeOnceThenOffersTestDrive () {
		var shown = Play ();
		Assert.Contains ("\nWelcome\n", shown);
		Assert.Contains ("OneGame 1 ", shown);
		shown = Play ("click ClosePanel", "frames 179");
		Assert.Contains ("\npanel_select\n", shown);
		Assert.DoesNotContain ("\nWelcome\n", shown);
		Assert.DoesNotContain ("\nTest_drive\n", shown);
		Assert.Contains ("\nTest_drive\n", Play ("frames"));
		Assert.Contains ("\nloading\n", Play ("click Yes_test"));
		// The scene asked for by Yes_test is built during the next frame.
		Assert.StartsWith ("\nscene 1 ", Play ("frames"));
		Assert.DoesNotContain ("\nWelcome\n", Play ("load 0", "frames"));
	}

	[Fact]
	public void MenuControlOptionShowsItselfSetsRccAndIsSaved () {
		// Choosing one control shows its "on" variant and turns the other two off, and the saved
		// Control value brings it back on a menu reload.
		var shown = Play ("click steering_control");
		Assert.Contains ("\nsteering_on\n", shown);
		Assert.DoesNotContain ("\nsteering_off\n", shown);
		Assert.Contains ("\nbutton_off\n", shown);
		Assert.Contains ("\naccelerometer_off\n", shown);
		Assert.Contains ("controllerType Mobile uiType UI useSteeringWheelForSteering True useAccelerometerForSteering False", shown);
		Assert.Contains ("Control steering ", shown);
		Assert.Contains ("\nsteering_on\n", Play ("load 0", "frames"));
	}

	[Fact]
	public void RaceStartSpawnsTheChosenCarWithTheModesHud () {
		// Car1(Clone) is expected at the spawn point facing 90 degrees, with the camera following
		// it; timer_g shows in mode 3 but, as the next test checks, not in mode 1.
		var shown = Play ("car 1", "mode 3", "load 1", "frames", "drive 10 0.5", "frames");
		var car = Program.man.playerObj;
		Assert.Contains ("\ncar Car1(Clone) at (5, 0, 20) ", shown);
		Assert.Equal (90, car.transform.rotation.eulerAngles.y);
		Assert.Same (car.transform, Program.man.carCamera.playerCar);
		Assert.Contains ("\ndrift_tex: + 1\n", shown);
		Assert.Contains ("\nRequire_text: Required: > 15000\n", shown);
		Assert.Contains ("\ntimer_g\n", shown);
		Assert.True (Program.man.GetComponent<Timer> ().enabled);
	}

	[Fact]
	public void DriftScoresEachFrameAndBanksTimesTheMultiplier () {
		// A drift of 120 frames shows +180 at X2, and ending it banks 180 × 2 = 360 and resets the
		// multiplier to X1.
		var shown = Race (1, "drive 10 0.5", "frames 120");
		Assert.Contains ("\ndrift_tex: + 180\n", shown);
		Assert.Contains ("\nMult: X2\n", shown);
		Assert.DoesNotContain ("\ntimer_g\n", shown);
		shown = Play ("drive 10 0", "frames");
		Assert.Contains ("\ntotal_text_score: Total:   360\n", shown);
		Assert.Contains ("\nMult: X1\n", shown);
	}

	[Fact]
	public void BrakeLightsForPartialBrakeOrHandbrakeReverseLightsForFullBrake () {
		Assert.Contains (" lights: BrakeLights\n", Race (1, "brake 0.5 0", "frames"));
		Assert.Contains (" lights: ReverseLights\n", Play ("brake 1 0", "frames"));
		Assert.Contains (" lights: BrakeLights\n", Play ("brake 0 1", "frames"));
		Assert.Contains (" lights:\n", Play ("brake 0 0", "frames"));
	}

	[Fact]
	public void WallDropsTheDriftAndTheFourthCrashLoses () {
		// A wall hit during a drift banks nothing, so the total stays 0; three crashes still play
		// on and the fourth loses.
		var shown = Race (4, "drive 10 0.5", "frames 100", "wall", "drive 10 0", "frames");
		Assert.Contains ("\ntotal_text_score: Total:   0\n", shown);
		Assert.Contains ("\ncrash_text: Crash:   1\n", shown);
		shown = Play ("wall", "wall", "frames");
		Assert.Contains ("\ncrash_text: Crash:   3\n", shown);
		Assert.DoesNotContain ("You Lose!", shown);
		Assert.Contains ("\ntitle_text: You Lose!\n", Play ("wall", "frames"));
	}

	[Fact]
	public void FinishAfterAFullLapWinsAndSlowsTime () {
		// Finish does nothing until cp3 is passed too; after a full lap the 360 drift points earn
		// 36 $, time slows to 0.01 and the car stops.
		var shown = Race (1, Drift360.Concat (new [] { "enter cp0", "enter cp1", "enter cp2", "frames", "enter finish", "frames 60" }).ToArray ());
		Assert.DoesNotContain ("\npanel_reward\n", shown);
		Assert.Contains (" canControl True engineRunning True speed 10 ", shown);
		shown = Play ("enter cp3", "frames", "enter finish", "frames 60");
		Assert.StartsWith ("\nscene 1 timeScale 0.01\n", shown);
		Assert.Contains ("\ntitle_text: You Win!\nBase_text_score_reward: Points   360\nget_money_text_reward: Earned   36 $\n", shown);
		Assert.Contains (" canControl False engineRunning False speed 0 ", shown);
	}

	[Fact]
	public void TimeAttackIsLostAtZero () {
		// Race's timer starts at one minute, which is 3600 frames of 1/60 s; the loss is expected
		// only on the frame after those 3600.
		Assert.DoesNotContain ("You Lose!", Race (3, "frames 3600"));
		Assert.Equal (0, Program.man.GetComponent<Timer> ().minutes);
		Assert.Contains ("\ntitle_text: You Lose!\n", Play ("frames"));
	}

	[Fact]
	public void GatesAreCountedAndPayABonusAtTheFinish () {
		// Five gates give 300 at the finish, and accepting adds just that 300, since no drift was
		// scored.
		var shown = Race (5, Enumerable.Repeat ("enter gate", 5).Append ("frames").ToArray ());
		Assert.Contains ("\nenter_text: Total Enter: 5\n", shown);
		shown = Play (Lap.Append ("enter finish").Append ("frames 60").ToArray ());
		Assert.Contains ("Enter_Money 300 ", shown);
		Assert.Contains ("\nenter_text: Total Enter 5= 300\n", shown);
		Play ("click AcceptRace");
		Assert.Equal (300, PlayerPrefs.GetInt ("TotalMoney", 0));
	}

	[Fact]
	public void RewardButtonsPayAndReload () {
		var win = Drift360.Concat (Lap).Append ("enter finish").Append ("frames 60");
		// Each mode 0 win accepted or restarted adds 72, so the total goes 72 and then 144;
		// Restart from the paused panel reloads without paying.
		Assert.StartsWith ("\nscene 0 timeScale 1\n", Race (0, win.Append ("click AcceptRace").Append ("frames").ToArray ()));
		Assert.Equal (72, PlayerPrefs.GetInt ("TotalMoney", 0));
		var shown = Race (0, win.Append ("click RestartWin").Append ("frames").ToArray ());
		Assert.StartsWith ("\nscene 1 timeScale 1\n", shown);
		Assert.Contains ("\ntotal_text_score: Total:   0\n", shown);
		Assert.Equal (144, PlayerPrefs.GetInt ("TotalMoney", 0));
		Assert.StartsWith ("\nscene 1 timeScale 1\n", Play (Drift360.Append ("click Arrow_btn").Append ("click Restart").Append ("frames").ToArray ()));
		Assert.Equal (144, PlayerPrefs.GetInt ("TotalMoney", 0));
	}

	[Fact]
	public void GripDragIsLowOnlyWithAllFourWheelsDown () {
		// Lifting one wheel raises drag from 0.05 to 1.5, and putting it down restores 0.05.
		Assert.Contains (" drag 0.05 ", Race (1));
		Assert.Contains (" drag 1.5 ", Play ("wheel FR 0", "frames"));
		Assert.Contains (" drag 0.05 ", Play ("wheel FR 1", "frames"));
	}

	[Fact]
	public void InRacePanelSwitchesControlsPausesAndIsRestored () {
		// Arrow_btn pauses time and saves "arrows"; after a reload the arrow variants show again,
		// and Steer_btn switches back and saves "steer".
		var shown = Race (1, "click Arrow_btn");
		Assert.StartsWith ("\nscene 1 timeScale 0\n", shown);
		Assert.Contains ("\narrow_on\nsteer_off\nleft\nright\n", shown);
		Assert.DoesNotContain ("\nsteering\n", shown);
		Assert.Contains ("Control arrows ", shown);
		shown = Play ("load 1", "frames");
		Assert.Contains ("\nsteering\narrow_on\nsteer_off\n", shown);
		shown = Play ("click Steer_btn");
		Assert.Contains ("\narrow_off\nsteer_on\nsteering\n", shown);
		Assert.Contains ("Control steer ", shown);
	}
}
