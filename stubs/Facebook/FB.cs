// Stand-in for the Facebook SDK: FB and FBResult. Its dialogs cover the game while they are up; Login
// logs in at once and Feed prints and keeps the posted story. No network.
using System;
using UnityEngine;

public class FBResult {
}

public static class FB {
	static Action<bool> onHideUnity;
	public static bool IsLoggedIn;
	public static string story;

	public static void Init (Action onInitComplete, Action<bool> onHide) {
		onHideUnity = onHide;
		onInitComplete ();
	}

	public static void Login (string scope, Action<FBResult> callback) {
		Dialog ("login (" + scope + ")", () => IsLoggedIn = true);
		callback (new FBResult ());
	}

	public static void Feed (string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string actionName = "", string actionLink = "") {
		Dialog ("feed", () => story = linkName + " " + link + " | " + linkCaption + " | " + linkDescription + " | " + picture + " | " + actionName + " " + actionLink);
		Debug.Log ("Facebook: posted " + story);
	}

	// The game is hidden while the dialog is up.
	static void Dialog (string name, Action done) {
		onHideUnity (false);
		Debug.Log ("Facebook: " + name + " dialog, time scale " + Time.timeScale);
		done ();
		onHideUnity (true);
	}
}
