using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using System;
using GooglePlayGames.BasicApi.SavedGame;

//MENU SCREEN SCRIPT
public class SocialScript : MonoBehaviour {

	//TITLE TEXTURE
	public Texture titleTexture;
	//START TEXTURE
	public Texture startTexture;
	//ACHIEVEMENTS TEXTURE
	public Texture achievementsTexture;
	//SIGNIN TEXTURE
	public Texture signInTexture;
	//RANKING TEXTURE
	public Texture rankingTexture;
	//SOUND ON-OFF TEXTURES
	public Texture volOnTexture, volOffTexture;
	
	//EXIT TEXTURE
	public Texture exitTexture;
	//CURRENT SOUND TEXTURE
	private Texture volumeTexture;
	
	//FLAG FOR MUTING SOUND
	public static int volume;
	
	//GOOGLE GAMES RELATED
	public static bool socialReady;
    private IAchievement[] achievements;
    private IAchievementDescription[] achDescriptions;
	
	//GUI SKIN
	public GUISkin mySkin;
	
	 
	
	//LEADERBOARD
	public static string highScoreLeaderBoardId = "LEADERBOARD_ID_PLACEHOLDER";
	private static Action<bool> showSavedGamesCallback;
	private static Action<bool> selectSavedGameCallback;

	void Awake () {
		// Initialised in Awake so the Facebook SDK is starting before any share is attempted.
		FB.Init(SetInit, OnHideUnity);
	}
	
	void SetInit(){
		Debug.Log( "SetInit" );
		enabled = true; // "enabled" is a property inherited from MonoBehaviour
	}
	
	/// <summary>
	/// Freezes game time while Facebook UI covers the game and restores it to 1 when focus returns.
	/// </summary>
	void OnHideUnity(bool isGameShown) {
		Debug.Log( "OnHideUnity" );
		if (!isGameShown) {
			// pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// start the game back up - we're getting focus again
			Time.timeScale = 1;
		}
	}
	
	void Start () {
		//recover sound settings
		volume = PlayerPrefs.GetInt("volume",1);
		//ACTIVATE G.INTERFACE
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();
		//GET SOUND TEXTURE
		if (volume == 1) {
			volumeTexture = volOnTexture;
		} else {
			volumeTexture = volOffTexture;
		}
	}
	
	void Update(){
		
		//ESCAPE / BACK BUTTON => QUIT APP
		if (Input.GetKeyDown(KeyCode.Escape)) { Application.Quit(); }
	}
	
	
	void OnGUI () {
		
		//SET THE GUI SKIN
		GUI.skin = mySkin;
		
		//TITLE
		GUI.DrawTexture(new Rect(Screen.width/9,1.25f*Screen.height/7,7*(Screen.width/9),Screen.height/9),titleTexture,ScaleMode.ScaleAndCrop);
		
		//START BUTTON
		if (GUI.Button (new Rect (Screen.width / 2 - Screen.width / 4, 3.65f * Screen.height / 7, Screen.width / 2, Screen.height / 12), startTexture)) {
			Ads.onPlay = true;
			Application.LoadLevel ("Scene_1");
		}
		
		
		//RANKING BUTTON
		if (GUI.Button (new Rect (Screen.width / 2 - Screen.width / 4, 4.4f * Screen.height / 7, Screen.width / 2, Screen.height / 12), rankingTexture)) {
			// Signs in first if needed. The leaderboard opens only if sign-in succeeds.
			if (Social.localUser.authenticated) {
				((PlayGamesPlatform) Social.Active).ShowLeaderboardUI(highScoreLeaderBoardId);
			} else {
				Social.localUser.Authenticate ((bool success) => {
					if (success) {	
						((PlayGamesPlatform) Social.Active).ShowLeaderboardUI(highScoreLeaderBoardId);
					}
				});
			}
		}
		
	//ACHIEEMENTS BUTTON
		if (GUI.Button (new Rect (Screen.width / 2 - Screen.width / 4, 5.15f * Screen.height / 7, Screen.width / 2, Screen.height / 12), achievementsTexture)) {
			if (Social.localUser.authenticated) {
				Social.ShowAchievementsUI();
			} else {
				Social.localUser.Authenticate ((bool success) => {
					if (success) {	
						Social.ShowAchievementsUI();
					}
				});
			}
			
		}

		//SOUND BUTTON 
		if (GUI.Button (new Rect (15, Screen.height - 15 - Screen.height / 12, Screen.height / 12, Screen.height / 12), volumeTexture)) {
			// 1 means sound on and 0 off. The value is saved at once so it survives restarts.
			if (volume == 1) {
				volumeTexture = volOffTexture;
				volume = 0;
			} else {
				volumeTexture = volOnTexture;
				volume = 1;
			}
			//SAVE SOUND SETTINGS
			PlayerPrefs.SetInt("volume",volume);
		}
	}
	
	
}
