// Stand-in for the Unity engine, which can't be had here and is not rebuilt: only the types and members the
// game's scripts call, and one small frame loop (Engine) that calls their Awake, Start, Update and coroutines
// as Unity does, for the host program that builds the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		// Copies a GameObject with its components and child objects; the copy's references to the original's
		// own parts point at the copy's, and its Awake runs at once.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			var map = new Dictionary<Object, Object> ();
			var copy = (original as GameObject).Copy (map);
			foreach (var part in map.Values.OfType<Component> ())
				foreach (var field in part.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (field.GetValue (part) is Object old && map.TryGetValue (old, out var mine))
						field.SetValue (part, mine);
			copy.name = original.name + "(Clone)";
			copy.transform.parent = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake ();
			return copy as T;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new () {
			var part = new T { gameObject = this };
			components.Add (part);
			return part;
		}

		// Calls the method on every script of this object, only while the object is active.
		public void SendMessage (string method, object value) {
			if (activeInHierarchy)
				foreach (var script in components.OfType<MonoBehaviour> ().ToList ())
					script.Call (method, value);
		}

		internal GameObject Copy (Dictionary<Object, Object> map) {
			var copy = new GameObject (name) { tag = tag, active = active };
			copy.components.Clear ();
			map [this] = copy;
			foreach (var part in components) {
				var clone = part.Clone ();
				map [part] = clone;
				copy.components.Add (clone);
			}
			copy.transform = (Transform)map [transform];
			foreach (var child in Engine.objects.Where (o => o.transform.parent == transform).ToList ())
				child.Copy (map);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		internal Component Clone () { return (Component)MemberwiseClone (); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) { Engine.Step (routine); }

		internal void Call (string method, object value) {
			var found = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			found?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, found.GetParameters ().Length == 0 ? null : new [] { value }, null);
		}
	}

	public class Collider : Component { }

	public class Collision {
		public Collider collider;
	}

	// The host sets whether the wheel touches the ground and how far it slips sideways.
	public class WheelCollider : Collider {
		public bool isGrounded = true;
		public float sidewaysSlip;

		public bool GetGroundHit (out WheelHit hit) {
			hit = isGrounded ? new WheelHit { sidewaysSlip = sidewaysSlip } : default (WheelHit);
			return isGrounded;
		}
	}

	public struct WheelHit {
		public float sidewaysSlip;
	}

	public class Rigidbody : Component {
		public float drag;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3 (x, y, z) }; }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) { }
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Round (float f) { return (float)Math.Round (f); }
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
	}

	// Kept in memory for the life of the process.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> saved = new Dictionary<string, object> ();
		public static int GetInt (string key, int defaultValue) { return saved.TryGetValue (key, out var v) && v is int i ? i : defaultValue; }
		public static string GetString (string key) { return saved.TryGetValue (key, out var v) && v is string s ? s : ""; }
		public static void SetInt (string key, int value) { saved [key] = value; }
		public static void SetString (string key, string value) { saved [key] = value; }
		public static bool HasKey (string key) { return saved.ContainsKey (key); }
		public static void DeleteKey (string key) { saved.Remove (key); }
		public static void DeleteAll () { saved.Clear (); }
	}

	// The frame loop, in Unity's order: a scene asked for is loaded, Awake runs once on the scripts of active
	// objects, Start once before a script's first Update while it is enabled, Update on enabled scripts of
	// active objects, then coroutines, their waits counted in scaled time; a scene asked for during the frame
	// is loaded at its end, by the builder the host registered for that build index.
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		internal static int loaded = -1, asked = -1;
		static readonly List<(IEnumerator steps, double wait)> routines = new List<(IEnumerator, double)> ();

		public static IEnumerable<MonoBehaviour> Scripts () {
			return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		public static void Frame (float seconds = 1f / 60) {
			Load ();
			Time.deltaTime = seconds * Time.timeScale;
			Wake ();
			for (var more = true; more;) {
				more = false;
				foreach (var script in Scripts ())
					if (!script.started && script.enabled && script.gameObject.activeInHierarchy) {
						script.started = more = true;
						script.Call ("Start", null);
					}
			}
			foreach (var script in Scripts ())
				if (script.started && script.enabled && script.gameObject.activeInHierarchy)
					script.Call ("Update", null);
			var waiting = routines.ToList ();
			routines.Clear ();
			foreach (var (steps, wait) in waiting)
				if (wait - Time.deltaTime <= 0) Step (steps);
				else routines.Add ((steps, wait - Time.deltaTime));
			Load ();
		}

		internal static void Wake () {
			foreach (var script in Scripts ())
				if (!script.awoken && script.gameObject.activeInHierarchy) {
					script.awoken = true;
					script.Call ("Awake", null);
				}
		}

		internal static void Step (IEnumerator steps) {
			if (steps.MoveNext ())
				routines.Add ((steps, steps.Current is WaitForSeconds w ? w.seconds : 0.0));
		}

		static void Load () {
			if (asked < 0) return;
			objects.Clear ();
			routines.Clear ();
			loaded = asked;
			asked = -1;
			scenes [loaded] ();
			Wake ();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex;
	}

	public static class SceneManager {
		public static void LoadScene (int sceneBuildIndex) { Engine.asked = sceneBuildIndex; }
		public static Scene GetActiveScene () { return new Scene { buildIndex = Engine.loaded }; }
	}
}
