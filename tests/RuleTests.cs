/*
 * Pins the thresholds and tables the game's scripts keep, each test starting from a fresh menu
 * through the Game base. A Theory runs once per InlineData row, with the same reset before each
 * row.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the game rests on, grouped by the script that holds them.
public class RuleTests : Game {
	[Fact]
	public void ScoreDriftMultiplierBandsAndBanking () {
		// The multiplier is expected to be X1 after 66 drifting frames, X2 after 67 and X4 after
		// 336, and the drift then banks to 2525.
		Assert.Contains ("\nMult: X1\n", Race (1, "drive 10 0.5", "frames 66"));
		Assert.Contains ("\nMult: X2\n", Play ("frames"));
		Assert.Contains ("\nMult: X4\n", Play ("frames 269"));
		Assert.Contains ("\ntotal_text_score: Total:   2525\n", Play ("frames", "drive 10 0", "frames"));
	}

	[Fact]
	public void ScoreDriftNeedsSlipAboveAQuarterAndSpeedOne () {
		// Both a speed of 0.9 and a slip of 0.25 score nothing, while a slip of -0.26 scores, so
		// the size of the slip counts and not its sign.
		Assert.Contains ("\ndrift_tex: \n", Race (1, "drive 0.9 0.5", "frames", "drive 10 0.25", "frames"));
		Assert.Contains ("\ndrift_tex: + 1\n", Play ("drive 1 -0.26", "frames"));
	}

	[Theory]
	[InlineData (0, 0)]
	[InlineData (2, 100)]
	[InlineData (5, 300)]
	[InlineData (10, 500)]
	public void FinishPaysTheGateBonusTier (int gates, int bonus) {
		Race (5, Enumerable.Repeat ("enter gate", gates).Append ("frames").Append ("enter finish").ToArray ());
		Assert.Equal (bonus, PlayerPrefs.GetInt ("Enter_Money", -1));
	}

	[Theory]
	[InlineData (2, 0, "You Win!")]
	[InlineData (2, -1, "You Lose!")]
	[InlineData (3, -1, "You Lose!")]
	public void FinishInScoreModesWinsFromTheLevelScore (int mode, int offset, string title) {
		Race (mode);
		// Sets the score straight to the level score plus the offset, so one point below it loses.
		Program.man.playerObj.GetComponent<ScoreDrift> ().score_total = Program.man.level_score + offset;
		Assert.Contains ("\ntitle_text: " + title + "\n", Play (Lap.Append ("enter finish").Append ("frames 60").ToArray ()));
	}

	[Theory]
	[InlineData (1, 36, 36)]
	[InlineData (6, 0, 0)]
	[InlineData (2, 72, 0)]
	public void PlayManagerPaysByMode (int mode, int accepted, int backToMenu) {
		// Drift360 banks 360 points; accepting pays 36 in mode 1, 72 in mode 2 and nothing in mode
		// 6, and BackMenu pays again only in mode 1.
		Race (mode, Drift360.Append ("click AcceptRace").ToArray ());
		Assert.Equal (accepted, PlayerPrefs.GetInt ("TotalMoney", 0));
		Race (mode, Drift360.Append ("click BackMenu").Append ("frames").ToArray ());
		Assert.Equal (accepted + backToMenu, PlayerPrefs.GetInt ("TotalMoney", 0));
	}

	[Fact]
	public void ASecondTapOnTheOptionAlreadyOnChangesNothing () {
		Play ("click Button_control");
		// Set by hand between the clicks, so it shows that the second click leaves the settings
		// alone.
		RCC_Settings.Instance.useSteeringWheelForSteering = true;
		Play ("click Button_control");
		Assert.True (RCC_Settings.Instance.useSteeringWheelForSteering);
		var shown = Race (1, "click Steer_btn");
		Assert.StartsWith ("\nscene 1 timeScale 0\n", shown);
		Assert.Contains ("Control button ", shown);
		Assert.Contains ("\nsteering\n", shown);
	}
}
