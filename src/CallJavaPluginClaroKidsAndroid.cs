// Stands in for the Claro Kids subscription plugin (a Java plugin on Android). There is no device
// here: each call is logged, and no subscription is ever made or reported active.
using UnityEngine;

public class CallJavaPluginClaroKidsAndroid
{
	static CallJavaPluginClaroKidsAndroid callJavaPluginClaroKidsAndroid;

	public static CallJavaPluginClaroKidsAndroid getInstance() {
		if (callJavaPluginClaroKidsAndroid == null) {
			Debug.Log ("CallJavaPluginClaroKidsAndroid start");
			callJavaPluginClaroKidsAndroid = new CallJavaPluginClaroKidsAndroid();
		}
		return callJavaPluginClaroKidsAndroid;
	}

	public void unityAppSubscribeStoreClaroKids(string sku, string phone, StoreInterface storeInterface) {
		Debug.Log ("CallJavaPluginClaroKidsAndroid unityAppSubscribeStoreClaroKids " + sku + " " + phone);
	}

	public void unityAppSubscribeWithPinStoreClaroKids(string sku, string phone, string pin, StoreInterface storeInterface) {
		Debug.Log ("CallJavaPluginClaroKidsAndroid unityAppSubscribeWithPinStoreClaroKids " + sku + " " + phone);
	}

	public void unityAppCancelSubscriptionStoreClaroKids(string item, string phone, StoreInterface storeInterface) {
		Debug.Log ("CallJavaPluginClaroKidsAndroid unityAppCancelSubscriptionStoreClaroKids " + item + " " + phone);
	}
}
