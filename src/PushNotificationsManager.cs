// Stands in for the push notifications service. There is none here: each call is logged.
using UnityEngine;

public class PushNotificationsManager
{
	static PushNotificationsManager pushNotificationsManager;

	public static PushNotificationsManager getInstance() {
		if (pushNotificationsManager == null) {
			Debug.Log ("PushNotificationsManager start");
			pushNotificationsManager = new PushNotificationsManager();
		}
		return pushNotificationsManager;
	}

	public void RestartService() {
		Debug.Log ("PushNotificationsManager RestartService");
	}
}
