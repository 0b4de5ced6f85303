// One test a job of JOBS.md, through the example host.
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the game with Run commands, which return the printed output, then checks scene
/// objects, static fields, PlayerPrefs and the GUI.drawn list.
/// </summary>
public class JobTests : GameTest {
	[Fact]
	public void J01_OpenMenu () {
		Run ("frames");
		Assert.True (GameObject.Find ("Menu").GetComponent<SocialScript> ().enabled);
		Assert.IsType<PlayGamesPlatform> (Social.Active);
		Assert.Equal (1, SocialScript.volume);
		Assert.Equal ("Banner at Centre", AdmobAd.Instance ().banner);
		// The four menu buttons are compared by the first word of each GUI.drawn entry, in draw
		// order, so the sound button is entry 3 (J06 reads it there).
		Assert.Equal (new[] { "startTexture", "rankingTexture", "achievementsTexture", "volOnTexture" }, GUI.drawn.Select (b => b.Split (' ') [0]));
	}

	[Fact]
	public void J02_HomeScreenSky () {
		Run ("frames 50");
		Assert.Equal (-0.5f, GameObject.Find ("homeSky0").transform.position.x, 3);
		Run ("loop Sky");
		Assert.Equal (53.95f, GameObject.Find ("homeSky0").transform.position.x, 3);
	}

	[Fact]
	public void J03_StartButton () {
		string printed = Play () + Run ("frames 5");
		// Leaving the menu must destroy the banner exactly once and load level 1.
		Assert.Equal (1, Count (printed, "banner destroyed"));
		Assert.Null (AdmobAd.Instance ().banner);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void J04_RankingButton () {
		// The output from SignIn must show both the sign-in and the leaderboard.
		string printed = SignIn ();
		Assert.Contains ("Play Games: signed in", printed);
		Assert.Contains ("leaderboard LEADERBOARD_ID_PLACEHOLDER shown", printed);
	}

	[Fact]
	public void J05_AchievementsButton () {
		// On the menu the tap at 200 600 is the achievements button, and sign-in is expected
		// before the list shows.
		string printed = Run ("frames", "tap 200 600", "frames");
		Assert.Contains ("Play Games: signed in", printed);
		Assert.Contains ("achievements shown", printed);
	}

	[Fact]
	public void J06_SoundButton () {
		// On the menu 40 740 is the sound button; in flight the same spot pauses (J22).
		Run ("frames", "tap 40 740", "frames 2");
		Assert.Equal (0, SocialScript.volume);
		Assert.Contains ("volOffTexture", GUI.drawn [3]);
		// Volume 0 has to survive a restart: after the next Host.Start, a flight and a crash play
		// nothing from either AudioSource.
		Host.Start ();
		Fly ();
		Run ("hit");
		AudioSource[] audios = Movement.GetComponents<AudioSource> ();
		Assert.Equal (0, audios [0].plays + audios [1].plays);
		Host.Start ();
		// The tap after another restart can only give 1 if the 0 was kept; it also writes 1 to
		// PlayerPrefs.
		Run ("frames", "tap 40 740", "frames");
		Assert.Equal (1, PlayerPrefs.GetInt ("volume", 0));
	}

	[Fact]
	public void J07_EscapeQuits () {
		Run ("frames", "key escape", "frames");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void J08_GameSetUp () {
		// Values saved before Play must reach GameManager unchanged.
		PlayerPrefs.SetInt ("highScore", 7);
		PlayerPrefs.SetInt ("deathCounter", 3);
		PlayerPrefs.SetInt ("deathsFirstMountain", 2);
		Play ();
		Assert.Single (GameObject.FindGameObjectsWithTag ("Player"));
		GameObject[] grounds = GameObject.FindGameObjectsWithTag ("Ground");
		GameObject[] stalactites = GameObject.FindGameObjectsWithTag ("Stalactite");
		// Ground pieces sit 8.08 apart at 0, 8.08 and 16.16, and twelve stalactites sit 2 apart
		// from 3 to 25.
		Assert.Equal (new[] { 0f, 8.08f, 16.16f }, grounds.Select (g => g.transform.position.x));
		Assert.Equal (Enumerable.Range (0, 12).Select (i => 3f + 2 * i), stalactites.Select (s => s.transform.position.x));
		Assert.All (stalactites, s => Assert.InRange (s.transform.position.y, -0.6f, 1.1f));
		// Each stalactite's name must end in the same character as the first ground piece's name.
		Assert.All (stalactites, s => Assert.Equal (grounds [0].name.Last (), s.name.Last ()));
		// Before the first tap the plane is kinematic, has no forward speed and gets the Init
		// trigger.
		Assert.True (Plane.GetComponent<Rigidbody2D> ().isKinematic);
		Assert.Equal (0f, Movement.forwardSpeed);
		Assert.Equal ("Init", Plane.GetComponent<Animator> ().trigger);
		Assert.Equal (new[] { 7, 3, 2 }, new[] { GameManager.highScore, GameManager.deathCounter, GameManager.deathsFirstMountain });
	}

	[Fact]
	public void J09_TapStartsTheRun () {
		Play ();
		Run ("tap", "frames");
		Assert.Equal ("Start", Plane.GetComponent<Animator> ().trigger);
		Assert.Equal (1.5f, Movement.forwardSpeed);
		Assert.False (Plane.GetComponent<Rigidbody2D> ().isKinematic);
		Assert.True (SkyMover.move && Movement.rotate);
		Assert.False (Shown ("tapToStart"));
		// With gravity now acting, 60 frames are expected to bring the plane to a fall faster than
		// 5 downward.
		Run ("frames 60");
		Assert.True (Plane.GetComponent<Rigidbody2D> ().velocity.y < -5);
	}

	[Fact]
	public void J10_Flap () {
		Play ();
		Plane.transform.position = new Vector3 (0, -4, 0);
		Run ("key space", "frames 2");
		// The expected value is a flap velocity of 4 less one 0.02 s step of 9.81 gravity: 4 -
		// 0.1962 = 3.8038.
		Assert.Equal (4 - 9.81f * 0.02f, Plane.GetComponent<Rigidbody2D> ().velocity.y, 3);
		Assert.Equal ("DoFlap", Plane.GetComponent<Animator> ().trigger);
		Assert.Equal (1, Movement.GetComponents<AudioSource> () [0].plays);
		Assert.NotNull (GameObject.Find ("smoke"));
		// A flap tilts the plane to 25 degrees, and 60 frames later it has turned down to -65;
		// only the quaternion z is compared.
		Assert.Equal (Quaternion.Euler (0, 0, 25).z, Plane.transform.rotation.z, 4);
		Run ("frames 60");
		Assert.Equal (Quaternion.Euler (0, 0, -65).z, Plane.transform.rotation.z, 4);
	}

	[Fact]
	public void J11_SmokePuffFades () {
		Play ();
		Run ("tap", "frames 26");
		// After 26 frames the puff's own material alpha is about 0.5, checked to one decimal
		// place, while the prefab's sharedMaterial stays at 1, so the fade must not write to the
		// shared material.
		Assert.Equal (0.5f, GameObject.Find ("smoke").GetComponent<Renderer> ().material.color.a, 1);
		Assert.Equal (1f, Movement.smoke.GetComponent<Renderer> ().sharedMaterial.color.a);
		Run ("frames 30");
		// 30 frames later the puff is gone.
		Assert.Null (GameObject.Find ("smoke"));
	}

	[Fact]
	public void J12_SkyMover () {
		Play ();
		Transform cam = GameObject.Find ("Main Camera").transform;
		Run ("tap", "frames 100");
		float x = cam.position.x;
		Run ("frames");
		// The camera's step per frame is its speed times 0.02: early in the run 0.4 × 0.02 =
		// 0.008, about 500 frames later 1.5 × 0.02 = 0.03, and zero once the plane has hit.
		Assert.Equal (0.4f * 0.02f, cam.position.x - x, 3);
		Run ("frames 400");
		x = cam.position.x;
		Run ("frames");
		Assert.Equal (1.5f * 0.02f, cam.position.x - x, 3);
		Run ("hit", "frames");
		x = cam.position.x;
		Run ("frames");
		Assert.Equal (x, cam.position.x);
	}

	[Fact]
	public void J13_BackgroundLoop () {
		Play ();
		// One loop of each kind moves the first ground piece three spacings on, 3 × 8.08 = 24.24.
		// It moves the first stalactite to 27, one spacing of 2 past the last one at 25, at a
		// height in the same range.
		Run ("loop Ground", "loop Sky", "loop Stalactite");
		Assert.Equal (24.24f, GameObject.FindGameObjectsWithTag ("Ground") [0].transform.position.x, 3);
		Assert.Equal (23.91f, GameObject.Find ("sky0").transform.position.x, 3);
		Vector3 stalactite = GameObject.FindGameObjectsWithTag ("Stalactite") [0].transform.position;
		Assert.Equal (27f, stalactite.x, 3);
		Assert.InRange (stalactite.y, -0.6f, 1.1f);
	}

	[Fact]
	public void J14_Scoring () {
		Fly ();
		// Passes 51 frames apart both count; RuleTests shows that a pass 49 frames after the last
		// does not.
		Run ("pass", "frames 51", "pass", "frames");
		Assert.Equal (2, GameManager.score);
		// Score 2 is drawn as num2 in the _S_U slot and num0 in the _S_T and _S_H slots, with the
		// earlier num1 hidden.
		Assert.True (Shown ("num2_S_U") && Shown ("num0_S_T") && Shown ("num0_S_H"));
		Assert.False (Shown ("num1_S_U"));
		// The _S_U digit sits 0.125 right of the camera, checked to one decimal place.
		Assert.Equal (GameObject.Find ("Main Camera").transform.position.x + 0.125f, GameObject.Find ("num2_S_U").transform.position.x, 1);
		// Beating the default high score of 0 sets it to 2 and raises newHighScore.
		Assert.Equal (2, GameManager.highScore);
		Assert.True (GameManager.newHighScore);
	}

	[Fact]
	public void J15_Crash () {
		Fly ();
		// With godMode set a hit does not kill the plane; once it is cleared, the test sends two
		// hits before it expects death.
		Movement.godMode = true;
		Run ("pass", "hit");
		Assert.False (Movement.dead);
		Movement.godMode = false;
		Run ("hit", "hit");
		Assert.True (Movement.dead);
		Assert.Equal ("Death", Plane.GetComponent<Animator> ().trigger);
		Assert.False (SkyMover.move);
		Assert.Equal (1, Movement.GetComponents<AudioSource> () [1].plays);
		// The in-flight score digits are hidden once the plane is dead.
		Assert.False (Shown ("num1_S_U"));
	}

	[Fact]
	public void J16_CrashWithNoPoint () {
		SignIn ();
		Fly ();
		GameObject plane = Plane;
		// A crash before any point skips the board. 30 frames later the plane has been replaced,
		// both death counts are 1 in memory and in PlayerPrefs, and achievements are checked, but
		// no MEDIUM_RECTANGLE ad appears.
		string printed = Run ("hit", "frames 30");
		Assert.NotSame (plane, Plane);
		Assert.Equal (1, GameManager.deathCounter);
		Assert.Equal (1, GameManager.deathsFirstMountain);
		Assert.Equal (1, PlayerPrefs.GetInt ("deathCounter", 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("deathsFirstMountain", 0));
		Assert.Contains ("Checking Achievements", printed);
		Assert.DoesNotContain ("MEDIUM_RECTANGLE", printed);
	}

	[Fact]
	public void J17_CrashWithPoints () {
		Fly ();
		GameObject plane = Plane;
		// A crash with points keeps the plane and shows the board. Score 2 gets medalHole (bronze
		// starts at 20), the new-high-score mark and both digit rows, the high score is saved and
		// the MEDIUM_RECTANGLE ad shows at Down, while deathsFirstMountain stays 0.
		string printed = Run ("pass", "frames 51", "pass", "hit", "frames 30");
		Assert.Same (plane, Plane);
		Assert.True (Shown ("medalHole") && Shown ("board") && Shown ("newHighScore"));
		Assert.False (Shown ("bronzeMedal"));
		Assert.True (Shown ("num2_S_U") && Shown ("num2_R_U") && Shown ("num0_R_T"));
		Assert.Equal (2, PlayerPrefs.GetInt ("highScore", 0));
		Assert.Equal ("MEDIUM_RECTANGLE at Down", AdmobAd.Instance ().banner);
		Assert.Equal (1, PlayerPrefs.GetInt ("deathCounter", 0));
		Assert.Equal (0, GameManager.deathsFirstMountain);
		Assert.Contains ("Checking Achievements", printed);
	}

	[Fact]
	public void J18_Achievements () {
		SignIn ();
		Fly ();
		// From 899 and 999, one pass and one crash bring the score to 900 and deathCounter to
		// 1000, and the test expects all of achievements 1 to 4 to be reported at 100.
		GameManager.score = 899;
		GameManager.deathCounter = 999;
		string printed = Run ("pass", "hit", "frames 30");
		foreach (string id in new[] { "1", "2", "3", "4" }) {
			Assert.Contains ("achievement ACHIEVEMENT_ID_" + id + " at 100", printed);
		}
		GameManager.deathsFirstMountain = 199;
		// Tap 300 600 plays again, and a crash with no point lifts deathsFirstMountain from 199 to
		// 200, which reports achievement 5; achievement 1 must not be reported a second time.
		printed = Run ("tap 300 600", "frames 2", "tap", "frames 60", "hit", "frames 30");
		Assert.Contains ("achievement ACHIEVEMENT_ID_5 at 100", printed);
		Assert.DoesNotContain ("ACHIEVEMENT_ID_1", printed);
	}

	[Fact]
	public void J19_SubmitScore () {
		Fly ();
		// On the board 100 600 signs in, reports the score of 1 and shows the leaderboard with
		// that best.
		string printed = Run ("pass", "hit", "frames 30", "tap 100 600", "frames");
		Assert.Contains ("Play Games: signed in", printed);
		Assert.Contains ("score 1 reported to LEADERBOARD_ID_PLACEHOLDER", printed);
		Assert.Contains ("leaderboard LEADERBOARD_ID_PLACEHOLDER shown, best 1", printed);
	}

	[Fact]
	public void J20_PlayAgain () {
		Fly ();
		GameObject plane = Plane;
		// Tap 300 600 on the board starts a new round: the ad is gone, the plane is new, the dead
		// and game-over flags are cleared, the score is 0 and tapToStart shows again.
		Run ("pass", "hit", "frames 30", "tap 300 600", "frames 2");
		Assert.Null (AdmobAd.Instance ().banner);
		Assert.NotSame (plane, Plane);
		Assert.False (Movement.dead || PlaneMovement.gameOverScreen);
		Assert.Equal (0, GameManager.score);
		Assert.True (Shown ("tapToStart"));
	}

	[Fact]
	public void J21_FacebookShare () {
		Fly ();
		// Tap 330 495 shares to Facebook. Both dialogs run at time scale 0, and the time scale is
		// back at 1 afterwards.
		string printed = Run ("pass", "hit", "frames 30", "tap 330 495", "frames");
		Assert.Contains ("Facebook: login (email,publish_actions) dialog, time scale 0", printed);
		Assert.Contains ("Facebook: feed dialog, time scale 0", printed);
		Assert.StartsWith ("I just passed 1 mountains! Can you beat it? https://", FB.story);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void J22_PauseButton () {
		Fly ();
		// In flight 40 740 pauses. The time scale drops at once, but GUI.drawn shows the play icon
		// only a frame later, and unpausing needs two frames before pause is drawn again.
		Run ("tap 40 740", "frames");
		Assert.Equal (0, Time.timeScale);
		Run ("frames");
		Assert.StartsWith ("play ", GUI.drawn [0]);
		Run ("tap 40 740", "frames", "frames");
		Assert.Equal (1, Time.timeScale);
		Assert.StartsWith ("pause ", GUI.drawn [0]);
	}

	[Fact]
	public void J23_QuitDialog () {
		Fly ();
		// Escape opens the quit dialog at time scale 0, 300 420 dismisses it and resumes, and 150
		// 420 leaves to level 0 with the time scale restored.
		Run ("key escape", "frames 2");
		Assert.Equal (0, Time.timeScale);
		Run ("tap 300 420", "frames 2");
		Assert.Equal (1, Time.timeScale);
		Assert.False (PlaneMovement.quit);
		// Dismissing a dialog that was opened while paused returns to the paused state, so the
		// time scale stays 0.
		Run ("tap 40 740", "frames", "key escape", "frames 2", "tap 300 420", "frames 2");
		Assert.Equal (0, Time.timeScale);
		Run ("key escape", "frames 2", "tap 150 420", "frames");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void J24_LeavingSaves () {
		Fly ();
		GameManager.deathCounter = 4;
		GameManager.deathsFirstMountain = 3;
		// Leaving through the quit dialog saves a high score of 1 from the single pass and both
		// death counts as set.
		Run ("pass", "key escape", "frames 2", "tap 150 420", "frames");
		Assert.Equal (new[] { 1, 4, 3 }, new[] { "highScore", "deathCounter", "deathsFirstMountain" }.Select (k => PlayerPrefs.GetInt (k, 0)));
	}

	[Fact]
	public void J25_AdClick () {
		// An ad click is expected to stop time.
		Run ("frames", "adclick");
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void J26_Score () {
		PlayerPrefs.SetInt ("highScore", 1);
		// The Score component is tested alone, on a spawned label with a GUIText and a preset high
		// score of 1.
		GameObject label = new GameObject ("score");
		label.AddComponent<GUIText> ();
		label.AddComponent<Score> ();
		Engine.Spawn (label);
		Run ("frames 16");
		// Two AddPoint calls in the same frame are expected to show "1", so the second one does
		// not count; one more call 16 frames later does.
		Score.AddPoint ();
		Score.AddPoint ();
		Run ("frames");
		Assert.Equal ("1", label.GetComponent<GUIText> ().text);
		Run ("frames 15");
		Score.AddPoint ();
		// Destroying the label is what saves the high score of 2.
		Object.Destroy (label);
		Run ("frames");
		Assert.Equal (2, PlayerPrefs.GetInt ("highScore", 0));
	}
}
