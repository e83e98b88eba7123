using UnityEngine;

public class Trigger_checkpoint : MonoBehaviour {
	public bool check;

	// PlayManager counts the lap complete once all four checkpoints are passed.
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player"||other.tag == "Untagged") {
			check = true;
		}
	}
}
