/*
 * Runs one round of the game. Start spawns a randomly chosen plane with a matching set of ground
 * tiles and stalactites, then holds the plane still until the first Space, click or touch. While
 * the plane flies and is alive, Update keeps the score digits following the view. The static
 * AddPoint updates the shared digit fields and swaps which pre-placed digit sprites are shown.
 * GameOver reveals the medal, score and record panels and reports achievements. The best score and
 * the death counters persist through PlayerPrefs.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Holds the current round's score; it is static so the static AddPoint and GameOver can reach
	/// it, and AddPoint caps it at 999.
	/// </summary>
	public static int score = 0;
	public static int highScore = 0;
	/// <summary>
	/// Set by AddPoint when the score passes the stored best; GameOverScore then shows the
	/// new-record label and saves the record.
	/// </summary>
	public static bool newHighScore = false;
	/// <summary>
	/// Holds this object's transform, set in Start; every horizontal placement of score digits and
	/// game-over sprites is an offset from its x.
	/// </summary>
	private static Transform camTrans;
	public GameObject[] planes;
	public GameObject[] grounds;
	public GameObject[] stalacites;
	public Transform planeInitPos;
	public Transform groundInitPos;
	public Transform stalactiteInitPos;
	private PlaneMovement pm;
	
	public static int deathCounter;
	public static int deathsFirstMountain;

	/// <summary>
	/// Horizontal spacing between ground tiles: with 3 tiles they start at +0, +8.08 and +16.16
	/// from groundInitPos.
	/// </summary>
	private float offsetGround = 8.08f;
	/// <summary>
	/// Horizontal spacing between stalactites; with 12 of them the x offsets run from 0 to 22.
	/// </summary>
	private int offsetStalactite = 2;
	
	/// <summary>
	/// Debounce for AddPoint: it is cleared when a point is added and restored by Update once delay
	/// runs down, so further points within that second are ignored.
	/// </summary>
	private static bool add=true;
	
	private float delay;
	
	/// <summary>
	/// Decimal digits of score, filled by AddPoint and used as indices into the digit-name tables;
	/// OnDestroy resets them.
	/// </summary>
	private static decimal thousands;
	private static decimal hundreds;
	private static decimal tens;
	private static decimal units;
	
	/// <summary>
	/// Scene objects currently showing each score digit; GameScore replaces them with the sprite
	/// named after the new digit.
	/// </summary>
	private static GameObject goUnits;
	private static GameObject goTens;
	private static GameObject goHundreds;
	
	public static SpriteRenderer srUnits;
	public static SpriteRenderer srTens;
	public static SpriteRenderer srHundreds;
	
	private GameObject plane;
	
	/// <summary>
	/// Sized from static counts, which are initialized before any instance exists, so these arrays
	/// hold 3 and 12 slots.
	/// </summary>
	private GameObject[] instantiatedGrounds = new GameObject[numGrounds];
	private GameObject[] instantiatedStalacties = new GameObject[numStalactites];

	/// <summary>
	/// Names of pre-placed scene sprites, one per digit and place; the index is the digit value, so
	/// a digit must be 0–9.
	/// </summary>
	private static string[] scoreUnits = {"num0_S_U", "num1_S_U", "num2_S_U","num3_S_U", "num4_S_U", "num5_S_U","num6_S_U", "num7_S_U", "num8_S_U", "num9_S_U"};
	private static string[] scoreTens = {"num0_S_T", "num1_S_T", "num2_S_T","num3_S_T", "num4_S_T", "num5_S_T","num6_S_T", "num7_S_T", "num8_S_T", "num9_S_T"};
	private static string[] scoreHundreds = {"num0_S_H", "num1_S_H", "num2_S_H","num3_S_H", "num4_S_H", "num5_S_H","num6_S_H", "num7_S_H", "num8_S_H", "num9_S_H"};

	/// <summary>
	/// Same pattern for the record (best score) digits shown on the game-over screen.
	/// </summary>
	private static string[] recordUnits = {"num0_R_U", "num1_R_U", "num2_R_U","num3_R_U", "num4_R_U", "num5_R_U","num6_R_U", "num7_R_U", "num8_R_U", "num9_R_U"};
	private static string[] recordTens = {"num0_R_T", "num1_R_T", "num2_R_T","num3_R_T", "num4_R_T", "num5_R_T","num6_R_T", "num7_R_T", "num8_R_T", "num9_R_T"};
	private static string[] recordHundreds = {"num0_R_H", "num1_R_H", "num2_R_H","num3_R_H", "num4_R_H", "num5_R_H","num6_R_H", "num7_R_H", "num8_R_H", "num9_R_H"};
	
	/// <summary>
	/// Inclusive y range from which initGame picks each stalactite's height.
	/// </summary>
	public static float stalactiteMax = 1.1f;
	public static float stalactiteMin = -0.6f;

	private static int numGrounds = 3;
	private static int numStalactites = 12;

	/// <summary>
	/// initGame must run first, because it creates the plane and sets pm, which stopMovement and
	/// Update rely on. stopMovement then overrides the SkyMover.move = true set in initGame, so
	/// nothing scrolls until input arrives.
	/// </summary>
	private void Start () {
		initGame ();
		stopMovement (plane);
		camTrans = transform;
		score = 0;
		delay = 1.0f;
		// Missing keys read as 0, so a first launch starts with no record and zero deaths.
		highScore = PlayerPrefs.GetInt("highScore", 0);

		deathCounter = PlayerPrefs.GetInt ("deathCounter", 0);
		deathsFirstMountain = PlayerPrefs.GetInt ("deathsFirstMountain", 0);

		newHighScore = false;
		// The digit fields are zero at this point, so this looks up the num0 sprites for all three
		// places.
		GameScore ();
		Debug.Log ("First " + deathsFirstMountain);
		Debug.Log ("TOTAL " + deathCounter);
	}

	private void Update () {
		//start moving when Space or the mouse/touch is pressed
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
			initMovement (plane);
		}
		
		//exit if we press Escape
		if(Input.GetKeyDown(KeyCode.Escape)) {
			PlaneMovement.quit = true;
		}
		
		// Counts down the one-second window after a point; when it elapses, AddPoint may score
		// again and the timer rearms at 1.0.
		if (!add) {
			delay-=Time.deltaTime;
			if(delay<=0) {
				add = true;
				delay=1.0f;
			}
		}
		
		//SCORING
		if (SkyMover.move && !pm.dead) {
			// Keeps the three digits at y 3.8 tracking the view: units at x+0.125, tens at x,
			// hundreds at x−0.125. This runs only while scrolling and alive, so after death the
			// digits stay put for GameOverScore to move.
			Vector2 scorePos = new Vector2(camTrans.position.x + 0.125f,3.8f);
			goUnits.transform.position = scorePos;
			scorePos.x -= 0.125f;
			goTens.transform.position = scorePos;
			scorePos.x -= 0.125f;
			goHundreds.transform.position = scorePos;
		}
	}
		
	void OnDestroy () {
		// Static digits outlive this object, so they are cleared for the next scene; the best
		// score and counters are written again on teardown.
		hundreds = 0;
		tens = 0;
		units = 0;
		
		//save scores/violent deaths...
		PlayerPrefs.SetInt("highScore", highScore);
		PlayerPrefs.SetInt("deathCounter", deathCounter);
		PlayerPrefs.SetInt("deathsFirstMountain", deathsFirstMountain);
	}
	
	//Instantiates the plane and first floor+sky
	private void initGame() {
		PlaneMovement.gameOverScreen = false;
		System.Random rnd = new System.Random();

		// Next(0, 4) yields 0–3, so planes must have at least four entries.
		int randomPlane = rnd.Next (0, 4);
		
		plane = Instantiate (planes [randomPlane], planeInitPos.position, Quaternion.identity) as GameObject;
		pm = plane.GetComponent<PlaneMovement> ();

		// One index picks both the ground and the stalactite prefab, keeping the two sets matched;
		// grounds and stalacites each need four entries.
		int randomGround = rnd.Next (0, 4);
		SkyMover.move = true;

		for (int i=0; i <= numGrounds-1; i++) {
			float toAdd = offsetGround * i;
			Vector2 groundPos = new Vector2(groundInitPos.position.x + toAdd, groundInitPos.position.y);
			instantiatedGrounds [i] = Instantiate(grounds[randomGround],groundPos,Quaternion.identity) as GameObject;
		}
		for (int j=0; j<=numStalactites-1; j++) {
			float toAdd = offsetStalactite * j;
			Vector2 stalacitePos = new Vector2(stalactiteInitPos.position.x + toAdd, stalactiteInitPos.position.y);
			instantiatedStalacties[j] = Instantiate(stalacites[randomGround],stalacitePos,Quaternion.identity) as GameObject;
		}
		// This second pass randomizes only y, keeping the x spacing set by the loop above.
		foreach (GameObject stalactite in instantiatedStalacties) {
			Vector2 initPos = stalactite.transform.position;
			initPos.y = Random.Range(stalactiteMin,stalactiteMax);
			stalactite.transform.position = initPos;
		}
	}
	
	//initialize the sky and plane movement, PLAY!
	private void initMovement (GameObject plane) {
		// Only a living plane is started: clearing isKinematic hands it to physics. The intro
		// sprites below are hidden either way.
		if (!pm.dead) {
			pm.forwardSpeed = 1.5f; //first move
			Rigidbody2D rb = plane.GetComponent<Rigidbody2D> ();
			rb.isKinematic = false;
			SkyMover.move = true;
			Animator anim = plane.GetComponentInChildren <Animator> ();
			anim.SetTrigger ("Start");
			pm.rotate = true;
			PlaneMovement.onMovement = true;
		} 
		//We must delete the GUI elements such as the initial text...
		GameObject[] guis = GameObject.FindGameObjectsWithTag ("InitialGUI");
		foreach (GameObject gui in guis) {
			SpriteRenderer sr = gui.GetComponent<SpriteRenderer>();
			sr.enabled = false;
		}
	}
	
	//stop the plane at the initial position
	private void stopMovement (GameObject plane) {
		Rigidbody2D rb = plane.GetComponent<Rigidbody2D> ();
		Animator anim = plane.GetComponentInChildren <Animator> ();
		PlaneMovement pm = plane.GetComponentInChildren <PlaneMovement> ();
		// Kinematic keeps the body out of the physics simulation, so the plane holds its spawn
		// position until initMovement clears the flag.
		rb.isKinematic = true;
		pm.forwardSpeed = 0.0f;
		SkyMover.move = false;
		anim.SetTrigger ("Init");
	}

	//add a point to the score.
	public static void AddPoint () {
		// Caps the score at three digits, matching the three sets of digit sprites.
		if (score >= 999) {
			return;
		}
		// Allows only one point per debounce window; Update re-enables add after a second.
		if (add) {
			add = false;
			score++;

			// Splits score into digits. For 347: thousands is 0 and the remainder 347; hundreds is
			// 3 and the remainder 47; tens is 4 and units is 7. Under the 999 cap, thousands stays
			// 0.
			decimal d = score;
			thousands = System.Math.Truncate(d / 1000);
			d = d - (thousands * 1000);
			hundreds = System.Math.Truncate(d / 100);
			d = d - (hundreds * 100);
			tens = System.Math.Truncate(d / 10);
			units = d - (tens * 10);

			GameScore();
		}
		// Runs on every call, even when the debounce skipped the increment.
		if (score > highScore) {
			highScore = score;
			newHighScore = true;
		}
	}

	//game over, we must show the achievements, scores etc.
	public static void GameOver () {
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.MEDIUM_RECTANGLE, AdmobAd.AdLayout.Down);
		// The counters are saved here as well as in OnDestroy.
		PlayerPrefs.SetInt ("deathCounter", deathCounter);
		PlayerPrefs.SetInt ("deathsFirstMountain", deathsFirstMountain);
		// The medal cases cover contiguous, non-overlapping score ranges, so exactly one medal is
		// shown. Below 20 it is the empty hole; then bronze 20–49, silver 50–99, gold 100–249,
		// ruby 250–449, sapphire 450–649, emerald 650–899 and diamond 900+. Each medal sits 0.615
		// left of the view x.
		GameObject[] guis = GameObject.FindGameObjectsWithTag ("GameOverGUI");
		foreach (GameObject gui in guis) {
			switch (gui.name) {
			case "medalHole":
				if (score < 20) {
					Vector2 pos = new Vector2(camTrans.position.x - 0.615f, gui.transform.position.y);
					gui.transform.position = pos;
					SpriteRenderer sr = gui.GetComponent<SpriteRenderer>();
					sr.enabled = true;
				}
				break;
			case "bronzeMedal":
				if (score >= 20 && score < 50) {
					Vector2 pos = new Vector2(camTrans.position.x - 0.615f, gui.transform.position.y);
					gui.transform.position = pos;
					SpriteRenderer sr = gui.GetComponent<SpriteRenderer>();
					sr.enabled = true;
				}
				break;
			case "silverMedal":
				if (score >= 50 && score < 100) {
					Vector2 pos = new Vector2(camTrans.position.x - 0.615f, gui.transform.position.y);
					gui.transform.position = pos;
					SpriteRenderer sr = gui.GetComponent<SpriteRenderer>();
					sr.enabled = true;
				}
				break;
			case "goldMedal":
				if (score >= 100 && score < 250) {
					Vector2 pos = new Vector2(camTrans.position.x - 0.615f, gui.transform.position.y);
					gui.transform.position = pos;
					SpriteRenderer sr = gui.GetComponent<SpriteRenderer>();
					sr.enabled = true;
				}
				break;
			case "rubyMedal":
				if (score >= 250 && score < 450) {
					Vector2 pos = new Vector2(camTrans.position.x - 0.615f, gui.transform.position.y);
					gui.transform.position = pos;
					SpriteRenderer sr = gui.GetComponent<SpriteRenderer>();
					sr.enabled = true;
				}
				break;
			case "sapphireMedal":
				if (score >= 450 && score < 650) {
					Vector2 pos = new Vector2(camTrans.position.x - 0.615f, gui.transform.position.y);
					gui.transform.position = pos;
					SpriteRenderer sr = gui.GetComponent<SpriteRenderer>();
					sr.enabled = true;
				}
				break;
			case "emeraldMedal":
				if (score >= 650 && score < 900) {
					Vector2 pos = new Vector2(camTrans.position.x - 0.615f, gui.transform.position.y);
					gui.transform.position = pos;
					SpriteRenderer sr = gui.GetComponent<SpriteRenderer>();
					sr.enabled = true;
				}
				break;
			case "diamondMedal":
				if (score >= 900) {
					Vector2 pos = new Vector2(camTrans.position.x - 0.615f, gui.transform.position.y);
					gui.transform.position = pos;
					SpriteRenderer sr = gui.GetComponent<SpriteRenderer>();
					sr.enabled = true;
				}
				break;
			
			// Tagged objects that are not medals are centred on the view x and shown.
			default:
				Vector2 posi = new Vector2(camTrans.position.x, gui.transform.position.y);
				gui.transform.position = posi;
				SpriteRenderer srg = gui.GetComponent<SpriteRenderer>();
				srg.enabled = true;
				break;
			}
		}

		PlaneMovement.gameOverScreen = true;

		// GameOverScore moves the existing in-game digit objects, so it depends on GameScore
		// having set goUnits, goTens and goHundreds.
		GameOverScore ();

		CheckAchievements ();
	}

	private static void GameOverScore () {
		// Score digits go 1.5 below their in-game y and 0.12 apart: units at x+0.8, tens at +0.68,
		// hundreds at +0.56. The record digits reuse these x values.
		Vector2 futScore = new Vector2 (camTrans.position.x + 0.8f, 0f);
		Vector2 futScore2 = new Vector2 (camTrans.position.x + 0.68f, 0f);
		Vector2 futScore3 = new Vector2 (camTrans.position.x + 0.56f, 0f);
		futScore.y = goUnits.transform.position.y - 1.5f;
		goUnits.transform.position = futScore;
		srUnits.enabled = true;
		futScore2.y = goTens.transform.position.y - 1.5f;
		goTens.transform.position = futScore2;
		srTens.enabled = true;
		futScore3.y = goHundreds.transform.position.y - 1.5f;
		goHundreds.transform.position = futScore3;
		srHundreds.enabled = true;


		// Same digit split as AddPoint, applied to the best score; for example, 120 gives hundreds
		// 1, tens 2 and units 0.
		decimal d = highScore;
		decimal thousandsH;
		decimal hundredsH;
		decimal tensH;
		decimal unitsH;
		
		thousandsH = System.Math.Truncate(d / 1000);
		d = d - (thousandsH * 1000);
		hundredsH = System.Math.Truncate(d / 100);
		d = d - (hundredsH * 100);
		tensH = System.Math.Truncate(d / 10);
		unitsH = d - (tensH * 10);
		
		// Record digits are found by name and moved 0.66 below their own position, in the same
		// columns as the score.
		GameObject goUnitsHs = GameObject.Find (recordUnits [(int)unitsH]);
		SpriteRenderer srUnitsHs= goUnitsHs.GetComponent<SpriteRenderer> ();
		futScore.y = goUnitsHs.transform.position.y - 0.66f;
		goUnitsHs.transform.position = futScore;
		srUnitsHs.enabled = true;
		GameObject goTensHs = GameObject.Find (recordTens [(int)tensH]);
		SpriteRenderer srTensHs= goTensHs.GetComponent<SpriteRenderer> ();
		futScore2.y = goTensHs.transform.position.y - 0.66f;
		goTensHs.transform.position = futScore2;
		srTensHs.enabled = true;
		GameObject goHundredsHs = GameObject.Find (recordHundreds [(int)hundredsH]);
		SpriteRenderer srHundredsHs= goHundredsHs.GetComponent<SpriteRenderer> ();
		futScore3.y = goHundredsHs.transform.position.y - 0.66f;
		goHundredsHs.transform.position = futScore3;
		srHundredsHs.enabled = true;

		// Besides showing the label, this saves the record right away.
		if (newHighScore) {
			GameObject goNew = GameObject.Find("newHighScore");
			SpriteRenderer srNew = goNew.GetComponent<SpriteRenderer>();
			Vector2 futNew = new Vector2(camTrans.position.x + 0.32f, goNew.transform.position.y);
			goNew.transform.position = futNew;
			srNew.enabled = true;

			PlayerPrefs.SetInt("highScore", highScore);
		}
	}

	//This is the score in-game.
	private static void GameScore () {
		// On the first call goUnits is still null, so only the lookups run. Later calls hide the
		// previously shown digit sprites before enabling the ones for the new digits. Because
		// hiding comes first, a digit that did not change is simply re-enabled.
		if (goUnits != null) {
			srUnits = goUnits.GetComponent<SpriteRenderer> ();
			srTens = goTens.GetComponent<SpriteRenderer> ();
			srHundreds = goHundreds.GetComponent<SpriteRenderer> ();
			srUnits.enabled = false;
			srTens.enabled = false;
			srHundreds.enabled = false;


			goUnits = GameObject.Find (scoreUnits [(int)units]);
			goTens = GameObject.Find (scoreTens [(int)tens]);
			goHundreds = GameObject.Find (scoreHundreds [(int)hundreds]);
			srUnits = goUnits.GetComponent<SpriteRenderer> ();
			srTens = goTens.GetComponent<SpriteRenderer> ();
			srHundreds = goHundreds.GetComponent<SpriteRenderer> ();
			srUnits.enabled = true;
			srTens.enabled = true;
			srHundreds.enabled = true;
		} else {
			goUnits = GameObject.Find (scoreUnits [(int)units]);
			goTens = GameObject.Find (scoreTens [(int)tens]);
			goHundreds = GameObject.Find (scoreHundreds [(int)hundreds]);
		}
	}

	public static void CheckAchievements () {
		Debug.Log("Checking Achievements");
		// Nothing is reported without a signed-in social user. Each report passes 100, meaning
		// full completion; the thresholds are a score over 5, 20 or more, 900 or more, and 1000
		// total deaths.
		if (Social.localUser.authenticated) {
			if (score > 5) {
				Social.ReportProgress("ACHIEVEMENT_ID_1", 100, (bool success) => {
					Debug.Log("Achievement unlocked");
				});
			}
			if (score >= 20) {
				Social.ReportProgress("ACHIEVEMENT_ID_2", 100, (bool success) => {
					Debug.Log("Achievement unlocked");
				});
			}
			if (score >= 900) {
				Social.ReportProgress("ACHIEVEMENT_ID_3", 100, (bool success) => {
					Debug.Log("Achievement unlocked");
				});
			}
			if (deathCounter >= 1000) {
				Social.ReportProgress("ACHIEVEMENT_ID_4", 100, (bool success) => {
					Debug.Log("Achievement unlocked");
				});
			}
			// Only a round that ended with no points can earn the first-mountain achievement (200
			// such deaths).
			if (score == 0) {
				if (deathsFirstMountain >= 200) {
					Social.ReportProgress("ACHIEVEMENT_ID_5", 100, (bool success) => {
						Debug.Log("Achievement unlocked");
					});
				}

			}
		} else {
			Debug.Log("No social");
			return;
		}
	}
}
