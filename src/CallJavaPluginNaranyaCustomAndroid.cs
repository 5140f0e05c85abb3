/*
 * Bridges the game to an Android Java store plugin that handles both subscriptions and in-app
 * items. A single component that survives scene loads is found or created by getInstance, and it
 * builds a Java connector object lazily. Each public request calls checkInstance and then invokes
 * the Java method of the same name, passing an empty string, a raw id or a small JSON string.
 * Results come back as strings to the private appUnity handlers. These parse the strings with
 * Boomlagoon.JSON, update StoreController's item list and current purchase, send records to the
 * server through StoreController, and report a status to the StoreInterface listener. The static
 * sku and the storeInterface field link a request to its handler, and any later request overwrites
 * them.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using Boomlagoon.JSON;

/// <summary>
/// Only getInstance fills the static instance field, and it finds the component by GameObject name,
/// so the prefab, the scene object and the lookup must all use that same name.
/// </summary>
public class CallJavaPluginNaranyaCustomAndroid : MonoBehaviour {
	/// <summary>
	/// Cached singleton set on the first getInstance call. Awake does not set it, so it stays null
	/// until some caller asks for the instance.
	/// </summary>
	static CallJavaPluginNaranyaCustomAndroid callJavaPluginNaranyaCustomAndroid;

	/// <summary>
	/// Read once, when the component is constructed, so later changes to ModeDebug do not turn
	/// these logs on or off. RestorePurchase reads the setting fresh instead.
	/// </summary>
	bool vdebug = SystemConfig.getInstance().ModeDebug;
	/// <summary>
	/// Connector to the Java plugin, created lazily by checkInstance. Every request path calls
	/// checkInstance first, so this field is non-null when javaClass.Call runs.
	/// </summary>
	AndroidJavaObject javaClass = null;
	/// <summary>
	/// Listener that receives status reports from the result handlers. Every handler checks it for
	/// null and then reports nothing, so a subscribe or cancel request made with a null listener
	/// goes silent.
	/// </summary>
	StoreInterface storeInterface;

	/// <summary>
	/// Item id echoed back to the listener in every status report. It is static, so each subscribe,
	/// cancel or GameCenter restore overwrites the value used by whichever result arrives next.
	/// </summary>
	public static string sku;

	// Use this for initialization
	void Awake () {
		// Builds the Java connector before the start request below, which checks again and finds
		// it already built.
		checkInstance ();
		unityAppStartStoreNaranya ();
		// Keeps this object, and with it the Java connector and the cached listener, alive across
		// scene loads.
		DontDestroyOnLoad(gameObject);
	}

	public static CallJavaPluginNaranyaCustomAndroid getInstance () {
		if (callJavaPluginNaranyaCustomAndroid == null) {
			// Looks up an existing object by its fixed name first, so a copy already placed in the
			// scene is reused instead of duplicated.
			GameObject gameObject = GameObject.Find ("GECallJavaPluginNaranyaCustomAndroid");

			if (gameObject == null) {
				// No object was found, so the prefab is loaded from Resources and renamed to
				// match, which lets later lookups by name find it.
				gameObject = Instantiate (Resources.Load ("Prefabs/General/GECallJavaPluginNaranyaCustomAndroid"), Vector3.zero, Quaternion.identity) as GameObject;
				gameObject.name = "GECallJavaPluginNaranyaCustomAndroid";
			}
			
			// Assumes the prefab carries this component. The cached reference then skips the name
			// search on every later call.
			callJavaPluginNaranyaCustomAndroid = gameObject.GetComponent<CallJavaPluginNaranyaCustomAndroid>();
		}
		return callJavaPluginNaranyaCustomAndroid;
	}
		
	void Start() {
		// Runs after Awake has started the store, and asks StoreController to check pending
		// purchases before it restores transactions.
		StoreController.getInstance ().CheckPendingPurchases ();
		StoreController.getInstance ().RestoreTransactions ();
	}

	// Check Instance Java
	private void checkInstance() {
		// Builds the connector once. It passes the current Unity activity, read from the static
		// currentActivity field of UnityPlayer, to the Java class constructor.
		if (javaClass == null) {
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"); //Get Activity of Unity 
			AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject> ("currentActivity");

			javaClass = new AndroidJavaObject ("com.melrivex.pluging_naranya.ActivityUnityConector", activity);
		}
	}


	//--------------------------------
	//------- Service Subscription - Naranya ----------
	//--------------------------------

	// Llama este metodo despues de llamar a la funcion de Java : unityAppListServicesStoreNaranya
	private void appUnityListServicesStoreNaranya(string data) 
	{
		// Handles the service list by logging it and nothing more, so StoreController and the
		// listener see no change.
		if (vdebug) Debug.Log ("On appUnityListServicesStoreNaranya data message: " + data);
	}

	// Llama este metodo despues de llamar a la funcion de Java : unityAppInfoItemStoreNaranya
	private void appUnityInfoItemStoreNaranya(string data) 
	{
		if (vdebug) Debug.Log ("On appUnityInfoItemStoreNaranya data message: " + data);
	}


	// Llama este metodo despues de llamar a la funcion de Java : unityAppGetIdSubscriptionAndStatus
	private void appUnityGetIdSubscriptionAndStatus(string data) 
	{
		// Only logs the subscription id and status. The listener set by
		// unityAppGetIdSubscriptionAndStatus receives no report from here.
		if (vdebug) Debug.Log ("On appUnityGetIdSubscriptionAndStatus data message: " + data);	
	}

	// Llama este metodo despues de llamar a la funcion de Java : unityAppInfoItemSubscriptionStoreNaranya
	private void appUnityInfoItemSubscriptionStoreNaranya(string data) 
	{
		if (vdebug) Debug.Log ("On appUnityInfoItemSubscriptionStoreNaranya data message: " + data);


		// The plugin sends the literal string "error" instead of JSON on failure, so this check
		// must come before the parse below.
		if (data.Equals ("error")) {
			if (storeInterface != null) {
				storeInterface.RequestStoreController (StoreController.operationCodeRequest.StatusSubscriptionItem, StoreController.statusCodeRequest.HandleonPurchaseFailed, sku);
			}
		} else {
			
			// Local record, unlike the purchase handlers, which build StoreController's shared
			// objectPurchaseItem.
			ObjectPurchase objectPurchaseItem = new ObjectPurchase ();

			// Sets the platform label only on Android and only for the four build targets checked.
			// The targets are compared against one enum value, so at most one branch matches, and
			// otherwise Platform keeps the ObjectPurchase default.
			if (Application.platform == RuntimePlatform.Android) {
				if (SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Naranya) {
					objectPurchaseItem.Platform = "naranya";
				}

				if (SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Claro) {
					objectPurchaseItem.Platform = "claro";
				}

				if (SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Tigo) {
					objectPurchaseItem.Platform = "tigo";
				}

				if (SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Alcatel) {
					objectPurchaseItem.Platform = "alcatel";
				}


			}




			// Each key below is copied only when present, so a missing key leaves that field at
			// its default. This payload uses customer_id and service_id, while the in-app purchase
			// payload uses id_customer and sku.
			JSONObject o = JSONObject.Parse (data);

			if (o.GetValue ("customer_id") != null) {
				objectPurchaseItem.Id_customer = o.GetString ("customer_id").ToString ();
			}

			if (o.GetValue ("service_id") != null) {
				objectPurchaseItem.Sku = o.GetString ("service_id").ToString ();
			}

			if (o.GetValue ("subscription_id") != null) {
				objectPurchaseItem.Id_subscription = o.GetString ("subscription_id").ToString ();
			}

			if (o.GetValue ("first_charge") != null) {
				objectPurchaseItem.First_charge_subscription = o.GetString ("first_charge").ToString ();
			}

			if (o.GetValue ("last_charge") != null) {
				objectPurchaseItem.Last_charge_subscription = o.GetString ("last_charge").ToString ();
			}

			if (o.GetValue ("next_charge") != null) {
				objectPurchaseItem.Next_charge_subscription = o.GetString ("next_charge").ToString ();
			}

			// Four status values count as an active subscription. For example, "pending_renewal"
			// sets IsSubcription, while "expired" or a missing status leaves it false and sends
			// the flow down the expire branch.
			if (o.GetValue ("status") != null) {
				if (o.GetString ("status").Equals ("active") || 
					o.GetString ("status").Equals ("successful_renewal") || 
					o.GetString ("status").Equals ("pending_renewal") || 
					o.GetString ("status").Equals ("pending")) {
					
					objectPurchaseItem.IsSubcription = true;
				}
			}

			// Only the exact status "pending" raises the pending-send flag. Any other status, or
			// no status at all, clears it, so every successful parse overwrites the flag.
			if (o.GetValue ("status") != null && o.GetString ("status").Equals ("pending")) {
				PlayerController.getInstance ().dataSystem.userManager.PendingPurchaseSendServer = true;
			} else {
				PlayerController.getInstance ().dataSystem.userManager.PendingPurchaseSendServer = false;
			}

			// Marks the item owned and sends the renewal charge dates to the server before it
			// reports completion.
			if (objectPurchaseItem.IsSubcription) {
				StoreController.getInstance ().SetPurchasedItem (objectPurchaseItem.Sku);
				StoreController.getInstance ().SendRenewSubscriptionNaranyaServer (objectPurchaseItem.Id_subscription, objectPurchaseItem.Id_customer, objectPurchaseItem.First_charge_subscription, objectPurchaseItem.Last_charge_subscription, objectPurchaseItem.Next_charge_subscription);

				if (storeInterface != null) {
					storeInterface.RequestStoreController (StoreController.operationCodeRequest.StatusSubscriptionItem, StoreController.statusCodeRequest.HandleonPurchaseComplete, sku);
				}
			} else {
				// Not active, so the subscription is removed locally by its parsed service_id and
				// a cancel is sent with the parsed customer id. The listener still receives the
				// static sku, not the parsed service_id.
				StoreController.getInstance ().CancelSubscriptionItemStore (objectPurchaseItem.Sku);
				StoreController.getInstance ().SendCancelSubscriptionNaranyaServer (objectPurchaseItem.Id_customer);

				if (storeInterface != null) {
					storeInterface.RequestStoreController (StoreController.operationCodeRequest.StatusSubscriptionItem, StoreController.statusCodeRequest.HandleonPurchaseSubscriptionExpire, sku);
				}

			}



		}
			
	}

	// Llama este metodo despues de llamar a la funcion de Java : unityAppSubscribeStoreNaranya
	private void appUnitySubscribeStoreNaranya(string data) 
	{
		if (vdebug) Debug.Log ("On appUnitySubscribeStoreNaranya data message: " + data);

		// The plain strings "cancel" and "error" are tested before any parse, because they are not
		// JSON.
		if (data.Equals ("cancel")) {
			if (storeInterface != null) {
				storeInterface.RequestStoreController (StoreController.operationCodeRequest.PurchaseItem, StoreController.statusCodeRequest.HandleonPurchaseCancelled, sku);
			}
		} else if (data.Equals ("error")) {
			if (storeInterface != null) {
				storeInterface.RequestStoreController (StoreController.operationCodeRequest.PurchaseItem, StoreController.statusCodeRequest.HandleonPurchaseFailed, sku);
			}
		} else {
			
			// Completion is reported to the listener before the purchase record is built and
			// saved.
			if (storeInterface != null) {
				storeInterface.RequestStoreController (StoreController.operationCodeRequest.PurchaseItem, StoreController.statusCodeRequest.HandleonPurchaseComplete, sku);
			}


			// Replaces StoreController's shared current purchase, so any object it held before is
			// no longer referenced there.
			StoreController.getInstance ().objectPurchaseItem = new ObjectPurchase ();

			if (Application.platform == RuntimePlatform.Android) {
				if (SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Naranya) {
					StoreController.getInstance ().objectPurchaseItem.Platform = "naranya";
				}

				if (SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Claro) {
					StoreController.getInstance ().objectPurchaseItem.Platform = "claro";
				}

				if (SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Tigo) {
					StoreController.getInstance ().objectPurchaseItem.Platform = "tigo";
				}

				if (SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Alcatel) {
					StoreController.getInstance ().objectPurchaseItem.Platform = "alcatel";

				}


			}




			// Reads the same subscription keys as the status handler, but writes them straight
			// into the shared purchase.
			JSONObject o = JSONObject.Parse (data);

			if (o.GetValue ("customer_id") != null) {
				StoreController.getInstance ().objectPurchaseItem.Id_customer = o.GetString ("customer_id").ToString ();
			}

			if (o.GetValue ("service_id") != null) {
				StoreController.getInstance ().objectPurchaseItem.Sku = o.GetString ("service_id").ToString ();
			}

			if (o.GetValue ("subscription_id") != null) {
				StoreController.getInstance ().objectPurchaseItem.Id_subscription = o.GetString ("subscription_id").ToString ();
			}

			if (o.GetValue ("first_charge") != null) {
				StoreController.getInstance ().objectPurchaseItem.First_charge_subscription = o.GetString ("first_charge").ToString ();
			}

			if (o.GetValue ("last_charge") != null) {
				StoreController.getInstance ().objectPurchaseItem.Last_charge_subscription = o.GetString ("last_charge").ToString ();
			}

			if (o.GetValue ("next_charge") != null) {
				StoreController.getInstance ().objectPurchaseItem.Next_charge_subscription = o.GetString ("next_charge").ToString ();
			}

			// A successful subscribe is treated as active without checking any status field.
			StoreController.getInstance ().objectPurchaseItem.IsSubcription = true;
			// Sku must be filled from service_id before this call. If the key was missing, the
			// ObjectPurchase default Sku is passed.
			StoreController.getInstance ().SetPurchasedItem (StoreController.getInstance ().objectPurchaseItem.Sku);
			// Receipt is left empty, and the user's email and access token from PlayerController
			// identify the buyer to the server.
			StoreController.getInstance ().objectPurchaseItem.Receipt = string.Empty;
			StoreController.getInstance ().objectPurchaseItem.User_email = PlayerController.getInstance ().dataSystem.userManager.Email;
			StoreController.getInstance ().objectPurchaseItem.User_access_token = PlayerController.getInstance ().dataSystem._access_token;
			// Saves the record first and then asks StoreController to send its pending purchases.
			StoreController.getInstance ().SavePurchaseItemServer (StoreController.getInstance ().objectPurchaseItem);
			StoreController.getInstance ().SendPendingPurchaseItem ();

		}

	}

	// Llama este metodo despues de llamar a la funcion de Java : unityAppCancelSubscriptionStoreNaranya
	private void appUnityCancelSubscriptionStoreNaranya(string data) 
	{
		if (vdebug) Debug.Log ("On appUnityCancelSubscriptionStoreNaranya data message: " + data);

		// A failed cancel reports failure and leaves the local subscription state unchanged.
		if (data.Equals ("error")) {
			if (storeInterface != null) {
				storeInterface.RequestStoreController (StoreController.operationCodeRequest.CancelSubscriptionItem, StoreController.statusCodeRequest.HandleonPurchaseFailed, sku);
			}
		} else {
			if (storeInterface != null) {
				storeInterface.RequestStoreController (StoreController.operationCodeRequest.CancelSubscriptionItem, StoreController.statusCodeRequest.HandleonPurchaseComplete, sku);
			}

			// Reports completion before parsing, so the listener hears of success even if the keys
			// below are missing.
			JSONObject o = JSONObject.Parse (data);


			// Defaults to an empty string, so a missing service_id still calls
			// CancelSubscriptionItemStore, with string.Empty.
			string sku_cancel = string.Empty;
			if (o.GetValue ("service_id") != null) {
				sku_cancel = o.GetString ("service_id").ToString ();
			}
			StoreController.getInstance ().CancelSubscriptionItemStore (sku_cancel);



			// A missing customer_id likewise sends the server cancel with an empty string.
			string id_customer = string.Empty;
			if (o.GetValue ("customer_id") != null) {
				id_customer = o.GetString ("customer_id").ToString ();
			}
			StoreController.getInstance ().SendCancelSubscriptionNaranyaServer (id_customer);

		}

	}

	// Llama este metodo despues de llamar a la funcion de Java : unityAppVerifySubscriptionStoreNaranya
	private void appUnityVerifySubscriptionStoreNaranya(string data) 
	{
		// Only logs. Unlike the status handler, it changes no purchase state and reports nothing
		// to the listener.
		if (vdebug) Debug.Log ("On appUnityVerifySubscriptionStoreNaranya data message: " + data);
	}

	//--------------------------------
	//------- Service In App - Naranya ----------
	//--------------------------------

	// Llama este metodo despues de llamar a la funcion de Java : unityAppListItemsInAppStoreNaranya
	private void appUnityListItemsInAppStoreNaranya(string data) 
	{
		if (vdebug) Debug.Log ("On appUnityListItemsInAppStoreNaranya data message: " + data);

		// Clears the catalog first, so the list reflects only this response. An empty array leaves
		// it empty, and purchase flags merged earlier are lost.
		StoreController.getInstance ().myListItemStore.Clear ();

		// Expects a JSON array of item objects. Each entry becomes a new ObjectItemStore whose
		// fields are copied only for keys that are present.
		JSONArray jsonM = JSONArray.Parse (data);
		for (int i = 0; i < jsonM.Length; i++) {
			JSONObject o = jsonM [i].Obj;

			ObjectItemStore objectItemStore = new ObjectItemStore ();

			if (o.GetValue ("sku") != null) {
				objectItemStore.Sku = o.GetString ("sku").ToString ();
			}

			if (o.GetValue ("id_item") != null) {
				objectItemStore.IdItem = o.GetString ("id_item").ToString ();
			}

			if (o.GetValue ("name") != null) {
				objectItemStore.Name = o.GetString ("name").ToString ();
			}

			if (o.GetValue ("description") != null) {
				objectItemStore.Description = o.GetString ("description").ToString ();
			}

			if (o.GetValue ("ispurchased") != null) {
				objectItemStore.IsPurchased = o.GetBoolean ("ispurchased");
			}
				
			if (o.GetValue ("local_price") != null) {
				objectItemStore.Price = o.GetString ("local_price").ToString ();
			}

			// Type 0 maps to consumable and any other number to non-consumable. For example, 1 or
			// 2 both give InApp_Non_Consumable. A missing type leaves the default.
			if (o.GetValue ("type") != null) {
				if ((int)o.GetNumber ("type") == 0) {
					// Type Consumible
					objectItemStore.TypeItemStore = ObjectItemStore.typeItemStore.InApp_Consumable;
				} else {
					// Type NoConsumable
					objectItemStore.TypeItemStore = ObjectItemStore.typeItemStore.InApp_Non_Consumable;
				}
			}



			// Entries are appended in array order with no check for duplicates.
			StoreController.getInstance ().myListItemStore.Add (objectItemStore);

		}

	}



	// Llama este metodo despues de llamar a la funcion de Java : unityAppListItemsInAppNonConsumablePurchaseStoreNaranya
	private void appUnityListItemsInAppNonConsumablePurchaseStoreNaranya(string data) 
	{
		if (vdebug) Debug.Log ("On appUnityListItemsInAppNonConsumablePurchaseStoreNaranya data message: " + data);

		// Merges owned non-consumables into the existing catalog instead of clearing it. Running
		// the catalog request afterwards clears these flags again.
		JSONArray jsonM = JSONArray.Parse (data);
		for (int i = 0; i < jsonM.Length; i++) {
			// Reset for each returned purchase and set when any catalog entry matches it.
			bool isbuy = false;

			JSONObject o = jsonM [i].Obj;

			// Compares the catalog's IdItem with this entry's id_item and marks every match as
			// purchased, so duplicate catalog entries are all flagged.
			foreach (ObjectItemStore response in StoreController.getInstance ().myListItemStore) {
				if (response.IdItem.Equals (o.GetString ("id_item"))) {
					response.IsPurchased = true;
					isbuy = true;
				}
			}

			// A purchase with no catalog match is added as a new item, built from the same keys as
			// the catalog handler.
			if (!isbuy) {
				ObjectItemStore objectItemStore = new ObjectItemStore ();

				if (o.GetValue ("sku") != null) {
					objectItemStore.Sku = o.GetString ("sku").ToString ();
				}

				if (o.GetValue ("id_item") != null) {
					objectItemStore.IdItem = o.GetString ("id_item").ToString ();
				}

				if (o.GetValue ("name") != null) {
					objectItemStore.Name = o.GetString ("name").ToString ();
				}

				if (o.GetValue ("description") != null) {
					objectItemStore.Description = o.GetString ("description").ToString ();
				}

				if (o.GetValue ("ispurchased") != null) {
					objectItemStore.IsPurchased = o.GetBoolean ("ispurchased");
				}

				if (o.GetValue ("local_price") != null) {
					objectItemStore.Price = o.GetString ("local_price").ToString ();
				}

				if (o.GetValue ("type") != null) {
					if ((int)o.GetNumber ("type") == 0) {
						// Type Consumible
						objectItemStore.TypeItemStore = ObjectItemStore.typeItemStore.InApp_Consumable;
					} else {
						// Type NoConsumable
						objectItemStore.TypeItemStore = ObjectItemStore.typeItemStore.InApp_Non_Consumable;
					}
				}

				// The appended item takes its IsPurchased value from the payload's ispurchased key
				// and is not forced to true here.
				StoreController.getInstance ().myListItemStore.Add (objectItemStore);
			}

		}


	}
		
	// Llama este metodo despues de llamar a la funcion de Java : unityAppPurchaseItemInAppStoreNaranya
	private void appUnityPurchaseItemInAppStoreNaranya(string data) 
	{
		if (vdebug) Debug.Log ("On appUnityPurchaseItemInAppStoreNaranya data message: " + data);


		// A cancel arrives as a plain string, so the method returns before the JSON parse.
		if (data.Equals ("cancel")) {
			if (storeInterface != null) {
				storeInterface.RequestStoreController (StoreController.operationCodeRequest.PurchaseItem, StoreController.statusCodeRequest.HandleonPurchaseCancelled, sku);
			}
			return;
		}

		JSONObject o = JSONObject.Parse(data);

		// Only the exact status "failed" counts as failure. Any other status value is treated as a
		// completed purchase.
		if (o.GetString("status").Equals("failed")) {
			if (storeInterface != null) {
				storeInterface.RequestStoreController (StoreController.operationCodeRequest.PurchaseItem, StoreController.statusCodeRequest.HandleonPurchaseFailed, sku);
			}
		} else {
			if (storeInterface != null) {
				// The listener receives the static sku, as last set by a subscribe, cancel or
				// GameCenter restore call, because the in-app purchase request does not set it.
				storeInterface.RequestStoreController (StoreController.operationCodeRequest.PurchaseItem, StoreController.statusCodeRequest.HandleonPurchaseComplete, sku);
			}

			// Builds a fresh shared purchase, as the subscribe handler does, but leaves
			// IsSubcription at its default.
			StoreController.getInstance ().objectPurchaseItem  = new ObjectPurchase ();

			if (Application.platform == RuntimePlatform.Android) {
				if (SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Naranya) {
					StoreController.getInstance ().objectPurchaseItem.Platform = "naranya";
				}

				if (SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Claro) {
					StoreController.getInstance ().objectPurchaseItem.Platform = "claro";
				}

				if (SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Tigo) {
					StoreController.getInstance ().objectPurchaseItem.Platform = "tigo";
				}

				if (SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Alcatel) {
					StoreController.getInstance ().objectPurchaseItem.Platform = "alcatel";
				}


			}

			// In-app payload keys differ from the subscription keys: id_customer, sku, id_checkout
			// and id_trx.
			if (o.GetValue("id_customer") != null) {
				StoreController.getInstance ().objectPurchaseItem.Id_customer = o.GetString ("id_customer").ToString ();
			}

			if (o.GetValue("sku") != null) {
				StoreController.getInstance ().objectPurchaseItem.Sku = o.GetString ("sku").ToString ();
			}

			if (o.GetValue("id_checkout") != null) {
				StoreController.getInstance ().objectPurchaseItem.Id_checkout = o.GetString ("id_checkout").ToString ();
			}

			if (o.GetValue("id_trx") != null) {
				StoreController.getInstance ().objectPurchaseItem.Id_trx = o.GetString ("id_trx").ToString ();
			}
				
			// Marks the parsed sku as owned, then fills the buyer fields and saves, in the same
			// order as the subscribe path.
			StoreController.getInstance ().SetPurchasedItem (StoreController.getInstance ().objectPurchaseItem.Sku);
			StoreController.getInstance ().objectPurchaseItem.Receipt = string.Empty;
			StoreController.getInstance ().objectPurchaseItem.User_email = PlayerController.getInstance ().dataSystem.userManager.Email;
			StoreController.getInstance ().objectPurchaseItem.User_access_token = PlayerController.getInstance ().dataSystem._access_token;
			StoreController.getInstance ().SavePurchaseItemServer (StoreController.getInstance ().objectPurchaseItem);
			StoreController.getInstance ().SendPendingPurchaseItem ();

		}

	}

    //--------------------------------
    //---------- Funciones de Java - Importante --------
    //--------------------------------
    // 1
    private void unityAppStartStoreNaranya() {
		// Called from Awake, so the Java store starts as soon as the component exists. The Java
		// call receives an empty string as its only argument.
		if (vdebug) Debug.Log ("BeforeCalling Java Function : unityAppStartStoreNaranya ");

		checkInstance();

		//.Call metodo de java 
		javaClass.Call("unityAppStartStoreNaranya", new object[] {string.Empty});

		if (vdebug) Debug.Log ("This is After Calling Java Function: unityAppStartStoreNaranya");
	}
		
	//--------------------------------
	//---------- Service Subscription - Naranya --------
	//--------------------------------
	// 2
	public void unityAppListServicesStoreNaranya() {
		// Requests the service list. Its handler only logs the result.
		if (vdebug) Debug.Log ("BeforeCalling Java Function : unityAppListServicesStoreNaranya ");

		checkInstance();

		//.Call metodo de java 
		javaClass.Call("unityAppListServicesStoreNaranya", new object[] {string.Empty});

		if (vdebug) Debug.Log ("This is After Calling Java Function: unityAppListServicesStoreNaranya");
	}

	// 3
	public void unityAppVerifySubscriptionStoreNaranya(string id_service, StoreInterface storeInterfaceAux) {

		// The listener is replaced only when one is given, so a null argument, as RestorePurchase
		// passes, keeps the previous listener. The sku is not touched here.
		if (storeInterfaceAux != null) {
			storeInterface = storeInterfaceAux;
		}

		if (vdebug) Debug.Log ("BeforeCalling Java Function : unityAppVerifySubscriptionStoreNaranya ");
		checkInstance();
		javaClass.Call("unityAppVerifySubscriptionStoreNaranya", new object[] { id_service });
		if (vdebug) Debug.Log ("This is After Calling Java Function: unityAppVerifySubscriptionStoreNaranya");
	}

	// 4
	public void unityAppInfoItemStoreNaranya(string item) {
		// Passes the item id unchanged as the only argument. Its handler only logs the result.
		if (vdebug) Debug.Log ("BeforeCalling Java Function : unityAppInfoItemStoreNaranya ");
		checkInstance();
		javaClass.Call("unityAppInfoItemStoreNaranya", new object[] { item });
		if (vdebug) Debug.Log ("This is After Calling Java Function: unityAppInfoItemStoreNaranya");
	}

	// 5
	public void unityAppGetIdSubscriptionAndStatus(string id_service, StoreInterface storeInterfaceAux) {

		// Follows the same keep-if-null rule for the listener as the verify request.
		if (storeInterfaceAux != null) {
			storeInterface = storeInterfaceAux;
		}

		if (vdebug) Debug.Log ("BeforeCalling Java Function : unityAppGetIdSubscriptionAndStatus ");
		checkInstance();
		javaClass.Call("unityAppGetIdSubscriptionAndStatus", new object[] { id_service });
		if (vdebug) Debug.Log ("This is After Calling Java Function: unityAppGetIdSubscriptionAndStatus");

	}

	// 6
	public void unityAppInfoItemSubscriptionStoreNaranya(string id_service, string id_subscription, StoreInterface storeInterfaceAux) {

		// Its result handler may mark the subscription owned or cancelled and send renew or cancel
		// calls to the server.
		if (storeInterfaceAux != null) {
			storeInterface = storeInterfaceAux;
		}
			
		if (vdebug) Debug.Log ("BeforeCalling Java Function : unityAppInfoItemSubscriptionStoreNaranya ");
		// Sends both ids as one JSON string under the keys id_service and id_subscription.
		JSONObject jsonM = new JSONObject();
		jsonM.Add("id_service", id_service);
		jsonM.Add("id_subscription", id_subscription);
		checkInstance();
		javaClass.Call("unityAppInfoItemSubscriptionStoreNaranya", new object[] { jsonM.ToString() });
		if (vdebug) Debug.Log ("This is After Calling Java Function: unityAppInfoItemSubscriptionStoreNaranya");


	}

	// 7
	public void unityAppSubscribeStoreNaranya(string id_service, string keyword, string media, StoreInterface storeInterfaceAux) {
		// Sets sku and the listener unconditionally, even to null, because the subscribe handler
		// reports with both.
		sku = id_service;
		storeInterface = storeInterfaceAux;

		if (vdebug) Debug.Log ("BeforeCalling Java Function : unityAppSubscribeStoreNaranya ");

		checkInstance();

		// Sends a JSON string with the keys id_service, keyword and media.
		JSONObject jsonM = new JSONObject();
		jsonM.Add("id_service", id_service);
		jsonM.Add("keyword", keyword);
		jsonM.Add("media", media);

		javaClass.Call("unityAppSubscribeStoreNaranya", new object[] { jsonM.ToString() });

		if (vdebug) Debug.Log ("This is After Calling Java Function: unityAppSubscribeStoreNaranya");
	}

	// 8
	public void unityAppCancelSubscriptionStoreNaranya(string id_subscription, string id_service, string keyword, StoreInterface storeInterfaceAux) {

		// Overwrites sku and the listener just as the subscribe request does.
		sku = id_service;
		storeInterface = storeInterfaceAux;

		if (vdebug) Debug.Log ("BeforeCalling Java Function : unityAppCancelSubscriptionStoreNaranya ");

		checkInstance();

		// Sends only id_subscription and id_service in the JSON string.
		JSONObject jsonM = new JSONObject();
		jsonM.Add("id_subscription", id_subscription);
		jsonM.Add("id_service", id_service);

		javaClass.Call("unityAppCancelSubscriptionStoreNaranya", new object[] { jsonM.ToString() });

		if (vdebug) Debug.Log ("This is After Calling Java Function: unityAppCancelSubscriptionStoreNaranya");

	}

	//--------------------------------
	//---------- Service In App - Naranya --------
	//--------------------------------

	// 9
	public void unityAppListItemsInAppStoreNaranya() {
		// Its handler rebuilds StoreController's catalog from scratch.
		if (vdebug) Debug.Log ("BeforeCalling Java Function : unityAppListItemsInAppStoreNaranya ");
		checkInstance();
		javaClass.Call("unityAppListItemsInAppStoreNaranya", new object[] { string.Empty });
		if (vdebug) Debug.Log ("This is After Calling Java Function: unityAppListItemsInAppStoreNaranya");
	}



	// 10
	public void unityAppListItemsInAppNonConsumablePurchaseStoreNaranya() {
		// Its handler merges owned items into the existing catalog, so this call is meant to
		// follow the catalog request.
		if (vdebug) Debug.Log ("BeforeCalling Java Function : unityAppListItemsInAppNonConsumablePurchaseStoreNaranya ");
		checkInstance();
		javaClass.Call("unityAppListItemsInAppNonConsumablePurchaseStoreNaranya", new object[] { string.Empty });
		if (vdebug) Debug.Log ("This is After Calling Java Function: unityAppListItemsInAppNonConsumablePurchaseStoreNaranya");
	}

	// 11
	public void unityAppPurchaseItemInAppStoreNaranya(string item) {
		// Passes the item string unchanged and sets neither sku nor the listener.
		if (vdebug) Debug.Log ("BeforeCalling Java Function : unityAppPurchaseItemInAppStoreNaranya ");
		checkInstance();
		javaClass.Call("unityAppPurchaseItemInAppStoreNaranya", new object[] { item });
		if (vdebug) Debug.Log ("This is After Calling Java Function: unityAppPurchaseItemInAppStoreNaranya");
	}

	public void RestorePurchase()
	{
		// Reads ModeDebug live, unlike the cached vdebug field.
		if (SystemConfig.getInstance ().ModeDebug)
			Debug.Log ("CallJavaPluginNaranyaCustomAndroid RestorePurchase ");

		// In GameCenter mode, StoreController's configured subscription item becomes the sku and
		// is verified with a null listener, so the previous listener is kept. Otherwise the owned
		// non-consumables are fetched and merged into the catalog.
		if (SystemConfig.getInstance ().modeCompile == SystemConfig.ModeCompile.GameCenter) {
			sku = StoreController.getInstance ().itemSubscriptionNaranya;
			unityAppVerifySubscriptionStoreNaranya (sku, null);
		} else {
			unityAppListItemsInAppNonConsumablePurchaseStoreNaranya ();
		}



	}

		
}
