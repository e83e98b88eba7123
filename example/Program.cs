// Does Unity's part for the game here: builds in code what the menu (0) and race (1) scenes would hold, runs
// frames of 1/60 s and turns typed commands, one a line, into the physics and input that Unity would deliver.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Set by Race and cleared by Menu, so in the menu every car command meets a null car and is
	/// answered by the catch in Command.
	/// </summary>
	public static PlayManager man;

	public static void Main () {
		Start ();
		for (string line; (line = Console.ReadLine ()) != null;)
			Console.Write (Command (line));
	}

	public static void Start () {
		// The invariant culture makes float.Parse read "0.5" and makes numbers print with a dot,
		// and the tests' expected text relies on both.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.scenes [0] = Menu;
		Engine.scenes [1] = Race;
		// LoadScene only records the request; the Frame call below builds the menu, wakes it and
		// runs its first Start and Update.
		SceneManager.LoadScene (0);
		Engine.Frame ();
	}

	static GameObject Make (string name, GameObject parent = null, bool on = true) {
		var made = new GameObject (name);
		if (parent != null) made.transform.parent = parent.transform;
		made.SetActive (on);
		return made;
	}

	// Fills the script's fields of these names with new objects named after them, or with their Text.
	static void Parts (MonoBehaviour script, bool on, GameObject parent, params string[] fields) {
		// Each name must be a public field of the script, or GetField returns null and the next
		// line throws; Show lists the objects in this same order.
		foreach (var name in fields) {
			var field = script.GetType ().GetField (name);
			// A Text holder stays active even when on is false and only its Text is disabled, so
			// Show lists its name without the text.
			var made = Make (name, parent, on || field.FieldType == typeof (Text));
			if (field.FieldType == typeof (Text)) {
				var text = made.AddComponent<Text> ();
				text.enabled = on;
				field.SetValue (script, text);
			} else {
				field.SetValue (script, made);
			}
		}
	}

	/// <summary>
	/// The name given here is what the "enter" command looks the object up by.
	/// </summary>
	static GameObject Trigger<T> (string name, GameObject parent = null) where T : Component, new () {
		var made = Make (name, parent);
		made.AddComponent<Collider> ();
		made.AddComponent<T> ();
		return made;
	}

	static void Menu () {
		man = null;
		var quest = Make ("Quest_Manager").AddComponent<Quest_Manager> ();
		// The quest panels and the "on" control variants start inactive, and the "off" variants
		// start shown.
		Parts (quest, false, null, "Welcome", "panel_select", "Test_drive", "Back_panel", "loading");
		var controls = Make ("SettingsControls").AddComponent<SettingsControls> ();
		Parts (controls, true, null, "button_off", "steering_off", "accelerometer_off");
		Parts (controls, false, null, "button_on", "steering_on", "accelerometer_on");
	}

	static void Race () {
		var manager = Make ("Manager");
		man = manager.AddComponent<PlayManager> ();
		// With minutes 1 and seconds 0, the first Update drops seconds below zero and moves that
		// minute in, so the count runs from 1:00 down to 0:00.
		manager.AddComponent<Timer> ().minutes = 1;
		man.timer = manager;
		man.carCamera = Make ("Camera").AddComponent<RCC_Camera> ();
		var prefabs = Make ("Prefabs", null, false);
		// The array index is what the "car" command sets, so "car 1" picks Car1.
		man.player_cars = new [] { Car ("Car0", prefabs), Car ("Car1", prefabs) };
		man.spawnLocations = new [] { Make ("Spawn").transform };
		man.spawnLocations [0].position = new Vector3 (5, 0, 20);
		Parts (man, true, null, "drift_tex", "total_text_score", "timer_g");
		Parts (man, false, null, "Mult", "Require_text", "enter_text", "crash_text");
		// Everything under panel_reward is left out of Show until the panel is activated, because
		// activeInHierarchy checks the parent.
		man.panel_reward = Make ("panel_reward", null, false);
		Parts (man, true, man.panel_reward, "title_text", "Base_text_score_reward", "get_money_text_reward");
		Parts (man, false, man.panel_reward, "rest_win", "rest_lose", "accept_win", "menu_lose");
		man.triggers = new [] { "cp0", "cp1", "cp2", "cp3" }.Select (name => Trigger<Trigger_checkpoint> (name)).ToArray ();
		Trigger<Finish> ("finish").GetComponent<Finish> ().man = man;
		// SendMessage ignores inactive objects, so "enter gate" counts nothing while Blocks stays
		// inactive.
		man.Blocks = Make ("Blocks", null, false);
		Trigger<Trigger_enter> ("gate", man.Blocks);
		Make ("wall").AddComponent<Collider> ().gameObject.tag = "Wall";
		var panel = Make ("Setting_panel").AddComponent<Setting_panel> ();
		Parts (panel, true, null, "arrow_off", "steer_on", "steering");
		Parts (panel, false, null, "arrow_on", "steer_off", "left", "right");
	}

	// A car prefab under the inactive holder, so that only its copies run; controller and ScoreDrift stay
	// disabled until PlayManager spawns a copy.
	static GameObject Car (string name, GameObject prefabs) {
		var car = Make (name, prefabs);
		car.tag = "Player";
		car.AddComponent<Collider> ();
		var wheels = car.AddComponent<HitWheels> ();
		wheels.body = car.AddComponent<Rigidbody> ();
		// Each name must match a public field of HitWheels; each wheel is a child of the car, so
		// Instantiate copies it along with the car.
		foreach (var wheel in new [] { "FL", "FR", "RL", "RR" })
			typeof (HitWheels).GetField (wheel).SetValue (wheels, Make (wheel, car).AddComponent<WheelCollider> ());
		var controller = car.AddComponent<RCC_CarControllerV3> ();
		controller.enabled = false;
		// The controller's rear wheels wrap the same RL and RR colliders as HitWheels, so slip set
		// by "drive" reaches both.
		controller.RearLeftWheelCollider = wheels.RL.gameObject.AddComponent<RCC_WheelCollider> ();
		controller.RearLeftWheelCollider.wheelCollider = wheels.RL;
		controller.RearRightWheelCollider = wheels.RR.gameObject.AddComponent<RCC_WheelCollider> ();
		controller.RearRightWheelCollider.wheelCollider = wheels.RR;
		var drift = car.AddComponent<ScoreDrift> ();
		drift.enabled = false;
		drift.vehicle = car;
		Parts (drift, false, car, "BrakeLights", "ReverseLights");
		return car;
	}

	static int Whole (string[] words, int at) { return int.Parse (words [at]); }
	static float Number (string[] words, int at) { return float.Parse (words [at]); }

	// Runs one typed command and returns what it prints.
	public static string Command (string line) {
		// RemoveEmptyEntries lets several spaces separate words; a blank line does nothing and
		// runs no frame.
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		var car = man?.playerObj;
		try {
			switch (words [0]) {
			case "frames":
				// Without a count one frame runs; zero or a negative count runs none.
				for (var n = words.Length > 1 ? Whole (words, 1) : 1; n > 0; n--) Engine.Frame ();
				return "";
			case "click":
				// Picks the first script, in creation order, on an active object with a public
				// method of that name; Invoke passes no arguments, so the method must take none.
				var script = Engine.Scripts ().First (s => s.gameObject.activeInHierarchy && s.GetType ().GetMethod (words [1]) != null);
				script.GetType ().GetMethod (words [1]).Invoke (script, null);
				return "";
			case "mode": PlayerPrefs.SetInt ("TrackMode", Whole (words, 1)); return "";
			case "car": MenuScript.CarIndex = Whole (words, 1); return "";
			// This only asks for the scene, which is built at the next Frame, so "frames" must
			// follow before the new scene can be used.
			case "load": SceneManager.LoadScene (Whole (words, 1)); return "";
			case "drive":
				car.GetComponent<RCC_CarControllerV3> ().speed = Number (words, 1);
				car.GetComponent<HitWheels> ().RL.sidewaysSlip = car.GetComponent<HitWheels> ().RR.sidewaysSlip = Number (words, 2);
				return "";
			case "brake":
				car.GetComponent<RCC_CarControllerV3> ().brakeInput = Number (words, 1);
				car.GetComponent<RCC_CarControllerV3> ().handbrakeInput = Number (words, 2);
				return "";
			case "wheel":
				((WheelCollider)typeof (HitWheels).GetField (words [1]).GetValue (car.GetComponent<HitWheels> ())).isGrounded = Whole (words, 2) == 1;
				return "";
			case "enter":
				// Finds the first object of that name even when it is inactive, but SendMessage
				// then does nothing.
				Engine.objects.First (o => o.name == words [1]).SendMessage ("OnTriggerEnter", car.GetComponent<Collider> ());
				return "";
			case "wall":
				car.SendMessage ("OnCollisionEnter", new Collision { collider = Engine.objects.First (o => o.name == "wall").GetComponent<Collider> () });
				return "";
			case "show": return Show (car);
			}
			return "unknown command: " + line + "\n";
		} catch (Exception e) {
			// Method.Invoke wraps a thrown exception in TargetInvocationException, so the inner
			// message is shown when there is one.
			return "cannot do '" + line + "': " + (e.InnerException ?? e).Message + "\n";
		}
	}

	static string Show (GameObject car) {
		var shown = new StringBuilder ();
		shown.AppendLine ("scene " + SceneManager.GetActiveScene ().buildIndex + " timeScale " + Time.timeScale);
		// Active objects print in creation order; one with an enabled Text prints as "name: text",
		// and the others print their name alone.
		foreach (var item in Engine.objects.Where (o => o.activeInHierarchy)) {
			var text = item.GetComponent<Text> ();
			shown.AppendLine (text != null && text.enabled ? item.name + ": " + text.text : item.name);
		}
		if (car != null) {
			var controller = car.GetComponent<RCC_CarControllerV3> ();
			var drift = car.GetComponent<ScoreDrift> ();
			// Only active lights are listed, so with none on, the line ends in "lights:".
			shown.AppendLine ("car " + car.name + " at " + car.transform.position + " canControl " + controller.canControl
				+ " engineRunning " + controller.engineRunning + " speed " + controller.speed + " drag " + car.GetComponent<Rigidbody> ().drag
				+ " lights:" + string.Concat (new [] { drift.BrakeLights, drift.ReverseLights }.Where (l => l.activeSelf).Select (l => " " + l.name)));
		}
		var settings = RCC_Settings.Instance;
		shown.AppendLine ("RCC_Settings controllerType " + settings.controllerType + " uiType " + settings.uiType
			+ " useSteeringWheelForSteering " + settings.useSteeringWheelForSteering + " useAccelerometerForSteering " + settings.useAccelerometerForSteering);
		// A key that was never set prints "-"; Control is read as a string and the other keys as
		// ints, each followed by two spaces.
		foreach (var key in new [] { "OneGame", "TrackMode", "Control", "Enter", "Enter_Money", "Crash", "TotalMoney" })
			shown.Append (key + " " + (!PlayerPrefs.HasKey (key) ? "-" : key == "Control" ? PlayerPrefs.GetString (key) : "" + PlayerPrefs.GetInt (key, 0)) + "  ");
		return shown.AppendLine ().ToString ();
	}
}
