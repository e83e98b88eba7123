/*
 * Scores drifting for the player car. While the rear wheel slides sideways it builds a drift score
 * and a multiplier, and when the drift ends it banks score times multiplier into score_total,
 * which PlayManager reads. Wall hits cancel the running drift and, in crash mode, add to the saved
 * Crash count. Brake and reverse lights follow the car's inputs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreDrift : MonoBehaviour {
	public GameObject vehicle;
	RCC_WheelCollider wc;
	float point;
	[Header("Total points")]
	public int score_total;
	public Text total_text_score;
	[Header("Points for time drifting")]
	public int score_drifting;
	public Text scoreText_drifting;
	float score_drift;
	public Text Mult;
	[Header("Points X")]
	public int MultiDrift = 1;
	public int mode;
	public float drift_factor = 1.5f;
	public int pause;
	RCC_CarControllerV3.WheelType wheelType;
	public bool isdrifting = false;
	RCC_Settings RCCSettings{get{return RCC_Settings.Instance;}}

	public GameObject BrakeLights;
	public GameObject ReverseLights;
	public void Start ()
	{

		score_drift=0f;
		point=1f;
		RCCSettings.behaviorType = RCC_Settings.BehaviorType.Drift;
		RCCSettings.controllerType = RCC_Settings.ControllerType.Mobile;
		wheelType= RCC_CarControllerV3.WheelType.RWD;
		Mult.enabled= true;
		vehicle.GetComponent<RCC_CarControllerV3> ()._wheelTypeChoise = wheelType;
	}

	void Update () {

		mode = PlayerPrefs.GetInt ("TrackMode",0);
		pause = PlayerPrefs.GetInt ("Pause",0);

		WheelHit hit;
		vehicle.GetComponent<RCC_CarControllerV3> ().RearRightWheelCollider.GetComponent<RCC_WheelCollider> ().wheelCollider.GetGroundHit (out hit);
		// Both calls write the same hit, so sideForce comes from the rear-left wheel, whose call
		// runs last.
		vehicle.GetComponent<RCC_CarControllerV3> ().RearLeftWheelCollider.GetComponent<RCC_WheelCollider> ().wheelCollider.GetGroundHit (out hit);

		var sideForce = Mathf.Abs(hit.sidewaysSlip);

		if (sideForce > 0.25f && vehicle.GetComponent<RCC_CarControllerV3>().speed >= 1f && pause == 0) {
			isdrifting = true;
			// Adds 1.5 per drifting frame. Because values move in steps of 1.5, 201 falls between
			// the bands and keeps X2 until 205.5 gives X3.
			score_drift+= point * drift_factor;

			if (score_drift >= 100 && score_drift <= 200) {
				MultiDrift = 2;
				Mult.text = "X" + MultiDrift;
			} else if (score_drift >= 205 && score_drift <= 300) {
				MultiDrift = 3;
				Mult.text = "X" + MultiDrift;
			} else if (score_drift >= 305 && score_drift <= 500) {
				MultiDrift = 4;
				Mult.text = "X" + MultiDrift;
			}else if (score_drift >= 505) {
				MultiDrift = 5;
				Mult.text = "X" + MultiDrift;
			}
			score_drifting = Mathf.FloorToInt (score_drift);
			scoreText_drifting.text="+ " + score_drifting;
		} else {
			// score_drifting and MultiDrift are kept here so that TotalScore banks them this same
			// frame; a drift ending at 201 with X2 adds 402.
			score_drift = 0f;
			isdrifting = false;
		}

		//Total_drift
		if (pause == 0) {
			// While paused, the drift stops but nothing is banked, so the last score_drifting is
			// added once pause returns to 0.
			TotalScore ();
		}
		if (vehicle.GetComponent<RCC_CarControllerV3>().brakeInput > 0 && vehicle.GetComponent<RCC_CarControllerV3>().brakeInput < 1 || vehicle.GetComponent<RCC_CarControllerV3>().handbrakeInput > 0) {
			BrakeLights.SetActive(true);
		} else {
			BrakeLights.SetActive(false);
		}

		if (vehicle.GetComponent<RCC_CarControllerV3>().brakeInput >= 1 ) {
			ReverseLights.SetActive(true);
		} else {
			ReverseLights.SetActive(false);
		}
	}

	public void OnCollisionEnter(Collision collision)
	{
		// Zeroing score_drifting before TotalScore runs means a drift ended by a wall is lost, not
		// banked.
		if (collision.collider.tag=="Wall") {
			isdrifting = false;
			score_drift = 0f;
			score_drifting = 0;
			MultiDrift = 1;

			switch (mode)
			{
			case 4: 
				PlayerPrefs.SetInt ("Crash", PlayerPrefs.GetInt ("Crash", 0) + 1);
				break;
			}
		}
	}

	public void TotalScore ()
	{
		if (!isdrifting) {
			score_total += score_drifting * MultiDrift;
			total_text_score.text="Total:   "+Mathf.Round(score_total);
			score_drifting=0;
			score_drift=0f;
			MultiDrift=1;
			Mult.text = "X" + MultiDrift;
		}
	}
}
