// The example host: does the engine's host part for the game's scripts. It builds the scenes "Splash"
// and "Scene_1" in code when they load, with blank placeholder textures named after their fields, and
// runs the typed commands. The game's rules stay in src/.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Names of the sprites spawned hidden with tag GameOverGUI in the game scene, each at (0,
	/// 0.5).
	/// </summary>
	static string[] medals = { "medalHole", "bronzeMedal", "silverMedal", "goldMedal", "rubyMedal", "sapphireMedal", "emeraldMedal", "diamondMedal", "board" };

	public static void Start () {
		// Index 0, Splash, is built first; Engine calls Build with a level's name on each load,
		// and Application.LoadLevel indexes into this same array.
		Engine.Start (new[] { "Splash", "Scene_1" }, Build);
	}

	public static void Run (string line) {
		// Empty entries are dropped, so extra spaces are harmless and a blank line yields no words
		// and returns at once.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Looked up before dispatch; it is null in Splash, which spawns nothing tagged Player, and
		// otherwise the first Player object in scene order.
		GameObject plane = GameObject.FindGameObjectsWithTag ("Player").FirstOrDefault ();
		if (words.Length == 0) {
			return;
		} else if ((words [0] == "pass" || words [0] == "hit") && plane == null) {
			Console.WriteLine ("no plane in this scene");
		} else if (words [0] == "frames") {
			// The count defaults to 1, and a non-numeric count throws from int.Parse; the loop
			// also stops at the frame that set Engine.quit, so "frames 60" may run fewer.
			int count = words.Length > 1 ? int.Parse (words [1]) : 1;
			for (int i = 0; i < count && !Engine.quit; i++) {
				Engine.Frame ();
			}
		} else if (words [0] == "tap") {
			// Without coordinates the tap lands at the screen centre, (240, 400) with integer
			// division of 480 and 800; Engine.Frame clears it after OnGUI, so it is seen by the
			// next frame only.
			Engine.tap = words.Length > 2 ? new Vector2 (float.Parse (words [1]), float.Parse (words [2])) : new Vector2 (Screen.width / 2, Screen.height / 2);
		} else if (words [0] == "key" && words.Length > 1) {
			// Matched against Input.GetKeyDown, which lowercases the KeyCode name, so "key space"
			// or "key escape"; it too lasts one frame.
			Engine.key = words [1];
		} else if (words [0] == "pass") {
			// Sends the trigger exit to the scripts of the first Stalactite-tagged object in scene
			// order, with the plane's collider as argument.
			Engine.Send (GameObject.FindGameObjectsWithTag ("Stalactite") [0], "OnTriggerExit2D", plane.GetComponent<Collider2D> ());
		} else if (words [0] == "hit") {
			Engine.Send (plane, "OnCollisionEnter2D", new Collision2D ());
			// Sleep comes after the message, so any velocity the scripts set in reaction is
			// cleared, and Rigidbody2D.Step then leaves the plane where it is.
			plane.GetComponent<Rigidbody2D> ().Sleep ();
		} else if (words [0] == "loop" && words.Length > 1 && GameObject.FindGameObjectsWithTag (words [1]).Length > 0) {
			// Picks the leftmost object with the tag, by smallest x, and broadcasts its collider
			// to every scene object; with no such object the command falls through to "unknown
			// command".
			GameObject panel = GameObject.FindGameObjectsWithTag (words [1]).OrderBy (go => go.transform.position.x).First ();
			Engine.Broadcast ("OnTriggerEnter2D", panel.GetComponent<Collider2D> ());
		} else if (words [0] == "adclick") {
			// Without a banner shown the click does nothing and prints nothing.
			if (AdmobAd.Instance ().banner != null) {
				Engine.Broadcast ("OnLeaveApplication");
			}
		} else if (words [0] == "show") {
			Show (plane);
		} else {
			Console.WriteLine ("unknown command: " + line);
		}
	}

	static void Show (GameObject plane) {
		Console.WriteLine ("scene " + Engine.levels [Application.loadedLevel] + ", time scale " + Time.timeScale);
		Console.WriteLine ("score " + GameManager.score + ", highScore " + GameManager.highScore + ", newHighScore " + GameManager.newHighScore
			+ ", deathCounter " + GameManager.deathCounter + ", deathsFirstMountain " + GameManager.deathsFirstMountain);
		if (plane != null) {
			Quaternion rotation = plane.transform.rotation;
			// The angle is the rotation about z: with Euler(0, 0, 30), z is sin 15° and w is cos
			// 15°, and 2·atan2 gives 30.
			Console.WriteLine ("plane " + plane.name + " at " + (Vector2)plane.transform.position + ", velocity " + plane.GetComponent<Rigidbody2D> ().velocity
				+ ", angle " + (2 * Math.Atan2 (rotation.z, rotation.w) * 180 / Math.PI).ToString ("0.#") + ", dead " + plane.GetComponent<PlaneMovement> ().dead);
		}
		// Only objects with an enabled SpriteRenderer are listed, so hidden placeholders such as
		// the medals are left out.
		Console.WriteLine ("sprites: " + string.Join (", ", Engine.scene.Where (go => go.GetComponent<SpriteRenderer> () != null && go.GetComponent<SpriteRenderer> ().enabled)
			.Select (go => go.name + " " + (Vector2)go.transform.position)));
		Console.WriteLine ("banner: " + (AdmobAd.Instance ().banner ?? "none"));
		Console.WriteLine ("PlayerPrefs: " + string.Join (", ", PlayerPrefs.values.Select (pair => pair.Key + "=" + pair.Value)));
		// GUI.drawn is cleared at the start of each frame, so this lists the buttons of the last
		// frame run.
		Console.WriteLine ("buttons: " + string.Join (", ", GUI.drawn));
	}

	static void Build (string level) {
		if (level == "Splash") {
			GameObject menu = new GameObject ("Menu");
			SocialScript social = Blank (menu.AddComponent<SocialScript> ());
			// Enabled by its FB.Init callback.
			social.enabled = false;
			social.mySkin = Skin ();
			menu.AddComponent<Ads> ();
			Engine.Spawn (menu);
			for (int i = 0; i < 3; i++) {
				GameObject sky = Sprite ("homeSky" + i, "Sky", 18.15f * i, 0, true);
				sky.AddComponent<HomeScreenSky> ().speed = 0.5f;
				Engine.Spawn (sky);
			}
			GameObject looper = new GameObject ("looper");
			looper.AddComponent<BGLooperHomeScreen> ();
			Engine.Spawn (looper);
			// Any level name other than Splash builds the game scene below.
			return;
		}
		GameObject cam = new GameObject ("Main Camera");
		GameManager manager = cam.AddComponent<GameManager> ();
		cam.AddComponent<SkyMover> ().speed = 1.5f;
		cam.AddComponent<BGLooper> ();
		// The arrays are filled before cam is spawned, so GameManager's Awake sees them; the
		// InitPos fields are set after Spawn and are first seen in Start, on the next frame.
		manager.planes = new GameObject[4];
		manager.grounds = new GameObject[4];
		manager.stalacites = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			GameObject smoke = Sprite ("smoke", "Untagged", 0, 0, true);
			smoke.AddComponent<smokeFade> ();
			// The planes, grounds, stalactites and smoke are made but not spawned here, so they
			// are outside Engine.scene and the tag searches in Run until Spawn or Instantiate,
			// which spawns a clone, adds them.
			GameObject plane = Sprite ("plane" + i, "Player", 0, 0, true);
			plane.AddComponent<Rigidbody2D> ();
			plane.AddComponent<Animator> ();
			plane.AddComponent<AudioSource> ();
			plane.AddComponent<AudioSource> ();
			PlaneMovement movement = Blank (plane.AddComponent<PlaneMovement> ());
			movement.smoke = smoke;
			movement.mySkin = Skin ();
			manager.planes [i] = plane;
			manager.grounds [i] = Sprite ("ground" + i, "Ground", 0, 0, true);
			manager.stalacites [i] = Sprite ("stalactite" + i, "Stalactite", 0, 0, true);
			manager.stalacites [i].AddComponent<ScorePoint> ();
		}
		Engine.Spawn (cam);
		manager.planeInitPos = Place ("planeInitPos", -1, 0);
		manager.groundInitPos = Place ("groundInitPos", 0, -2.5f);
		manager.stalactiteInitPos = Place ("stalactiteInitPos", 3, 0);
		for (int i = 0; i < 3; i++) {
			// Sky sprites at x = 0, 7.97 and 15.94.
			Engine.Spawn (Sprite ("sky" + i, "Sky", 7.97f * i, 0, true));
		}
		foreach (string digit in new[] { "S_U", "S_T", "S_H", "R_U", "R_T", "R_H" }) {
			for (int n = 0; n < 10; n++) {
				// Six groups of ten digits give 60 hidden sprites, named like num7_S_U, all at y =
				// 3.8.
				Engine.Spawn (Sprite ("num" + n + "_" + digit, "Untagged", 0, 3.8f, false));
			}
		}
		foreach (string medal in medals) {
			Engine.Spawn (Sprite (medal, "GameOverGUI", 0, 0.5f, false));
		}
		Engine.Spawn (Sprite ("newHighScore", "Untagged", 0, 1, false));
		Engine.Spawn (Sprite ("tapToStart", "InitialGUI", 0, 1, true));
	}

	static GameObject Sprite (string name, string tag, float x, float y, bool shown) {
		// Each sprite gets a Collider2D as well, so any of them can be passed as a trigger
		// collider.
		GameObject go = new GameObject (name) { tag = tag };
		go.transform.position = new Vector3 (x, y, 0);
		go.AddComponent<SpriteRenderer> ().enabled = shown;
		go.AddComponent<Collider2D> ();
		return go;
	}

	static Transform Place (string name, float x, float y) {
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, 0);
		Engine.Spawn (go);
		return go.transform;
	}

	static GUISkin Skin () {
		// Only the style "button_login" exists, so GetStyle gives null for any other name.
		return new GUISkin { customStyles = new[] { new GUIStyle { name = "button_login" } } };
	}

	// Gives each public texture field a blank placeholder named after the field.
	static T Blank<T> (T script) {
		// Uses the static type T and matches only fields declared exactly as Texture, not
		// subclasses.
		foreach (FieldInfo field in typeof (T).GetFields ().Where (f => f.FieldType == typeof (Texture))) {
			field.SetValue (script, new Texture { name = field.Name });
		}
		return script;
	}
}
