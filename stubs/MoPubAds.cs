// Stand-in for the MoPub ads SDK: no network. Each call prints what would be loaded, shown or hidden.
using UnityEngine;

public static class MoPubAds {
	public static string _interstitialOnSelectionId = "interstitial-on-selection";
	public static string _interstitialOnGpEndId = "interstitial-on-gameplay-end";

	public static void hideBanner() {
		Debug.Log("Ad: hide the banner");
	}

	public static void showBanner() {
		Debug.Log("Ad: show the banner");
	}

	public static void loadAd(string adUnitId) {
		Debug.Log("Ad: load " + adUnitId);
	}

	public static void showAd(string adUnitId) {
		Debug.Log("Ad: show " + adUnitId);
	}
}
