// Stand-in for the ad networks' manager: no ad network is reached; each call writes the ad that
// it would show, and the rewarded video plays to its end at once.
using UnityEngine;

public class AdsManager {
	public static readonly AdsManager Instance = new AdsManager ();

	public void ShowSmartBannerAtTop () {
		Debug.Log ("Ad: smart banner at the top");
	}

	public void HideBanner () {
		Debug.Log ("Ad: banner hidden");
	}

	public void ShowInterstitial () {
		Debug.Log ("Ad: interstitial");
	}

	public void PauseAd_Unity_Heyzapp_admob_applovin_Startapp () {
		Debug.Log ("Ad: pause ad");
	}

	public void FailAd_Heyzapp_Admob_Unity_Applovin_Startapp () {
		Debug.Log ("Ad: level failed ad");
	}

	public void CompleteAd_Unity_Admob_Applovin_StartAppIntertitial () {
		Debug.Log ("Ad: level complete interstitial");
	}

	// The menu takes the reward for a video watched to its end.
	public void ShowRewardedUnityAppLovin () {
		Debug.Log ("Ad: rewarded video, watched to the end");
		MainMenu.instance.reward ();
	}
}
