// Stands in for the Google Mobile Ads banner and interstitial of the Freemium build. No ad is
// loaded or shown here: each call is logged, and the banner takes no height.
using UnityEngine;

public class GoogleMobileAdsCustom
{
	static GoogleMobileAdsCustom googleMobileAdsCustom;

	public static GoogleMobileAdsCustom getInstance() {
		if (googleMobileAdsCustom == null) {
			googleMobileAdsCustom = new GoogleMobileAdsCustom();
		}
		return googleMobileAdsCustom;
	}

	public void RequestBanner() {
		Debug.Log ("GoogleMobileAdsCustom RequestBanner");
	}

	public void RequestInterstitial() {
		Debug.Log ("GoogleMobileAdsCustom RequestInterstitial");
	}

	public void ShowInterstitial() {
		Debug.Log ("GoogleMobileAdsCustom ShowInterstitial");
	}

	public void CheckIsLoad() {
		Debug.Log ("GoogleMobileAdsCustom CheckIsLoad");
	}

	public void CleanAll() {
		Debug.Log ("GoogleMobileAdsCustom CleanAll");
	}

	public float GetHeightSmartBanner() {
		Debug.Log ("GoogleMobileAdsCustom GetHeightSmartBanner");
		return 0;
	}
}
