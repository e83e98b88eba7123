/*
 * Keeps the driving-control choice among buttons, a steering wheel and the accelerometer. Each
 * handler switches the RCC settings to its input, turns its own indicator on and the other two
 * off, and saves the choice under "Control", which Update mirrors onto the indicators every frame.
 */
using UnityEngine;

public class SettingsControls : MonoBehaviour {
	public GameObject button_on;
	public GameObject button_off;
	public GameObject steering_on;
	public GameObject steering_off;
	public GameObject accelerometer_on;
	public GameObject accelerometer_off;

	RCC_Settings RCCSettings{get{return RCC_Settings.Instance;}}

	void Start () {
	}

	void Update () {
		// This switches the saved option's "on" object active and its "off" object inactive; the
		// toggle handlers turn the others off.
		if (PlayerPrefs.GetString ("Control") == "button") {
			button_on.SetActive (true);
			button_off.SetActive (false);
		} else if (PlayerPrefs.GetString ("Control") == "steering") {
			steering_on.SetActive (true);
			steering_off.SetActive (false);
		} else if (PlayerPrefs.GetString ("Control") == "accelerometer") {
			accelerometer_on.SetActive (true);
			accelerometer_off.SetActive (false);
		}
	}

	public void Button_control(){
		// Each handler acts only while its option is off, so pressing the active option does
		// nothing and one option stays on once any has been chosen.
		if (button_off.activeSelf) {
			button_off.SetActive (false);
			button_on.SetActive (true);
			// The RCC settings change only here; Update restores the indicators from the saved
			// choice but not these settings.
			RCCSettings.controllerType = RCC_Settings.ControllerType.Mobile;
			RCCSettings.uiType = RCC_Settings.UIType.UI;
			RCCSettings.useSteeringWheelForSteering = false;
			RCCSettings.useAccelerometerForSteering = false;
			accelerometer_off.SetActive (true);
			accelerometer_on.SetActive (false);
			steering_off.SetActive (true);
			steering_on.SetActive (false);
			PlayerPrefs.SetString ("Control", "button");
		}
	}

	public void steering_control(){
		if (steering_off.activeSelf) {
			steering_off.SetActive (false);
			steering_on.SetActive (true);
			RCCSettings.controllerType = RCC_Settings.ControllerType.Mobile;
			RCCSettings.uiType = RCC_Settings.UIType.UI;
			// Steering uses the on-screen wheel with accelerometer steering off; the button option
			// turns both off.
			RCCSettings.useSteeringWheelForSteering = true;
			RCCSettings.useAccelerometerForSteering = false;
			accelerometer_off.SetActive (true);
			accelerometer_on.SetActive (false);
			button_off.SetActive (true);
			button_on.SetActive (false);
			PlayerPrefs.SetString ("Control", "steering");
		}
	}

	public void accelerometer_control(){
		if (accelerometer_off.activeSelf) {
			accelerometer_off.SetActive (false);
			accelerometer_on.SetActive (true);
			RCCSettings.controllerType = RCC_Settings.ControllerType.Mobile;
			RCCSettings.uiType = RCC_Settings.UIType.UI;
			RCCSettings.useAccelerometerForSteering = true;
			RCCSettings.useSteeringWheelForSteering = false;
			steering_off.SetActive (true);
			steering_on.SetActive (false);
			button_off.SetActive (true);
			button_on.SetActive (false);
			PlayerPrefs.SetString ("Control", "accelerometer");
		}
	}
}
