/*
 * Loads a centred banner ad on start and destroys it when other code sets the static onPlay flag.
 */
using UnityEngine;

public class Ads : MonoBehaviour {
	bool firstTime;
	public static bool onPlay, gameOver;
	// Use this for initialization
	void Start () {
		 AdmobAd.Instance ().LoadBannerAd(AdmobAd.BannerAdType.Banner, AdmobAd.AdLayout.Centre);
		onPlay = false;
		gameOver = false;
	}
	
	void OnGUI () {
		GUI.skin.box.fontSize = Screen.height/35;
		if (onPlay) {
			Debug.Log (" DESTROY BANNER ");
			AdmobAd.Instance ().DestroyBannerAd ();
			// Reset so the banner is destroyed once per request, not on every GUI event.
			onPlay = false;
		}
	}
	void OnLeaveApplication(){
		Time.timeScale = 0;
	}
}
