/*
 * Runs one race scene. It spawns the menu's chosen car, connects its ScoreDrift to the scene's
 * score texts and sets up the timer, gate or crash UI for the saved track mode. Each frame it
 * copies the car's banked score and checks the mode's fail condition, using counters that are
 * shared through PlayerPrefs. WinReward or LoseReward opens the reward panel, and its buttons pay
 * into the saved "TotalMoney" before loading the menu or the same scene again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayManager : MonoBehaviour {
	public GameObject playerObj;
	public GameObject[] player_cars;
	public int car_id;
	public int mode;
	public int track;
	public RCC_Camera carCamera;
	public GameObject[] triggers;
	public GameObject target;
	public Text drift_tex; // Drifting score text
	public bool complete;
	public Text Mult;
	public GameObject timer;
	public ScoreDrift dr;


	[Header("Panel Rewards")]
	public GameObject panel_reward;
	public int money;
	public Text get_money_text_reward;
	public Text Base_text_score_reward;
	public Text title_text;
	public GameObject rest_win; 
	public GameObject rest_lose; 
	public GameObject accept_win; 
	public GameObject menu_lose; 
	public PlayManager man;
	MenuScript menu;


	[Header("Total Points")]
	public int score_total;
	public int level_score =15000;
	public int trans=90;
	public Text total_text_score;
	public Text Require_text;
	public GameObject timer_g;

	[Header("Spawn")]
	public Transform[] spawnLocations;
	public int id_location;

	[Header("Enter")]
	public int enter;
	public int enter_money;
	public Text enter_text;
	public GameObject Blocks;


	[Header("Crash mode")]
	public Text crash_text;
	public int crash_point;
	void Start () {
		// Both counters are cleared first so that a reloaded scene starts from zero, which makes
		// the read of Crash below always return 0.
		PlayerPrefs.DeleteKey ("Crash");
		PlayerPrefs.DeleteKey ("Enter");

		mode = PlayerPrefs.GetInt ("TrackMode",0);
		track = PlayerPrefs.GetInt ("TrackIndex",0);
		crash_point = PlayerPrefs.GetInt ("Crash",0);

		// The prefab index comes from MenuScript.CarIndex, not car_id. The wiring below runs
		// before the new car's ScoreDrift.Start, which uses the Mult text assigned here.
		playerObj = Instantiate (player_cars[MenuScript.CarIndex], spawnLocations[id_location].transform.position, Quaternion.Euler(0,trans,0));
		playerObj.GetComponent<RCC_CarControllerV3>().enabled=true;
		playerObj.GetComponent<ScoreDrift>().enabled=true;
		playerObj.GetComponent<ScoreDrift>().scoreText_drifting=drift_tex;
		playerObj.GetComponent<ScoreDrift>().Mult=Mult;
		playerObj.GetComponent<ScoreDrift>().total_text_score=total_text_score;
		target = playerObj;
		carCamera.playerCar = target.transform;
		dr = playerObj.GetComponent<ScoreDrift> ();

		switch(mode)
		{
		case 2:
			timer.GetComponent<Timer>().enabled=false;
			timer_g.SetActive(false);
			Require_text.enabled=true;
			Require_text.text="Required: > " + level_score;
			break;
		case 3: 
			timer.GetComponent<Timer>().enabled=true;
			timer_g.SetActive(true);
			Require_text.enabled=true;
			Require_text.text="Required: > " +level_score;
			break;
		case 5: 
			timer.GetComponent<Timer> ().enabled = false;
			timer_g.SetActive(false);
			PlayerPrefs.SetInt ("Enter", 0);
			enter_text.enabled = true;
			enter = 0;
			Blocks.SetActive (true);
			break;
		case 4:
			timer.GetComponent<Timer>().enabled=false;
			timer_g.SetActive(false);
			PlayerPrefs.SetInt ("Crash", 0);
			crash_text.enabled = true;
			break;
		default:
			timer.GetComponent<Timer>().enabled=false;
			timer_g.SetActive(false);
			enter_text.enabled = false;
			crash_text.enabled = false;
			break;
		}
	}
		

	void SpawnObjects(int id){
	}



	void Update () {
		// The race counts as complete once all four checkpoints report check. triggers needs at
		// least four entries that each have a Trigger_checkpoint, and complete is never cleared
		// here.
		if(triggers[0].GetComponent<Trigger_checkpoint>().check && triggers[1].GetComponent<Trigger_checkpoint>().check && triggers[2].GetComponent<Trigger_checkpoint>().check && triggers[3].GetComponent<Trigger_checkpoint>().check){
			complete = true;
		}
		score_total = dr.score_total;

		switch(mode)
		{
		// Mode 3 reads the Timer on this object and calls LoseReward on every frame once both
		// minutes and seconds reach zero.
		case 3: if (gameObject.GetComponent<Timer> ().minutes <= 0 && gameObject.GetComponent<Timer> ().seconds <= 0) {
				
				LoseReward ();
			}
			break;
		case 4: 
			// ScoreDrift adds one to the saved Crash on each wall hit in mode 4, so the fourth hit
			// makes crash_point 4 and loses the run.
			crash_point = PlayerPrefs.GetInt ("Crash", 0);
			crash_text.text = "Crash:   " + crash_point;
			if (crash_point > 3) {
				LoseReward ();
			}
			break;
		default:
			break;
		case 5: 
			// Mode 5 only displays the saved gate count; WinReward turns it into money through
			// Enter_Money.
			enter = PlayerPrefs.GetInt ("Enter", 0);
			enter_text.text = "Total Enter: " + enter;
			break;
		}
	}

	/// <summary>
	/// Leaving for the menu restores normal time, since the settings panel can pause with timeScale
	/// 0. It pays only in mode 1, where a score of 12345 gives 12345/5/2 = 1234 with integer
	/// division.
	/// </summary>
	public void BackMenu(){
		Time.timeScale = 1.0f;
		switch (mode)
		{
		case 1:
			money = dr.score_total/5/2;
			PlayerPrefs.SetInt("TotalMoney",PlayerPrefs.GetInt("TotalMoney",0) + money);
			break;
		}
		SceneManager.LoadScene (0);
	}

	public void AcceptRace(){
		Time.timeScale = 1;
		switch (mode)
		{
		// Mode 1 pays half, mode 6 pays nothing, and all others pay score / 5 (12345 gives 2469)
		// plus the gate bonus that WinReward read in mode 5. The money is added to the saved
		// "TotalMoney".
		case 1:
			money = dr.score_total/5/2;
			PlayerPrefs.SetInt("TotalMoney",PlayerPrefs.GetInt("TotalMoney",0) + money);
			break;
		case 6:
			break;
		default:
			money = dr.score_total/5 + enter_money;
			PlayerPrefs.SetInt("TotalMoney",PlayerPrefs.GetInt("TotalMoney",0) + money);
			break;
		}
		SceneManager.LoadScene (0);
	}

	/// <summary>
	/// Pays out exactly as AcceptRace does, then reloads the current scene instead of the menu.
	/// </summary>
	public void RestartWin(){
		switch (mode)
		{
		case 1:
			money = dr.score_total/5/2;
			PlayerPrefs.SetInt("TotalMoney",PlayerPrefs.GetInt("TotalMoney",0) + money);
			break;
		case 6:
			break;
		default:
			money = dr.score_total/5 + enter_money;
			PlayerPrefs.SetInt("TotalMoney",PlayerPrefs.GetInt("TotalMoney",0) + money);
			break;
		}
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		Time.timeScale = 1.0f;
	}
	public void Restart(){
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		Time.timeScale = 1.0f;
	}

	/// <summary>
	/// The Earned text shows the score share before the mode 5 bonus, which appears in enter_text
	/// instead. AcceptRace and RestartWin recompute the payout and add the enter_money stored here.
	/// </summary>
	public void WinReward(){
		panel_reward.SetActive (true);
		title_text.text = "You Win!";
		rest_win.SetActive (true);
		accept_win.SetActive (true);
		Base_text_score_reward.text = "Points   " + Mathf.Round (dr.score_total);
		money = mode == 1 ? dr.score_total / 5 / 2 : mode == 6 ? 0 : dr.score_total / 5;
		get_money_text_reward.text = "Earned   " + Mathf.Round (money) + " $";
		switch (mode)
		{
		case 5:
			enter_money = PlayerPrefs.GetInt ("Enter_Money", 0);
			enter_text.enabled=true;
			enter_text.text = "Total Enter " + enter + "= " + enter_money;
			money += enter_money;
			break;
		default:
			enter_text.enabled=false;
			break;
		}
		// Disabling control and the engine and zeroing speed freezes the car behind the panel;
		// LoseReward does the same.
		playerObj.GetComponent<RCC_CarControllerV3>().canControl = false;
		playerObj.GetComponent<RCC_CarControllerV3>().engineRunning = false;
		playerObj.GetComponent<RCC_CarControllerV3>().speed = 0;
	}

	/// <summary>
	/// May be called on every frame while a fail condition holds; repeated calls only set the same
	/// state again.
	/// </summary>
	public void LoseReward(){
		panel_reward.SetActive (true);
		title_text.text = "You Lose!";
		rest_lose.SetActive (true);
		menu_lose.SetActive (true);
		playerObj.GetComponent<RCC_CarControllerV3>().canControl = false;
		playerObj.GetComponent<RCC_CarControllerV3>().engineRunning = false;
		playerObj.GetComponent<RCC_CarControllerV3>().speed = 0;
	}
}
