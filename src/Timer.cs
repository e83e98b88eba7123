using UnityEngine;

public class Timer : MonoBehaviour {
	public int minutes;
	public float seconds;

	// Counts down in game time while enabled and stops at 0:00, where PlayManager's mode 3 loses.
	void Update () {
		seconds -= Time.deltaTime;
		if (seconds < 0) {
			if (minutes > 0) {
				minutes--;
				seconds += 60;
			} else {
				seconds = 0;
			}
		}
	}
}
