// Stand-in for the car asset's classes (RCC_*), which can't be had here: fields only, written from the game's
// scripts that use them. No physics: the host sets speed, inputs and wheel contact.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
	public enum WheelType { RWD }

	public bool canControl = true;
	public bool engineRunning = true;
	public float speed;
	public float brakeInput;
	public float handbrakeInput;
	public WheelType _wheelTypeChoise;
	public RCC_WheelCollider RearLeftWheelCollider;
	public RCC_WheelCollider RearRightWheelCollider;
}

public class RCC_WheelCollider : MonoBehaviour {
	public WheelCollider wheelCollider;
}

public class RCC_Camera : MonoBehaviour {
	public Transform playerCar;
}

public class RCC_Settings {
	public enum BehaviorType { Drift }
	public enum ControllerType { Mobile }
	public enum UIType { UI }

	public static readonly RCC_Settings Instance = new RCC_Settings ();

	public BehaviorType behaviorType;
	public ControllerType controllerType;
	public UIType uiType;
	public bool useSteeringWheelForSteering;
	public bool useAccelerometerForSteering;
}
