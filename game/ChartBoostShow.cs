/*
 * Caches a Chartboost interstitial and requests a native Google ad on start, then shows both half
 * a second later through ShowAds.
 */
using UnityEngine;

public class ChartBoostShow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
		GoogleMobileAdsDemoScript.instance.RequestNativeExpressAdView ();
		Invoke ("ShowAds", 0.5f);
	}

	void ShowAds()
	{
		GoogleMobileAdsDemoScript.instance.ShowNativeExpressAdView ();
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);

	}
}
