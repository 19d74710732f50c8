// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement). It is not
// the engine: it holds only the members that src/, the console host and the tests call, and does for
// them what the engine does: look-ups of active objects, messages by name, Invoke and coroutines on
// scaled game time, PlayerPrefs in memory. SceneRunner is the host's part: it runs the frames and
// drops a scene's objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		public static void Destroy (Object o) {
			if (o == null)
				return;
			o.destroyed = true;
			SceneRunner.objects.Remove (o as GameObject);
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }
		internal bool shown;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			SceneRunner.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
			SceneRunner.Refresh ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			foreach (Component component in components) {
				if (component is T found)
					return found;
			}
			return default (T);
		}

		public void SendMessage (string methodName, object value) {
			foreach (Component component in components.ToArray ()) {
				if (component is MonoBehaviour script)
					SceneRunner.Call (script, methodName, value);
			}
		}

		public static GameObject Find (string name) {
			return SceneRunner.objects.Find (o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindWithTag (string tag) {
			return SceneRunner.objects.Find (o => o.activeInHierarchy && o.tag == tag);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindWithTag (tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localEulerAngles;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke (string methodName, float time) {
			SceneRunner.Later (time, () => SceneRunner.Call (this, methodName, null));
		}

		public void StartCoroutine (IEnumerator routine) {
			SceneRunner.Step (this, routine);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}

		public bool GetBool (string name) {
			return bools.TryGetValue (name, out bool value) && value;
		}
	}

	public class Camera : Behaviour {
	}

	public class AudioClip : Object {
	}

	public class HideInInspector : Attribute {
	}

	public interface ICanvasRaycastFilter {
		bool IsRaycastLocationValid (Vector2 sp, Camera eventCamera);
	}

	public struct Vector2 {
		public float x, y;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			ints.TryGetValue (key, out int value);
			return value;
		}

		public static void SetInt (string key, int value) {
			ints [key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum KeyCode {
		None,
		Escape
	}

	public static class Input {
		internal static KeyCode released;

		public static bool GetKeyUp (KeyCode key) {
			return key == released;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// Nothing is opened and the process does not exit: what was asked is kept and said on the console
	/// for the host. A scene load is done by the host when it sees isLoadingLevel.
	/// </summary>
	public static class Application {
		public static string bundleIdentifier = "com.Company.ProductName";
		public static string loadedLevelName;
		public static bool isLoadingLevel;
		public static string openedURL;
		public static bool quitRequested;

		public static void LoadLevelAsync (string name) {
			loadedLevelName = name;
			isLoadingLevel = true;
		}

		public static void OpenURL (string url) {
			openedURL = url;
			Console.WriteLine ("OpenURL: " + url);
		}

		public static void Quit () {
			quitRequested = true;
			Console.WriteLine ("Quit");
		}
	}
}

namespace UnityEngine.UI {

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Text : Behaviour {
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement {

	/// <summary>
	/// The frame loop of the Unity player. Each frame: Awake and OnEnable for newly active objects,
	/// Start once, Update, then the Invokes and coroutines that are due on game time.
	/// </summary>
	public static class SceneRunner {
		const float frameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject> ();
		static List<(double due, Action action)> waits = new List<(double, Action)> ();
		static double clock;
		static bool running;

		/// <summary>
		/// Runs frames for that span (at least one frame); game time moves by it times Time.timeScale.
		/// The released key is up in the first frame only.
		/// </summary>
		public static void Run (float seconds, KeyCode released = KeyCode.None) {
			running = true;
			for (int frame = Math.Max (1, (int)Math.Round (seconds / frameTime)); frame > 0; frame--) {
				Input.released = released;
				released = KeyCode.None;
				clock += frameTime * Time.timeScale;
				Refresh ();
				foreach (MonoBehaviour script in Scripts ()) {
					if (!script.started && script.enabled && script.gameObject.activeInHierarchy) {
						script.started = true;
						Call (script, "Start", null);
					}
				}
				foreach (MonoBehaviour script in Scripts ()) {
					if (script.enabled && script.gameObject.activeInHierarchy)
						Call (script, "Update", null);
				}
				foreach (var wait in waits.ToArray ()) {
					if (wait.due <= clock + 1e-6 && waits.Remove (wait))
						wait.action ();
				}
			}
			Input.released = KeyCode.None;
		}

		/// <summary>
		/// Drops the scene's objects, Invokes and coroutines, before the host builds the next scene.
		/// </summary>
		public static void Unload () {
			foreach (GameObject gameObject in objects)
				gameObject.destroyed = true;
			objects.Clear ();
			waits.Clear ();
			running = false;
			Application.isLoadingLevel = false;
		}

		internal static List<MonoBehaviour> Scripts () {
			var scripts = new List<MonoBehaviour> ();
			foreach (GameObject gameObject in objects.ToArray ()) {
				foreach (Component component in gameObject.components) {
					if (component is MonoBehaviour script && gameObject.activeInHierarchy)
						scripts.Add (script);
				}
			}
			return scripts;
		}

		/// <summary>
		/// Awake once and OnEnable each time an object becomes active, once the scene runs.
		/// </summary>
		internal static void Refresh () {
			if (!running)
				return;
			foreach (GameObject gameObject in objects.ToArray ()) {
				bool active = gameObject.activeInHierarchy;
				if (active && !gameObject.shown) {
					gameObject.shown = true;
					foreach (Component component in gameObject.components.ToArray ()) {
						if (!(component is MonoBehaviour script))
							continue;
						if (!script.awoken) {
							script.awoken = true;
							Call (script, "Awake", null);
						}
						if (script.enabled)
							Call (script, "OnEnable", null);
					}
				}
				gameObject.shown = active;
			}
		}

		internal static void Call (MonoBehaviour script, string methodName, object value) {
			MethodInfo method = script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new [] { value }, null);
		}

		internal static void Later (float seconds, Action action) {
			waits.Add ((clock + seconds, action));
		}

		/// <summary>
		/// Runs a coroutine to its next yield: WaitForSeconds waits on game time, anything else one
		/// frame. It stops once its object is inactive.
		/// </summary>
		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			if (!owner.gameObject.activeInHierarchy || !routine.MoveNext ())
				return;
			var wait = routine.Current as WaitForSeconds;
			Later (wait == null ? 0 : wait.seconds, () => Step (owner, routine));
		}
	}
}
