// Stand-in for the MoPub ads plug-in, not the plug-in itself: no ad is fetched or shown, each call
// prints one line with its ad id.
using System;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds {
	public static string _bannerAdUnitId = "banner";
	public static string _interstitialOnGpEndId = "interstitialOnGpEnd";
	public static string _interstitialOnSelectionId = "interstitialOnSelection";
	public static string _interstitialOnExit = "interstitialOnExit";

	public static void initBanner(string adUnitId, MoPubAdPosition position) {
		Console.WriteLine("MoPubAds.initBanner " + adUnitId + " " + position);
	}

	public static void loadAd(string adUnitId) {
		Console.WriteLine("MoPubAds.loadAd " + adUnitId);
	}

	public static void showAd(string adUnitId) {
		Console.WriteLine("MoPubAds.showAd " + adUnitId);
	}

	public static void showBanner() {
		Console.WriteLine("MoPubAds.showBanner " + _bannerAdUnitId);
	}

	public static void hideBanner() {
		Console.WriteLine("MoPubAds.hideBanner " + _bannerAdUnitId);
	}
}
