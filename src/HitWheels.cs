/*
 * Sets the body's drag to 0.05 while all four wheels touch ground and to 1.5 otherwise, checked
 * every frame.
 */
using UnityEngine;

public class HitWheels : MonoBehaviour {

    public WheelHit hit;
    public WheelCollider FL;
    public WheelCollider FR;
    public WheelCollider RL;
    public WheelCollider RR;

    public Rigidbody body;

    void Start () {

    }

    void Update () {

        if (RR.GetGroundHit (out hit) && RL.GetGroundHit (out hit) && FL.GetGroundHit (out hit) && FR.GetGroundHit (out hit)) {
            body.drag = 0.05f;

        } else {
            body.drag = 1.5f;
        }

    }
}
