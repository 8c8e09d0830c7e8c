// Stand-ins for the analytics service (GoogleAnalyticsV4) and the ad service (AlternateAdCall):
// nothing is sent and no ad is shown; each call only prints what it was asked.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {

	public void LogScreen (string title) {
		Debug.Log ("Analytics screen: " + title);
	}
}

public static class AlternateAdCall {

	public static void CallInterstitialAd (string placement) {
		Debug.Log ("Interstitial ad call: " + placement + " (no ad shown)");
	}
}
