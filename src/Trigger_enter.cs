using UnityEngine;

public class Trigger_enter : MonoBehaviour {

	// A gate under Blocks (mode 5): each pass raises "Enter", which PlayManager shows and Finish pays on.
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player"||other.tag == "Untagged") {
			PlayerPrefs.SetInt ("Enter", PlayerPrefs.GetInt ("Enter", 0) + 1);
		}
	}
}
