// Stands in for the native (Android) store bridge of the operator builds (Naranya, Claro, Tigo,
// Alcatel). There is no device here: each call is logged, and no purchase is ever reported.
using UnityEngine;

public class NativeBridge
{
	static NativeBridge nativeBridge;

	public static NativeBridge getInstance() {
		if (nativeBridge == null) {
			Debug.Log ("NativeBridge start");
			nativeBridge = new NativeBridge();
		}
		return nativeBridge;
	}

	public void RestorePurchase() {
		Debug.Log ("NativeBridge RestorePurchase");
	}

	public void CheckSku(string sku, StoreInterface storeInterface) {
		Debug.Log ("NativeBridge CheckSku " + sku);
	}

	/// <summary>
	/// How many times the item was bought: always 0 here.
	/// </summary>
	public int IsPurchase(string sku) {
		Debug.Log ("NativeBridge IsPurchase " + sku);
		return 0;
	}
}
