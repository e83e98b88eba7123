/*
 * Runs the first-launch flow: a welcome panel on the first run only, then the selection panel, a
 * test drive offer three seconds later, and scene 1 if accepted.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Quest_Manager : MonoBehaviour {
	public GameObject Welcome;
	public GameObject panel_select;
	public GameObject Test_drive;
	public GameObject Back_panel;
	public GameObject loading;

	public int onegame;

	void Start () {
		if (!PlayerPrefs.HasKey ("OneGame")) {//Проверка на первый запуск
			onegame = 1;
			PlayerPrefs.SetInt ("OneGame", onegame);
			Welcome.SetActive(true);
		}
	}
	void Update () {

	}

	public void ClosePanel(){
		Welcome.SetActive(false);
		panel_select.SetActive(true);
		StartCoroutine (TestDrive ());
	}

	IEnumerator TestDrive(){
		// WaitForSeconds counts scaled time, so the offer waits while timeScale is 0.
		yield return new WaitForSeconds (3f);
		Test_drive.SetActive(true);
	}
	public void Yes_test(){
		loading.SetActive(true);
			SceneManager.LoadScene(1);
	}
}
