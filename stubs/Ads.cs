// Stand-ins for the four ad services that the game calls: AdMob through its demo script
// (GoogleMobileAdsDemoScript), Chartboost, Heyzap and Unity Ads. Not the services: there is no network
// here, and each call only adds one line to the engine stand-in's log.
using UnityEngine;

/// <summary>Sits on the object named "Admob"; instance is the one that woke last.</summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public static GoogleMobileAdsDemoScript instance;
	bool interstitialLoaded;

	void Awake () {
		instance = this;
	}

	public void RequestInterstitial () {
		interstitialLoaded = true;
		Engine.Log("AdMob.RequestInterstitial");
	}

	/// <summary>Shows only an interstitial that was requested, once.</summary>
	public void ShowInterstitial () {
		if (interstitialLoaded) {
			interstitialLoaded = false;
			Engine.Log("AdMob.ShowInterstitial");
		}
	}

	public void RequestNativeExpressAdView () {
		Engine.Log("AdMob.RequestNativeExpressAdView");
	}

	public void ShowNativeExpressAdView () {
		Engine.Log("AdMob.ShowNativeExpressAdView");
	}

	public void HideNativeExpressAdView () {
		Engine.Log("AdMob.HideNativeExpressAdView");
	}
}

namespace ChartboostSDK {
	public enum CBLocation { Default }

	public static class Chartboost {
		public static void cacheInterstitial (CBLocation location) {
			Engine.Log("Chartboost.cacheInterstitial " + location);
		}

		public static void showInterstitial (CBLocation location) {
			Engine.Log("Chartboost.showInterstitial " + location);
		}
	}
}

namespace Heyzap {
	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;

		public static void start (string publisherId, int options) {
			Engine.Log("HeyzapAds.start");
		}
	}

	public static class HZVideoAd {
		/// <summary>No video is ever ready here; only a test sets this.</summary>
		public static bool available;

		public static bool isAvailable () {
			return available;
		}

		public static void show () {
			Engine.Log("HZVideoAd.show");
		}
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static void Initialize (string gameId, bool testMode) {
			Engine.Log("Advertisement.Initialize");
		}

		public static void Show () {
			Engine.Log("Advertisement.Show");
		}
	}
}
