/*
 * Initializes the ad SDKs on Awake, keeps this object across scene loads as the static instance,
 * and lets callers schedule a delayed MoPub interstitial re-request.
 */
using UnityEngine;

public class AdHelper : MonoBehaviour {

	public static AdHelper instance;

	void Awake(){
		AdManager.Init ();
		AdColonyManager.Init ();
		AdManager.LoadInterstitialAdMob1 ();
		DontDestroyOnLoad (this.gameObject);
		instance = this;

	}

	public void RequestAgain() {
		Invoke ("Req", 30.0f);
	}

	void Req(){
		// Cancels every other pending Req, so several RequestAgain calls made within 30 seconds
		// produce one request batch.
		CancelInvoke ("Req");
		MoPubUniversal.RequestInterstitial (AdManager._interstitialEntryAdUnitId);
		MoPubUniversal.RequestInterstitial (AdManager._interstitialInGameAdUnitId);
		MoPubUniversal.RequestVideoInterstitial (AdManager._interstitialVideoAdUnitId);
	}


	public void ShowAd () {
	}

}
