// Stand-in for the AdMob plugin: one banner at a time, shown and removed in print; no ad network.
using UnityEngine;

public class AdmobAd {
	public enum BannerAdType { Banner, MEDIUM_RECTANGLE }
	public enum AdLayout { Centre, Down }

	static AdmobAd instance = new AdmobAd ();
	// The banner shown, or null.
	public string banner;

	public static AdmobAd Instance () {
		return instance;
	}

	public void LoadBannerAd (BannerAdType adType, AdLayout layout) {
		banner = adType + " at " + layout;
		Debug.Log ("AdMob: banner " + banner);
	}

	public void DestroyBannerAd () {
		banner = null;
		Debug.Log ("AdMob: banner destroyed");
	}
}
