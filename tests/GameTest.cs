// What the tests share: each starts the example host anew, as a new start of the program, with a clean
// PlayerPrefs file, and drives it with the host's typed commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest {
	protected GameTest () {
		PlayerPrefs.path = Path.Combine (Path.GetTempPath (), "game-tests-PlayerPrefs.txt");
		File.Delete (PlayerPrefs.path);
		Environment.SetEnvironmentVariable ("UNITY_EDITOR", null);
		PlaneMovement.quit = false;
		FB.IsLoggedIn = false;
		Host.Start ();
	}

	// Runs the commands and returns what they printed.
	protected static string Run (params string[] commands) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		try {
			foreach (string command in commands) {
				Host.Run (command);
			}
		} finally {
			Console.SetOut (console);
		}
		return printed.ToString ();
	}

	// From the menu to the game scene's first frame, the plane held at its start.
	protected static string Play () {
		return Run ("frames", "tap 200 450", "frames 2");
	}

	// The run started and a second flown, so a point can count.
	protected static string Fly () {
		return Play () + Run ("tap", "frames 60");
	}

	// The menu's Ranking button signs in.
	protected static string SignIn () {
		return Run ("frames", "tap 200 530", "frames");
	}

	protected static GameObject Plane { get { return GameObject.FindGameObjectsWithTag ("Player") [0]; } }
	protected static PlaneMovement Movement { get { return Plane.GetComponent<PlaneMovement> (); } }

	protected static bool Shown (string name) {
		return GameObject.Find (name).GetComponent<SpriteRenderer> ().enabled;
	}

	protected static int Count (string printed, string part) {
		return printed.Split (part).Length - 1;
	}
}
