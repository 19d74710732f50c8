// The start: a console host that stands in for the Unity player. It shows the Menu and GamePlay
// scenes (built by Scenes), runs their frames and passes a player's commands to the scripts.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Host {

	/// <summary>
	/// Saved prefs come as KEY=VALUE arguments; commands come one a line on standard input.
	/// </summary>
	static void Main (string[] args) {
		foreach (string pref in args) {
			string[] keyValue = pref.Split ('=');
			PlayerPrefs.SetInt (keyValue [0], int.Parse (keyValue [1]));
		}
		Application.LoadLevelAsync ("Menu");
		Do ("wait 0");
		Console.WriteLine (Show ());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null) {
			if (Do (line))
				Console.WriteLine (Show ());
		}
	}

	/// <summary>
	/// Runs one command, then at least one frame, then shows any scene that Loading asked for.
	/// </summary>
	public static bool Do (string line) {
		string[] words = line.Trim ().Split (' ', 2);
		string argument = words.Length > 1 ? words [1] : null;
		float seconds = 0;
		KeyCode released = KeyCode.None;
		if (words [0] == "wait" && float.TryParse (argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
		} else if (words [0] == "escape") {
			released = KeyCode.Escape;
		} else if (words [0] == "enter" && argument != null) {
			Enter (argument.Split (' '));
		} else if (!Press (words [0], argument)) {
			Console.WriteLine ("unknown command or method: " + line);
			return false;
		}
		SceneRunner.Run (seconds, released);
		while (Application.isLoadingLevel) {
			SceneRunner.Unload ();
			Scenes.Build (Application.loadedLevelName);
			SceneRunner.Run (0);
		}
		return true;
	}

	static bool Press (string methodName, string argument) {
		foreach (MonoBehaviour script in SceneRunner.Scripts ()) {
			MethodInfo method = script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (method != null && method.GetParameters ().Length == (argument == null ? 0 : 1)) {
				method.Invoke (script, argument == null ? null : new object [] { argument });
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The racer's collider enters the trigger's, as the physics engine would report it: only active
	/// objects, and only while the trigger's collider is enabled.
	/// </summary>
	static void Enter (string[] names) {
		GameObject racer = GameObject.Find (names [0]);
		GameObject trigger = names.Length > 1 ? GameObject.Find (names [1]) : null;
		if (racer && trigger && trigger.GetComponent<Collider> ().enabled)
			trigger.SendMessage ("OnTriggerEnter", racer.GetComponent<Collider> ());
	}

	static string Show () {
		return "[" + Application.loadedLevelName + "] " + string.Join (", ", Open (null));
	}

	static string[] Open (Transform parent) {
		return SceneRunner.objects.Where (o => o.activeSelf && o.transform.parent == parent).Select (o => {
			string shown = o.name;
			if (o.GetComponent<Text> () != null)
				shown += " \"" + o.GetComponent<Text> ().text + "\"";
			if (o.GetComponent<Button> () != null && !o.GetComponent<Button> ().interactable)
				shown += " (locked)";
			string[] children = Open (o.transform);
			return children.Length == 0 ? shown : shown + " [" + string.Join (", ", children) + "]";
		}).ToArray ();
	}
}
