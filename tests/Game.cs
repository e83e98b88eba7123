using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The stand-ins keep their state in statics: each test starts from cleared PlayerPrefs, time scale 1 and the
// example's freshly loaded menu, and plays the example's own commands.
public abstract class Game {
	protected static readonly string[] Lap = { "enter cp0", "enter cp1", "enter cp2", "enter cp3", "frames" };
	protected static readonly string[] Drift360 = { "drive 10 0.5", "frames 120", "drive 10 0", "frames" };

	protected Game () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		MenuScript.CarIndex = 0;
		Program.Start ();
	}

	// Types the lines, each of which must print nothing, then returns what "show" prints.
	protected static string Play (params string[] lines) {
		foreach (var line in lines)
			Assert.Equal ("", Program.Command (line));
		return "\n" + Program.Command ("show");
	}

	protected static string Race (int mode, params string[] lines) {
		return Play (new [] { "mode " + mode, "load 1", "frames" }.Concat (lines).ToArray ());
	}
}
