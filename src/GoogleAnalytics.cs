// Stands in for Google Analytics (sessions and events sent to the analytics service). There is no
// such service here: each call is logged and nothing is sent.
using UnityEngine;

public class GoogleAnalytics
{
	static GoogleAnalytics googleAnalytics;

	/// <summary>
	/// The tracker the callers use: sessions and events, logged.
	/// </summary>
	public class Tracker
	{
		public void TrackSession(bool start) {
			Debug.Log ("GoogleAnalytics TrackSession " + start);
		}

		public void TrackEvent(string category, string action, string label, long value) {
			Debug.Log ("GoogleAnalytics TrackEvent " + category + " " + action + " " + label + " " + value);
		}
	}

	//**********
	// ATTRIBUTES
	//**********

	public string appname = Application.productName;
	public string appversion;
	public string profileId;
	public Tracker analytics = new Tracker();

	public static GoogleAnalytics getInstance() {
		if (googleAnalytics == null) {
			googleAnalytics = new GoogleAnalytics();
		}
		return googleAnalytics;
	}

	/// <summary>
	/// The events' category: the app's name.
	/// </summary>
	public string GetCategory() {
		return appname;
	}
}
