/*
 * Switches between on-screen arrow buttons and a steering wheel from a settings panel, shows the
 * choice with on/off indicators and saves it under "Control".
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting_panel : MonoBehaviour {
	public GameObject steer_off;
	public GameObject steer_on;
	public GameObject arrow_off;
	public GameObject arrow_on;
	public RCC_CarControllerV3 rcc_car;
	public GameObject steering;
	public GameObject left;
	public GameObject right;
	GameObject car;
	void Start () {
	}

	void Awake(){
		// Only "arrows" and "steer" are recognised. Any other saved value leaves the indicators as
		// placed in the scene, and the control objects themselves are not changed here.
		if (PlayerPrefs.GetString ("Control")=="arrows") {
			arrow_off.SetActive (false);
			arrow_on.SetActive (true);
			steer_on.SetActive (false);
			steer_off.SetActive (true);
		}
		if (PlayerPrefs.GetString ("Control")=="steer") {
			arrow_off.SetActive (true);
			arrow_on.SetActive (false);
			steer_on.SetActive (true);
			steer_off.SetActive (false);
		}	
	}

	void Update () {

	}

	public void Arrow_btn(){
		if (arrow_off.activeSelf) {
			// Both branches pause the game with timeScale 0, so pressing the option that is
			// already on only pauses.
			Time.timeScale = 0;
			arrow_off.SetActive (false);
			arrow_on.SetActive (true);
			steer_on.SetActive (false);
			steer_off.SetActive (true);
			right.SetActive(true);
			left.SetActive(true);
			steering.SetActive (false);
			PlayerPrefs.SetString("Control","arrows");
		} else {
			Time.timeScale = 0;
		}
	}

	public void Steer_btn(){
		if (steer_off.activeSelf) {
			Time.timeScale = 0;
			arrow_off.SetActive (true);
			arrow_on.SetActive (false);
			steer_on.SetActive (true);
			steer_off.SetActive (false);
			right.SetActive(false);
			left.SetActive(false);
			steering.SetActive (true);
			PlayerPrefs.SetString("Control","steer");
		} else {
			Time.timeScale = 0;
		}
	}
}
