/*
 * Acts as a finish trigger: Update reloads the track mode and an entry count from PlayerPrefs each
 * frame, and on contact mode 5 saves a money tier for that count. A Player or Untagged collider
 * finishes only once the PlayManager reports complete, which stops the car and drift scoring, then
 * after one second calls the win or lose reward and slows time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Finish : MonoBehaviour {

    public bool finish;

    public PlayManager man;

    public int mode;

    [Header ("Enter")]
    public int enter;
    public int enter_money;

    void Start () {

    }

    void Update () {
        mode = PlayerPrefs.GetInt ("TrackMode", 0);
        enter = PlayerPrefs.GetInt ("Enter", 0);
    }

    void OnTriggerEnter (Collider other) {

        // Runs for any collider, before the tag check.
        switch (mode) {
            case 5:
                {
                    // 10 or more gives 500, 5 to 9 gives 300, 2 to 4 gives 100, 0 gives 0; a count
                    // of 1 or a negative count matches none and saves the previous enter_money.
                    // Example: enter 7 saves 300.
                    if (enter >= 10) {
                        enter_money = 500;
                    } else if (enter >= 5 && enter < 10) {
                        enter_money = 300;
                    } else if (enter >= 2 && enter < 5) {
                        enter_money = 100;
                    } else if (enter == 0) {
                        enter_money = 0;
                    }

                    PlayerPrefs.SetInt ("Enter_Money", enter_money);
                }
                break;
            default:
                break;
        }

        if (other.tag == "Player"||other.tag == "Untagged") {
            if (man.complete == true) {
                finish = true;
                man.playerObj.GetComponent<RCC_CarControllerV3> ().canControl = false;
                man.playerObj.GetComponent<RCC_CarControllerV3> ().engineRunning = false;
                man.playerObj.GetComponent<RCC_CarControllerV3> ().speed = 0f;
                man.playerObj.GetComponent<ScoreDrift> ().enabled = false;
                // Modes 2 and 3 win only if the drift total reaches level_score.
                if (mode == 2 || mode == 3 ) {
                    if (man.playerObj.GetComponent<ScoreDrift> ().score_total >= man.level_score) {
                        StartCoroutine (Panel_winner ());
                    } else {
                        StartCoroutine (Panel_loser ());
                    }
                } else {
                    StartCoroutine (Panel_winner ());
                }
            } else {
                finish = false;
            }
        } else {
            finish = false;
        }
    }

    IEnumerator Panel_winner () {
        yield return new WaitForSeconds (1.0f);
        man.WinReward ();
        Time.timeScale = 0.01f;
    }

    IEnumerator Panel_loser () {
        yield return new WaitForSeconds (1.0f);
        man.LoseReward ();
        Time.timeScale = 0.01f;
    }
}
