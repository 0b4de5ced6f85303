/*
 * Drives the player plane: a tap or space in Update sets a flap flag, and FixedUpdate turns it
 * into rigidbody velocity. A collision marks the plane dead. After death, Update waits for a
 * cooldown and for the plane to stop falling. It then either ends the game through GameManager or,
 * at zero score, records the death and reloads the scene. OnGUI draws the pause button, the quit
 * confirmation window and the game-over buttons, which submit the high score to Google Play Games,
 * reload the level or post a Facebook feed entry. The public static flags quit, onMovement and
 * gameOverScreen decide which of these controls appear.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.SavedGame;

public class PlaneMovement : MonoBehaviour {

	public float flapSpeed = 100f;
	public float forwardSpeed = 1f;
	
	private AudioSource flapAudio;
	public AudioSource dieAudio;
	
	private bool didFlap;
	private Animator animator;
	public bool dead;
	/// <summary>
	/// Seconds left before death handling starts; each collision sets it to 0.5.
	/// </summary>
	private float deathCooldown;
	/// <summary>
	/// Makes GameManager.GameOver run only once per death, even though Update keeps running while
	/// dead.
	/// </summary>
	private bool gameOverFlag = true;
	/// <summary>
	/// Copy of SocialScript.volume taken when this component is created; 1 enables the flap and
	/// death sounds.
	/// </summary>
	private int volume = SocialScript.volume;
	
	public bool godMode;
	public bool rotate;
	
	private bool gamePaused;
	
	public GUISkin mySkin;
	
	public Texture play, pause;
	private Texture playPauseTexture;
	public Texture titleTexture, confirmQuit;
	public static bool quit;
	
	public GameObject smoke;
	
	public Texture yesTexture, noTexture, playAgainTexture, playAgainOneLineTexture, submitTexture, returnTexture, fbShareTexture;
	public Rect windowRect;
	public static bool onMovement = false;
	
	public static bool gameOverScreen;
	
	void OnGUI(){
		GUI.skin = mySkin;
		// A square three ninths of the screen width, pinned near the top-right, with its top third
		// above the screen edge.
		GUI.DrawTexture(new Rect(Screen.width-3.15f*(Screen.width/9), -(Screen.width/9), 3*(Screen.width/9), 3*(Screen.width/9)),titleTexture,ScaleMode.ScaleAndCrop);
		
		//PAUSE BUTTON
		if (!dead && onMovement && !quit) {
			// A square button with sides of Screen.height/12, 15 px from the bottom-left; a time
			// scale of 0 freezes physics and Time.deltaTime.
			if (GUI.Button (new Rect (15, Screen.height - 15 - Screen.height / 12, Screen.height / 12, Screen.height / 12), playPauseTexture)) {
				if (gamePaused) {
					Time.timeScale = 1;
					gamePaused = false;
					playPauseTexture = pause;
				} else {
					Time.timeScale = 0;
					gamePaused = true;
					playPauseTexture = play;
				}
			}
		}
		
		//QUIT BUTTON
		if (quit) {
			// GUI.Window must be called on every OnGUI pass to stay visible; it returns the rect
			// after any drag.
			windowRect = GUI.Window (0, windowRect, QuitWindow, "");
		}
		
		//HIGHSCORE SCREEN BUTTONS
		if (gameOverScreen) {
			
			//SUBMIT SCORE BUTTON
			if (GUI.Button (new Rect (Screen.width / 9, 5 * Screen.height / 7, 3.25f * (Screen.width / 9), Screen.height / 10), submitTexture)) {
				
				//GOOGLE PLAY GAMES LOGIN
				if (Social.localUser.authenticated) {
					// When signed in, the score is reported at once; otherwise only a successful
					// login reports it, and a failed one does nothing.
					Social.ReportScore (GameManager.highScore, SocialScript.highScoreLeaderBoardId, OnSubmitScore);
				} else {
					//	login using google play games
					Social.localUser.Authenticate ((bool success) => {
						if (success) {
							Social.ReportScore (GameManager.highScore, SocialScript.highScoreLeaderBoardId, OnSubmitScore);
						}
					});
				}
				
			}
			
			//PLAY AGAIN BUTTON
			if (GUI.Button (new Rect (4.75f * Screen.width / 9, 5 * Screen.height / 7, 3.25f * (Screen.width / 9), Screen.height / 10), playAgainTexture)) {
				//DESTROY BANNER AND RESTART GAME
				AdmobAd.Instance ().DestroyBannerAd ();
				// Reloading the current scene restarts the run, with every component
				// re-initialised.
				Application.LoadLevel (Application.loadedLevel);
			}
			
			
			//FACEBOOK SHARE BUTTON
			if (GUI.Button (new Rect (Screen.width / 2 + 2.75f * Screen.height / 30, 4.25f * Screen.height / 7, 2.77f * Screen.height/30, Screen.height / 30), "", mySkin.GetStyle ("button_login"))){
				// The login requests email and publish permissions and then calls LoginCallback;
				// an existing session skips straight to it with null.
				if(!FB.IsLoggedIn){
					FB.Login("email,publish_actions",LoginCallback);
				} else {
					LoginCallback(null);
				}
			}
			
		}
	}


	/// <summary>
	/// Builds the message from GameManager.highScore and opens a feed post; result is never read,
	/// so null is a valid argument.
	/// </summary>
	public void LoginCallback(FBResult result){

		
		string message = "I just passed "+GameManager.highScore.ToString()+" mountains! Can you beat it?";
		
		FB.Feed(
			link: "https://planecrush.example/android",
			linkName: message,
			linkCaption: "Checkout my Plane Crush greatness!",
			linkDescription: "Plane Crush! Flap your way through the mountains, see how many you can overpass without crushing the flappy planes!",
			picture: "https://planecrush.example/share.png",
			actionName: "Also available for iPhone/iPad!",
			actionLink: "https://planecrush.example/ios"
		);
		
	}
	
	// callback
	public void OnSubmitScore (bool result) {
		// Opens the leaderboard whether or not the report succeeded; the cast needs Google Play
		// Games to be the active social platform.
		Debug.Log ("GPGUI: OnSubmitScore: " + result);
		// show leaderboard
		((PlayGamesPlatform) Social.Active).ShowLeaderboardUI(SocialScript.highScoreLeaderBoardId);
	}
	
	private void OnAuthSubmitCB(bool result) {
		Debug.Log ("GPGUI: Got Login Response: " + result);
		Social.ReportScore (GameManager.score, SocialScript.highScoreLeaderBoardId, OnSubmitScore);
		
	}

	
	
	/// <summary>
	/// Holding the time scale at 0 on every draw keeps the game frozen while the dialog is open.
	/// </summary>
	void QuitWindow(int windowID){
		
		Time.timeScale = 0;
		GUI.DrawTexture(new Rect(windowRect.width/10,windowRect.height/8,8*(windowRect.width/10),1.75f*(windowRect.height/8)),confirmQuit,ScaleMode.ScaleAndCrop);
		if (GUI.Button (new Rect (1.5f*windowRect.width/10,3.75f*(windowRect.height/8),3*(windowRect.width/10),2.5f*(windowRect.height/8)), yesTexture)) {
			Time.timeScale = 1;
			quit = false;
			Application.LoadLevel("Splash");
		}

		if (GUI.Button (new Rect (5.5f*(windowRect.width/10),3.75f*(windowRect.height/8),3*(windowRect.width/10),2.5f*(windowRect.height/8)), noTexture)) {
			// A game paused before the dialog stays paused; its play button resumes it.
			Time.timeScale = gamePaused ? 0 : 1;
			quit = false;
		}
	}

	void Start () {
		playPauseTexture = pause;
		// Spans 80% of the screen width, centred, with its top at 37% of the screen height and a
		// height of 26%.
		windowRect = new Rect(Screen.width/10,Screen.height/10*3.7f,Screen.width/10*8,Screen.height/10*2.6f);
	    animator = transform.GetComponentInChildren<Animator> ();
		var audios = GetComponents<AudioSource>();
	    // Needs at least two AudioSource components on this object; their order decides which one
	    // is the flap sound and which the death sound.
	    flapAudio = audios[0];
	    dieAudio = audios[1];
	    if (animator == null) {
	      Debug.LogError ("Didn't find animator!");
	    }
	}

	void Update () {
		if (dead) {
			deathCooldown -= Time.deltaTime;
		    if (deathCooldown <= 0) {
		        if (rigidbody2D.velocity.y == 0) {
					// A nonzero score leads to the game-over flow once; a zero score records the
					// death, saves both counters and restarts immediately.
					if(gameOverFlag && GameManager.score != 0){
						GameManager.deathCounter++;
						GameManager.GameOver();
						gameOverFlag = false;
					}
			        if (GameManager.score == 0) {
				        GameManager.deathCounter++;
				        PlayerPrefs.SetInt("deathCounter", GameManager.deathCounter);
				        GameManager.deathsFirstMountain++;
				        PlayerPrefs.SetInt("deathsFirstMountain", GameManager.deathsFirstMountain);
				        GameManager.CheckAchievements();
			      		Application.LoadLevel(Application.loadedLevel);
					}
				}
		     }
		} else if (Input.GetKeyDown("space") || Input.GetMouseButtonDown(0)) {
		    // Input is ignored while paused or while the quit dialog is open.
		    if (!gamePaused && !quit){
			    if(volume==1){
			    	flapAudio.Play();	
			    }
			    didFlap = true;
			    Vector2 smokePosition = new Vector2(transform.position.x-0.01f,transform.position.y);
			    // Lerp clamps to 0..1 and reads the quaternion's z, not degrees: level flight
			    // (z=0) gives 25°, and a 25° nose-up (z≈0.216) gives about 12°.
			    float smokeAngle=Mathf.Lerp(25,-35,transform.rotation.z);
			    Instantiate(smoke,smokePosition,Quaternion.Euler(0,0,smokeAngle));
		    }
		} 


	}

	void FixedUpdate () {
	  if (dead)
	    return;
	
	  // Every physics step pins the horizontal speed and keeps the vertical speed from gravity.
	  Vector2 velocity = new Vector2(forwardSpeed, rigidbody2D.velocity.y);
	  rigidbody2D.velocity = velocity;
	  
	  if (didFlap) {
	    // A flap's upward speed shrinks with height: 3 at y=0, 2 at y=4, 0 at y=12.
	    velocity = new Vector2(forwardSpeed, 3 - transform.position.y / 4);
	    rigidbody2D.velocity = velocity;
	    animator.SetTrigger("DoFlap");
	    didFlap = false;
	  }
	
	  if(rotate){
	      if (rigidbody2D.velocity.y > 0) {
	        transform.rotation = Quaternion.Euler(0,0,25);
	      } else {
	        // When falling, vy=-1.5 gives t=0.5 and an angle of -20°; at vy≤-3 the nose reaches
	        // -65°.
	        float angle = Mathf.Lerp(25, -65, -rigidbody2D.velocity.y / 3.0f);
	        transform.rotation = Quaternion.Euler(0,0,angle);
	      }
	   }
	    
	}
	
	
	void OnCollisionEnter2D(Collision2D collision) {
		
		if (godMode)
	      return;

    animator.SetTrigger("Death");
    SkyMover.move=false;
    // The death sound plays only on the first hit, but each later hit restarts the animation
    // trigger and resets the cooldown.
    if(!dead && volume == 1){
    	dieAudio.Play();
    }
    dead = true;
    onMovement = false;
    deathCooldown = 0.5f;
	// Hides the score digit renderers once the plane dies.
	if (GameManager.srUnits != null) {
		GameManager.srUnits.enabled = false;
		GameManager.srTens.enabled = false;
		GameManager.srHundreds.enabled = false;
	}

	}

	
}
