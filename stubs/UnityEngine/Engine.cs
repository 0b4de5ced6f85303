// Stand-in for the Unity engine's player: the live scene and the build's scene list, the frame loop that
// sends the scripts' messages by name, Time, Input, Application, Screen, Debug and PlayerPrefs. A plain
// replacement so the scripts run outside the engine; a host builds the scenes and calls Frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float frameTime = 0.02f;
		public static List<GameObject> scene = new List<GameObject> ();
		internal static List<GameObject> doomed = new List<GameObject> ();
		public static string[] levels;
		static Action<string> build;
		internal static int loadedLevel, nextLevel = -1;
		public static bool quit;
		// The input of the next frame.
		public static string key;
		public static Vector2? tap;

		// A new start of the program: fresh engine state, PlayerPrefs read back, the first scene built.
		public static void Start (string[] levelNames, Action<string> builder) {
			levels = levelNames;
			build = builder;
			quit = false;
			nextLevel = -1;
			// What an earlier start left is gone with it, and saves nothing.
			scene.ForEach (go => go.destroyed = true);
			scene.Clear ();
			doomed.Clear ();
			Time.timeScale = 1;
			Social.Active = null;
			PlayerPrefs.Load ();
			Load (0);
		}

		// Puts an object into the scene; its scripts get Awake.
		public static void Spawn (GameObject go) {
			scene.Add (go);
			Send (go, "Awake");
		}

		// Calls the message on each script of the object that has it, as the engine does by name.
		public static void Send (GameObject go, string message, params object[] args) {
			foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour> ().ToArray ()) {
				Call (script, message, args);
			}
		}

		static void Call (MonoBehaviour script, string message, params object[] args) {
			MethodInfo method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : args, null);
			}
		}

		public static void Broadcast (string message, params object[] args) {
			foreach (GameObject go in scene.ToArray ()) {
				Send (go, message, args);
			}
		}

		public static void Frame () {
			GUI.drawn.Clear ();
			for (int i = 0; i < scene.Count; i++) {
				foreach (MonoBehaviour script in scene [i].components.OfType<MonoBehaviour> ().ToArray ()) {
					if (script.enabled && !script.started) {
						script.started = true;
						Call (script, "Start");
					}
				}
			}
			if (Time.timeScale > 0) {
				EachScript ("FixedUpdate");
				foreach (Rigidbody2D body in scene.SelectMany (go => go.components.OfType<Rigidbody2D> ()).ToArray ()) {
					body.Step (frameTime);
				}
			}
			EachScript ("Update");
			EachScript ("OnGUI");
			key = null;
			tap = null;
			foreach (GameObject go in doomed) {
				Remove (go);
			}
			doomed.Clear ();
			if (nextLevel >= 0) {
				Load (nextLevel);
				nextLevel = -1;
			}
		}

		// Sends a frame's message to every enabled, started script.
		static void EachScript (string message) {
			foreach (MonoBehaviour script in scene.SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToArray ()) {
				if (script.enabled && script.started) {
					Call (script, message);
				}
			}
		}

		static void Remove (GameObject go) {
			if (scene.Remove (go)) {
				Send (go, "OnDestroy");
				go.destroyed = true;
			}
		}

		static void Load (int index) {
			foreach (GameObject go in scene.ToArray ()) {
				Remove (go);
			}
			loadedLevel = index;
			build (levels [index]);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
	}

	public enum KeyCode { Space, Escape }

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return GetKeyDown (key.ToString ().ToLower ());
		}

		public static bool GetKeyDown (string name) {
			return Engine.key == name;
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && Engine.tap != null;
		}
	}

	public static class Application {
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		// The editor is a setting: UNITY_EDITOR=1.
		public static bool isEditor { get { return Environment.GetEnvironmentVariable ("UNITY_EDITOR") == "1"; } }

		// Takes effect at the end of the frame.
		public static void LoadLevel (int index) {
			Engine.nextLevel = index;
		}

		public static void LoadLevel (string name) {
			LoadLevel (Array.IndexOf (Engine.levels, name));
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}

	public static class Screen {
		public static int width = 480, height = 800;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void LogError (object message) {
			Console.WriteLine ("Error: " + message);
		}
	}

	// Kept in a plain text file, one key=value a line, at the path the setting PLAYER_PREFS gives.
	public static class PlayerPrefs {
		public static string path = Environment.GetEnvironmentVariable ("PLAYER_PREFS") ?? "PlayerPrefs.txt";
		public static SortedDictionary<string, int> values = new SortedDictionary<string, int> ();

		internal static void Load () {
			values.Clear ();
			if (File.Exists (path)) {
				foreach (string[] pair in File.ReadAllLines (path).Select (line => line.Split ('='))) {
					values [pair [0]] = int.Parse (pair [1]);
				}
			}
		}

		public static int GetInt (string key, int defaultValue) {
			int value;
			return values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
			File.WriteAllLines (path, values.Select (pair => pair.Key + "=" + pair.Value));
		}
	}
}
