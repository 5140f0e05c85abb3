/*
 * Wraps in-app purchasing behind one singleton that persists across scenes. On the AppleStore,
 * GooglePlay, SamsungApps and Amazon platforms it registers Unibill event handlers and initialises
 * the biller. It registers either one subscription or twenty-four non-consumable course products,
 * chosen by the compile mode; other platform values are routed to Android plugin or NativeBridge
 * singletons. A completed purchase becomes an ObjectPurchase, is saved to PlayerPrefs and is
 * posted to the web service. Request receives the reply and clears the saved record, or schedules
 * a resend after 60 seconds on a 500. CheckPendingPurchases, run from Start, reloads that record
 * so an unacknowledged purchase is resent after a restart.
 */
using UnityEngine;
using System.Collections.Generic;
using Unibill;

/// <summary>
/// Implements WebServiceInterface so it can pass itself to WebServiceController as the callback;
/// every server reply comes back through Request below.
/// </summary>
public class StoreController : MonoBehaviour, WebServiceInterface {
	/// <summary>
	/// First argument of StoreInterface.RequestStoreController, telling the listener which stage
	/// produced a report: PurchaseItem for biller events, and the two SendServer values for the
	/// result of posting the purchase to the web service.
	/// </summary>
	public enum operationCodeRequest
	{
		PurchaseItem=0,
		PurchaseItemSendServerOK=1,
		PurchaseItemSendServerInvalid=2,
		CancelSubscriptionItem=3,
		StatusSubscriptionItem=4

	};

	/// <summary>
	/// Second argument of StoreInterface.RequestStoreController, naming the biller event behind a
	/// report; every server-result report sent from Request carries HandleonPurchaseComplete,
	/// whatever the outcome.
	/// </summary>
	public enum statusCodeRequest
	{		
		HandleonPurchaseComplete=0,
		HandleonPurchaseCompleteEvent=1,
		HandleonPurchaseCancelled=2,
		HandleonPurchaseRefunded=3,
		HandleonPurchaseFailed=4,
		HandleonPurchaseDeferred=5,
		HandleonPurchaseRequestPin=6,
		HandleonPurchaseSubscriptionExpire=7,
		HandleonPurchaseCompleteEventRestore=8
			
	};
	
	
	
	/// <summary>
	/// Cache for getInstance; it stays null until the first call finds or creates the store object.
	/// </summary>
	private static StoreController storeController=null;
	
	/// <summary>
	/// Last state reported by the biller. Starting at CRITICAL_ERROR makes IsCanPurchase return
	/// false on the four store platforms until HandleonBillerReady has run.
	/// </summary>
	private UnibillState actualState=UnibillState.CRITICAL_ERROR;
	
	/// <summary>
	/// Product id registered as a subscription when the compile mode is GameCenter; any other mode
	/// registers the course products below instead.
	/// </summary>
	public string itemSubscription="torrinor_subscription_monthly";
	public string itemSubscriptionClaroKids="com.movile.torrinor.monthly.1";

	public string itemSubscriptionOrderMovistarLatm="GUID2";
	public string itemSubscriptionServiceMovistarLatm="futmx";
	public string itemSubscriptionLogDescriptionMovistarLatm="Membresía Premium Especial para Log";
	public string itemSubscriptionUsrDescriptionMovistarLatm="Membresía Premium";
	
	/// <summary>
	/// Media value passed, together with the start keyword, to the plugin subscribe call in
	/// PurchaseItem(string...).
	/// </summary>
	private string mediaSubscriptionNaranya="inapp";
	/// <summary>
	/// Service id sent to the plugin by CheckIsPurchaseSubscription when querying the state of a
	/// stored subscription.
	/// </summary>
	public string itemSubscriptionNaranya="YOUR_NARANYA_SERVICE_ID";
	/// <summary>
	/// Keywords for the plugin calls: the start keyword goes with PurchaseItem(string...), and the
	/// cancel keyword goes with CancelSubscription.
	/// </summary>
	public string keywordStartSubscriptionNaranya="JUEGA";
	public string keywordCancelSubscriptionNaranya="JUEGABAJA";


	/// <summary>
	/// Each course has one whole-course id and three subject ids, 24 in all. All of them are
	/// registered as non-consumables outside GameCenter mode, and GetIdPPD picks one from the
	/// current course and subject selection.
	/// </summary>
	public string itemPPD_Course1="ppd_course1_inapp2";
	public string itemPPD_Course1_Subject_English="ppd_course1_subject_english_inapp2";
	public string itemPPD_Course1_Subject_Language="ppd_course1_subject_language_inapp2";
	public string itemPPD_Course1_Subject_Maths="ppd_course1_subject_maths_inapp2";

	public string itemPPD_Course2="ppd_course2_inapp2";
	public string itemPPD_Course2_Subject_English="ppd_course2_subject_english_inapp2";
	public string itemPPD_Course2_Subject_Language="ppd_course2_subject_language_inapp2";
	public string itemPPD_Course2_Subject_Maths="ppd_course2_subject_maths_inapp2";

	public string itemPPD_Course3="ppd_course3_inapp2";
	public string itemPPD_Course3_Subject_English="ppd_course3_subject_english_inapp2";
	public string itemPPD_Course3_Subject_Language="ppd_course3_subject_language_inapp2";
	public string itemPPD_Course3_Subject_Maths="ppd_course3_subject_maths_inapp2";

	public string itemPPD_Course4="ppd_course4_inapp2";
	public string itemPPD_Course4_Subject_English="ppd_course4_subject_english_inapp2";
	public string itemPPD_Course4_Subject_Language="ppd_course4_subject_language_inapp2";
	public string itemPPD_Course4_Subject_Maths="ppd_course4_subject_maths_inapp2";

	public string itemPPD_Course5="ppd_course5_inapp2";
	public string itemPPD_Course5_Subject_English="ppd_course5_subject_english_inapp2";
	public string itemPPD_Course5_Subject_Language="ppd_course5_subject_language_inapp2";
	public string itemPPD_Course5_Subject_Maths="ppd_course5_subject_maths_inapp2";

	public string itemPPD_Course6="ppd_course6_inapp2";
	public string itemPPD_Course6_Subject_English="ppd_course6_subject_english_inapp2";
	public string itemPPD_Course6_Subject_Language="ppd_course6_subject_language_inapp2";
	public string itemPPD_Course6_Subject_Maths="ppd_course6_subject_maths_inapp2";

	/// <summary>
	/// Filled by HandleonBillerReady from the biller: the subscription list in GameCenter mode, the
	/// non-consumable list otherwise. CheckIsPurchasePPD fills the second one on demand if it is
	/// still null, because GetItemPPD searches it.
	/// </summary>
	public PurchasableItem[] myListPurchasableSubscriptionItem;
	public PurchasableItem[] myListPurchasableNotConsumablesItem;
	
	/// <summary>
	/// Receiver of outcome reports. Each PurchaseItem call overwrites it, so any biller event that
	/// arrives later is reported to the most recent caller; every use is null-checked.
	/// </summary>
	public StoreInterface storeInterface;
	
	/// <summary>
	/// The single pending purchase record. HandleonPurchaseCompleteEvent and LoadPurchaseItem
	/// replace it, and SendPendingPurchaseItem reads it, so only one unacknowledged purchase is
	/// held at a time.
	/// </summary>
	public ObjectPurchase objectPurchaseItem;
	
	/// <summary>
	/// Catalogue entries: SetPurchasedItem matches them by Sku, while CancelSubscriptionItemStore
	/// and GetPriceItem match them by IdItem.
	/// </summary>
	public List<ObjectItemStore> myListItemStore=new List<ObjectItemStore>();
	
	/***********************
	 * 
	 * 		Singleton methods
	 * */
	public static StoreController getInstance()
	{
		// Lookup order: the cached field, then a scene object named GEStorecontroller, then a
		// fresh instance of the prefab loaded from Resources.
		if (storeController == null)
		{
			GameObject storeGameObject = GameObject.Find("GEStorecontroller"); 
			if (storeGameObject == null) 
			{
				storeGameObject = Instantiate(Resources.Load("Prefabs/General/GEStorecontroller"), Vector3.zero, Quaternion.identity)as GameObject; 
				// Instantiate appends "(Clone)" to the object name; renaming it lets
				// GameObject.Find locate this same object on later lookups.
				storeGameObject.name="GEStorecontroller";
			}
			// If the found object has no StoreController component, the field stays null and the
			// next call searches again.
			storeController = storeGameObject.GetComponent<StoreController>(); 
		}	
		return storeController;
	}
	
	// The biller's events stay bound to the first store, so it lives as long as the app.
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	private void Start()
	{
		// Runs once, after Awake, so a purchase saved by SavePurchaseItemServer but never
		// acknowledged by the server is reloaded and resent on each launch.
		CheckPendingPurchases();	
	}
	
	/// <summary>
	/// Picks the billing backend from the build platform. The four store platforms use Unibill;
	/// otherwise GameCenter mode creates the plugin singletons; otherwise, for the four
	/// plugin-group values, only NativeBridge is created.
	/// </summary>
	public void InicializeStore() {
		if(SystemConfig.getInstance().ModeDebug) {			
			Debug.Log("StoreController InicializeStore "+Unibiller.Initialised);
		}	

		if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.AppleStore || 
		    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.GooglePlay || 
		    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.SamsungApps || 
		    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Amazon) {

			// Once the biller reports itself initialised, registration and initialisation are both
			// skipped. Handlers are added before Initialise so the ready event finds
			// HandleonBillerReady listening and actualState gets set.
			if(!Unibiller.Initialised)
			{
				Unibiller.onBillerReady += HandleonBillerReady;
				Unibiller.onPurchaseDeferred += HandleonPurchaseDeferred;
				Unibiller.onPurchaseFailed += HandleonPurchaseFailed;
				Unibiller.onPurchaseCompleteEvent += HandleonPurchaseCompleteEvent;
				Unibiller.onPurchaseComplete += HandleonPurchaseComplete;
				Unibiller.onPurchaseRefunded += HandleonPurchaseRefunded;
				Unibiller.onTransactionsRestored += HandleonTransactionsRestored;

				// The product set registered here must match the list HandleonBillerReady caches:
				// the subscription in GameCenter mode, the twenty-four non-consumables otherwise.
				if (SystemConfig.getInstance().modeCompile==SystemConfig.ModeCompile.GameCenter)
				{
					List<ProductDefinition> list = new List<ProductDefinition> () 					{
						new ProductDefinition(itemSubscription, PurchaseType.Subscription),					
					};
					Unibiller.Initialise(list);		
				}
				else
				{
					List<ProductDefinition> list = new List<ProductDefinition>() {
						new ProductDefinition(itemPPD_Course1, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course1_Subject_English, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course1_Subject_Language, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course1_Subject_Maths, PurchaseType.NonConsumable),
						
						new ProductDefinition(itemPPD_Course2, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course2_Subject_English, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course2_Subject_Language, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course2_Subject_Maths, PurchaseType.NonConsumable),
						
						new ProductDefinition(itemPPD_Course3, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course3_Subject_English, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course3_Subject_Language, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course3_Subject_Maths, PurchaseType.NonConsumable),
						
						new ProductDefinition(itemPPD_Course4, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course4_Subject_English, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course4_Subject_Language, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course4_Subject_Maths, PurchaseType.NonConsumable),
						
						new ProductDefinition(itemPPD_Course5, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course5_Subject_English, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course5_Subject_Language, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course5_Subject_Maths, PurchaseType.NonConsumable),
						
						new ProductDefinition(itemPPD_Course6, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course6_Subject_English, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course6_Subject_Language, PurchaseType.NonConsumable),
						new ProductDefinition(itemPPD_Course6_Subject_Maths, PurchaseType.NonConsumable),
					};
					Unibiller.Initialise(list);
				}
			}
		}
		else if (SystemConfig.getInstance().modeCompile==SystemConfig.ModeCompile.GameCenter) {
			if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Naranya ||
			    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Claro
			    || SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Tigo 
			    || SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Alcatel) {
				// getInstance is called to create the plugin singleton. RestoreTransactions then
				// dispatches to that plugin, but only on the first call ever, because of its
				// PlayerPrefs flag.
				CallJavaPluginNaranyaCustomAndroid.getInstance();
				RestoreTransactions();

			}
			
			if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.ClaroKids) {
				// The plugin is only created here; this platform gets no restore call.
				CallJavaPluginClaroKidsAndroid.getInstance();
			}
		} else if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Naranya ||
		           SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Claro || 
		           SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Tigo || 
		           SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Alcatel) {
			// Outside GameCenter mode the bridge singleton is created, and no restore is requested
			// from this method.
			NativeBridge.getInstance();
		}
	}
	
	/// <summary>
	/// Returns whether a purchase can start. The four store platforms depend on the last biller
	/// state; four other platform values return true without any check; any platform value not
	/// tested here returns false.
	/// </summary>
	public bool IsCanPurchase()
	{		
		if(SystemConfig.getInstance().ModeDebug) {			
			Debug.Log("StoreController IsCanPurchase");
		}	
		if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.AppleStore || 
		    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.GooglePlay || 
		    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.SamsungApps || 
		    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Amazon) {
			
			// SUCCESS and SUCCESS_WITH_ERRORS allow purchases. CRITICAL_ERROR, the initial value,
			// and any other state block them.
			if(actualState==UnibillState.SUCCESS)	{
				return true;	
			} else if(actualState==UnibillState.CRITICAL_ERROR) {
				return false;
			} else if(actualState==UnibillState.SUCCESS_WITH_ERRORS)	{
				return true;	
			} else	{
				return false;	
			}
		} 
		else if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Naranya ||
		         SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Claro) {
			return true;	
		}
		else if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.ClaroKids) {
			return true;	
		}
		else if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.MovistarLatm) {
			return true;	
		}

		else
		return false;
	}
	
	
	/// <summary>
	/// Requests a restore of earlier purchases at most once while the PlayerPrefs flag is unset.
	/// </summary>
	public void RestoreTransactions() {
		if(SystemConfig.getInstance().ModeDebug) {			
			Debug.Log("StoreController RestoreTransactions");
		}	
		// PlayerPrefs.GetInt returns 0 for a missing key. The flag is set to 1 before the restore
		// is dispatched, so it stays set whatever the restore's outcome, and later calls do
		// nothing.
		if(PlayerPrefs.GetInt("storecontroller_restore")==0)
		{
			PlayerPrefs.SetInt("storecontroller_restore", 1);
			if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.AppleStore ||
			    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.GooglePlay || 
			    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.SamsungApps || 
			    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Amazon)  {
				// Unibill reports the end of the restore through onTransactionsRestored, handled
				// by HandleonTransactionsRestored, which only logs it.
				Unibiller.restoreTransactions();
			} else if (SystemConfig.getInstance().modeCompile==SystemConfig.ModeCompile.GameCenter) {
				// Inside GameCenter mode the four plugin-group values restore through
				// CallJavaPluginNaranyaCustomAndroid; outside it they restore through
				// NativeBridge.
				if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Naranya
				    || SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Claro 
				    || SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Tigo 
				    || SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Alcatel)  {					

					CallJavaPluginNaranyaCustomAndroid.getInstance().RestorePurchase();
				}
			} else if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Naranya || 
			           SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Claro || 
			           SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Tigo || 
			           SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Alcatel) {
				NativeBridge.getInstance().RestorePurchase();
			}
		}
	}

	
	
	/// <summary>
	/// Acts only on the four store platforms; every other platform value returns without doing
	/// anything.
	/// </summary>
	public void ClearTransactions() {
		if(SystemConfig.getInstance().ModeDebug) {			
			Debug.Log("StoreController ClearTransactions");
		}	
		if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.AppleStore || 
		    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.GooglePlay || 
		    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.SamsungApps || 
		    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Amazon)  {
			Unibiller.clearTransactions();
		} 		
	}

	
	public PurchasableItem[] GetListSuscriptionsUniBill () {
		// Reads the biller's current subscription list on each call; HandleonBillerReady stores
		// the result in myListPurchasableSubscriptionItem.
		PurchasableItem[] itemList = Unibiller.AllSubscriptions;
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController GetListSuscriptionsUniBill por aki "+itemList.Length);
		}
		foreach (PurchasableItem item in itemList) {
			if(SystemConfig.getInstance().ModeDebug) {
				Debug.Log("StoreController por aki "+item.name+" "+item.Id);
			}
		}
		return itemList;
	}
	
	
	public PurchasableItem[] GetListItemsConsumablesUniBill () {
		// Reads the consumable list straight from the biller; the loop only logs names when debug
		// mode is on.
		PurchasableItem[] itemList = Unibiller.AllConsumablePurchasableItems;
		foreach (PurchasableItem item in itemList) {
			if(SystemConfig.getInstance().ModeDebug) {
				Debug.Log("StoreController por aki "+item.name);
			}
		}
		return itemList;
	}
	
	public PurchasableItem[] GetListItemsNotConsumablesUniBill () {
		// Source for myListPurchasableNotConsumablesItem, which GetItemPPD searches to turn a
		// product id into a PurchasableItem.
		PurchasableItem[] itemList = Unibiller.AllNonConsumablePurchasableItems;
		foreach (PurchasableItem item in itemList) {
			if(SystemConfig.getInstance().ModeDebug) {
				Debug.Log("StoreController por aki "+item.name);
			}
		}
		return itemList;
	}
	
	
	public int GetPurchaseItemCount(PurchasableItem item) {
		// Delegates to the biller's per-item purchase count; CheckIsPurchasePPD treats any
		// non-zero count as owned.
		int total_purchase=Unibiller.GetPurchaseCount(item);

		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController GetPurchaseItemCount "+item.name+" total "+total_purchase+" "+item.ToString());
		}
		return total_purchase;
	} 
	
	/* Call PurchaseItem 
	 * 1 Inapps or subscriptios Unibill, parameter sku is null
	 * 2 Inapps or subscriptios Naranya, Claro parameter sku is the sku
	 * 3 Inapps or subscriptios Claro Kids, parameter sku is the id service
	 */
	public void PurchaseItem(PurchasableItem item,StoreInterface storeInterfaceAux) {
		if(SystemConfig.getInstance().ModeDebug) {		
			Debug.Log("StoreController PurchaseItem "+(item!=null?item.name:string.Empty));
		}
		// The caller's interface is stored before the purchase starts, so the asynchronous biller
		// events report to it. On the null path storeInterfaceAux is not stored, and the failure
		// goes to whichever interface was stored before.
		if(item!=null) {

			
			storeInterface=storeInterfaceAux;
			Unibiller.initiatePurchase(item, string.Empty);
		} else {
			if(SystemConfig.getInstance().ModeDebug) {			
				Debug.Log("StoreController PurchaseItem NULOOOO");
			}	

			if (storeInterface!=null) {
				storeInterface.RequestStoreController(operationCodeRequest.PurchaseItemSendServerInvalid,statusCodeRequest.HandleonPurchaseFailed,null);				
			}
		}
	}
	
	/// <summary>
	/// Sku-based purchase for platforms outside Unibill; the phone value is used only by the
	/// CallJavaPluginClaroKidsAndroid path.
	/// </summary>
	public void PurchaseItem(string sku,StoreInterface storeInterfaceAux,string phone="") {		
		storeInterface=storeInterfaceAux;

		if(SystemConfig.getInstance().ModeDebug) {		
			Debug.Log("StoreController PurchaseItem Naranya, Claro o Claro Kids "+sku+" "+phone);
		}

		// In GameCenter mode the plugin receives storeInterfaceAux directly and reports the
		// outcome itself. Outside GameCenter mode NativeBridge.CheckSku handles the four
		// plugin-group values, and every other platform value does nothing.
		if (SystemConfig.getInstance().modeCompile==SystemConfig.ModeCompile.GameCenter) {		
			if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Naranya || 
			    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Claro || 
			    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Tigo
			    || SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Alcatel) {			
				CallJavaPluginNaranyaCustomAndroid.getInstance().unityAppSubscribeStoreNaranya(sku,keywordStartSubscriptionNaranya,mediaSubscriptionNaranya,storeInterfaceAux);
			}
			
			if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.ClaroKids) {
				CallJavaPluginClaroKidsAndroid.getInstance().unityAppSubscribeStoreClaroKids(sku,phone,storeInterfaceAux);			
			}
		} else if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Naranya || 
		           SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Claro || 
		           SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Tigo 
		           || SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Alcatel) {
			NativeBridge.getInstance().CheckSku(sku,storeInterfaceAux);
		}
	}
	
	/// <summary>
	/// Acts only on the ClaroKids platform value and, unlike the PurchaseItem overloads, leaves the
	/// storeInterface field unchanged; the plugin reports to storeInterfaceAux.
	/// </summary>
	public void PurchaseItemWithPIN(string sku,string phone,string pin,StoreInterface storeInterfaceAux) {		

		if(SystemConfig.getInstance().ModeDebug) {		
			Debug.Log("StoreController PurchaseItemWithPIN Claro Kids "+sku+" "+phone);
		}
		
		if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.ClaroKids) {
			
			CallJavaPluginClaroKidsAndroid.getInstance().unityAppSubscribeWithPinStoreClaroKids(sku,phone,pin,storeInterfaceAux);			
		}
	}
	
	
	
	
	/// <summary>
	/// Handles the biller's ready event: it may start a first-time restore, caches the product
	/// list, and records the state last.
	/// </summary>
	void HandleonBillerReady (UnibillState state) {	
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController HandleonBillerReady");
		}
		string strStatus=string.Empty;
		if(state==UnibillState.SUCCESS) {		
			strStatus="SUCCESS";
			// In GamesPPD mode a usable biller triggers the one-time restore. The same flag is
			// checked again inside RestoreTransactions.
			if(SystemConfig.getInstance().modeCompile==SystemConfig.ModeCompile.GamesPPD && PlayerPrefs.GetInt("storecontroller_restore")==0) {
				RestoreTransactions();
			}
		}
		if(state==UnibillState.CRITICAL_ERROR) {		
			strStatus="CRITICAL_ERROR";
		}
		if(state==UnibillState.SUCCESS_WITH_ERRORS) {		
			strStatus="SUCCESS_WITH_ERRORS";
			if(SystemConfig.getInstance().modeCompile==SystemConfig.ModeCompile.GamesPPD && PlayerPrefs.GetInt("storecontroller_restore")==0) {
				RestoreTransactions();
			}
		}
		
		// The cached list matches what InicializeStore registered: subscriptions in GameCenter
		// mode, non-consumables otherwise.
		if(SystemConfig.getInstance().modeCompile==SystemConfig.ModeCompile.GameCenter) {
			myListPurchasableSubscriptionItem=GetListSuscriptionsUniBill();
			if(SystemConfig.getInstance().ModeDebug) {
				Debug.Log("StoreController HandleonBillerReady "+strStatus+" "+myListPurchasableSubscriptionItem.Length);			
			}
		}else {
			myListPurchasableNotConsumablesItem=GetListItemsNotConsumablesUniBill();
			if(SystemConfig.getInstance().ModeDebug) {
				Debug.Log("StoreController HandleonBillerReady "+strStatus+" "+myListPurchasableNotConsumablesItem.Length);			
			}
		}		
		// Assigned after the lists are cached, so IsCanPurchase cannot report true while those
		// lists are still unset.
		actualState=state;		
	}
	
	
	
	/// <summary>
	/// Only logs. Saving, server submission and listener notification happen in
	/// HandleonPurchaseCompleteEvent, which receives the full PurchaseEvent.
	/// </summary>
	void HandleonPurchaseComplete (PurchasableItem item) {		
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController HandleonPurchaseComplete "+item.name+" "+item.receipt);
		}
	}
	/// <summary>
	/// Forwards the refunded item to the current listener with operation PurchaseItem.
	/// </summary>
	void HandleonPurchaseRefunded (PurchasableItem item) {		
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController HandleonPurchaseRefunded  "+item.name);
		}
		if (storeInterface!=null) {
			storeInterface.RequestStoreController(operationCodeRequest.PurchaseItem,statusCodeRequest.HandleonPurchaseRefunded,item);
		}
		
	}
	/// <summary>
	/// Builds the pending record from the event: the platform, the product id, the purchased item's
	/// receipt, and the user's email and access token from PlayerController.
	/// </summary>
	void HandleonPurchaseCompleteEvent (Unibill.PurchaseEvent obj) {	
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController HandleonPurchaseCompleteEvent "+obj+" "+obj.PurchasedItem.receipt+" "+obj.Receipt);
		}		
		
		// Replaces any earlier pending record. SavePurchaseItemServer below overwrites the same
		// PlayerPrefs keys, so an older unacknowledged record is lost.
		objectPurchaseItem=new ObjectPurchase();
		objectPurchaseItem.Platform=SystemConfig.getInstance().GetPlatform();
		objectPurchaseItem.Sku=obj.PurchasedItem.Id;
		objectPurchaseItem.Receipt=obj.PurchasedItem.receipt;
		objectPurchaseItem.User_email=PlayerController.getInstance().dataSystem.userManager.Email;		
		objectPurchaseItem.User_access_token=PlayerController.getInstance().dataSystem._access_token;		
		
		// The record is saved before posting, so if the post fails or the app closes,
		// CheckPendingPurchases can resend it on the next launch.
		SavePurchaseItemServer(objectPurchaseItem);
		
		SendPendingPurchaseItem();
		if (storeInterface!=null) {
			// The listener is told at once, before the server replies. The server's verdict
			// arrives later through Request as a second report with PurchaseItemSendServerOK or
			// PurchaseItemSendServerInvalid.
			storeInterface.RequestStoreController(operationCodeRequest.PurchaseItem,statusCodeRequest.HandleonPurchaseCompleteEvent,obj);
		}
	}
	
	/// <summary>
	/// Forwards the event's PurchasedItem, not the event itself, to the listener.
	/// </summary>
	void HandleonPurchaseFailed (Unibill.PurchaseFailedEvent item) {
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController HandleonPurchaseFailed "+item.PurchasedItem.name+" ");
		}

		if (storeInterface!=null) {
			storeInterface.RequestStoreController(operationCodeRequest.PurchaseItem,statusCodeRequest.HandleonPurchaseFailed,item.PurchasedItem);
		}
	}
	/// <summary>
	/// Forwards the deferred item to the listener with operation PurchaseItem.
	/// </summary>
	void HandleonPurchaseDeferred (PurchasableItem item) {
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController HandleonPurchaseDeferred "+item.name);
		}	
		if (storeInterface!=null) {
			storeInterface.RequestStoreController(operationCodeRequest.PurchaseItem,statusCodeRequest.HandleonPurchaseDeferred,item);
		}
		
		
	}
	/// <summary>
	/// Only logs the restore result; restored items are not reported to the listener here.
	/// </summary>
	void HandleonTransactionsRestored (bool obj) {
		
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController HandleonTransactionsRestored "+obj);
		}		
	}
	
	
	/// <summary>
	/// Reloads the saved purchase record, refreshes its token where the mode allows, and resends it
	/// if a sku was stored.
	/// </summary>
	public void CheckPendingPurchases()
	{
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController CheckPendingPurchases");
		}
		// Cancels a resend already scheduled by Request so the direct send below does not run
		// twice.
		CancelInvoke ("SendPendingPurchaseItem");
		
		LoadPurchaseItem();
		
		// && binds tighter than ||. GameCenter mode needs the saved email to match the current
		// user, while GamesPPD mode enters the block on every call, even with nothing saved.
		if((objectPurchaseItem.User_email.Equals(PlayerController.getInstance().dataSystem.userManager.Email) && 
		    SystemConfig.getInstance().modeCompile==SystemConfig.ModeCompile.GameCenter) || 
		   SystemConfig.getInstance().modeCompile==SystemConfig.ModeCompile.GamesPPD)
		{
			PlayerController.getInstance().dataSystem.userManager.PendingPurchaseSendServer=true; //Se Activa si se esta pendiente de mandar la Suscripcion a esperas del GameEnd
			PlayerController.getInstance().dataSystem.userManager.IsSubscription=true;
			
			// GameCenter mode replaces the saved token with the current session token before
			// resending; GamesPPD mode uses a fixed token string.
			if(SystemConfig.getInstance().modeCompile==SystemConfig.ModeCompile.GameCenter)
			{
				objectPurchaseItem.User_access_token=PlayerController.getInstance().dataSystem._access_token;
			}
			else
			{ 
				objectPurchaseItem.User_access_token="YOUR_PPD_ACCESS_TOKEN";
			}				
			
			// Only the token key is rewritten; the other saved keys stay as loaded.
			SaveTokenPurchaseItem(objectPurchaseItem);
		}
		
		
		
		// A stored sku marks a saved, unacknowledged purchase. DeletePurchaseItemServer writes it
		// back to empty after a non-500 reply, so an acknowledged purchase is not sent again.
		if(!objectPurchaseItem.Sku.Equals(string.Empty))
		{
			//Mandamos el objeto local 	 	
			SendPendingPurchaseItem();				
		}
		
	}
	
	
	/// <summary>
	/// Posts objectPurchaseItem to the server with this as the callback. Invoke and CancelInvoke
	/// find the method by its name string, so renaming it would stop the scheduled resends.
	/// </summary>
	public void SendPendingPurchaseItem()
	{
		if(SystemConfig.getInstance().ModeDebug) 
		{
			Debug.Log("StoreController SendPendingPurchaseItem "+objectPurchaseItem.Receipt+" "+objectPurchaseItem.Platform);
		}
		
		// GameCenter mode posts a subscription: the four plugin-group values send subscription and
		// customer ids with an empty receipt, and other platforms send the receipt with the id
		// fields empty. Other modes call BuyPPD with the sku.
		if(SystemConfig.getInstance().modeCompile==SystemConfig.ModeCompile.GameCenter) {					
			
			if(SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Naranya || 
			   SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Claro || 
			   SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Tigo 
			   || SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Alcatel)  {
				// Copies the saved subscription id into the user manager, where
				// CheckIsPurchaseSubscription and SendCancelSubscriptionNaranyaServer read it.
				PlayerController.getInstance().dataSystem.userManager.IdSubscriptionNaranya=objectPurchaseItem.Id_subscription;
				WebServiceController.getInstance().PostSubscriptionStore(string.Empty,
				                                                         objectPurchaseItem.Platform, 
				                                                         objectPurchaseItem.User_access_token,
				                                                         objectPurchaseItem.Id_subscription,
				                                                         objectPurchaseItem.Id_customer,
				                                                         objectPurchaseItem.First_charge_subscription,
				                                                         objectPurchaseItem.Last_charge_subscription,
				                                                         objectPurchaseItem.Next_charge_subscription,
				                                                         this);
			} else {
				WebServiceController.getInstance().PostSubscriptionStore(objectPurchaseItem.Receipt,
				                                                         objectPurchaseItem.Platform, 
				                                                         objectPurchaseItem.User_access_token,
				                                                         string.Empty,
				                                                         string.Empty,
				                                                         string.Empty,
				                                                         string.Empty,
				                                                         string.Empty,
				                                                         this);				
			}
		} else	{ 
			WebServiceController.getInstance().BuyPPD(objectPurchaseItem.Sku,this);
		}
	}
	
	
	public void SendCancelSubscriptionClaroKids()
	{
		
		if(SystemConfig.getInstance().ModeDebug) 
		{
			Debug.Log("StoreController SendPendingCancelSubscriptionClaroKids ");
		}
	}
	
	public void SendRenewSubscriptionClaroKids()
	{
		if(SystemConfig.getInstance().ModeDebug) 
		{
			Debug.Log("StoreController SendPendingCancelSubscriptionClaroKids ");
		}
	}
	
	public void SendCancelSubscriptionNaranyaServer(string id_customer)
	{
		
		if(SystemConfig.getInstance().ModeDebug) 
		{
			Debug.Log("StoreController SendCancelSubscriptionNaranya ");
		}
		
		// The local flag is cleared before the request is sent, so it stays false whatever the
		// server replies; the stored subscription id is sent with the given customer id.
		PlayerController.getInstance().dataSystem.userManager.IsSubscription=false;
		WebServiceController.getInstance().PostCancelSubscriptionNaranya(PlayerController.getInstance().dataSystem.userManager.IdSubscriptionNaranya,id_customer,this);
	}		
	
	
	public void SendRenewSubscriptionNaranyaServer(string id_subscription, string id_customer,string first_charge,string last_charge,string next_charge)
	{
		
		if(SystemConfig.getInstance().ModeDebug) 
		{
			Debug.Log("StoreController SendRenewSubscriptionNaranya ");
		}
		// Passes the renewal values to the web service unchanged, with this as the callback for
		// the reply.
		WebServiceController.getInstance().PostRenewSubscriptionNaranya(id_subscription, id_customer,first_charge,last_charge,next_charge,this);
	}	
	
	
	/// <summary>
	/// Stores eight fields of the record under fixed keys. LoadPurchaseItem and
	/// DeletePurchaseItemServer use the same key strings, so a key renamed in one method must be
	/// renamed in all three.
	/// </summary>
	public void SavePurchaseItemServer(ObjectPurchase objectPurchaseItemAux)
	{
		if(SystemConfig.getInstance().ModeDebug) 
		{
			Debug.Log("StoreController SavePurchaseItem "+objectPurchaseItemAux.Receipt+" "+objectPurchaseItemAux.Platform);
		}
		PlayerPrefs.SetString("storecontroller_platform",objectPurchaseItemAux.Platform);
		PlayerPrefs.SetString("storecontroller_receipt",objectPurchaseItemAux.Receipt);
		PlayerPrefs.SetString("storecontroller_user_email",objectPurchaseItemAux.User_email);
		PlayerPrefs.SetString("storecontroller_user_accestoken",objectPurchaseItemAux.User_access_token);		
		PlayerPrefs.SetString("storecontroller_sku",objectPurchaseItemAux.Sku);		
		PlayerPrefs.SetString("storecontroller_subscriptionid",objectPurchaseItemAux.Id_subscription);		
		PlayerPrefs.SetString("storecontroller_customerid",objectPurchaseItemAux.Id_customer);		
		PlayerPrefs.SetString("storecontroller_trxid",objectPurchaseItemAux.Id_trx);
		
	}
	
	void SaveTokenPurchaseItem(ObjectPurchase objectPurchaseItemAux) {
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController SaveTokenPurchaseItem "+objectPurchaseItemAux.Receipt+" "+objectPurchaseItemAux.Platform);
		}
		// Rewrites only the token key, leaving the rest of the saved record unchanged.
		PlayerPrefs.SetString("storecontroller_user_accestoken",objectPurchaseItemAux.User_access_token);
		
	}
	
	/// <summary>
	/// Blanks the saved record after the server accepts it. It also blanks
	/// storecontroller_checkoutid, a key SavePurchaseItemServer does not write.
	/// </summary>
	void DeletePurchaseItemServer() {
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController DeletePurchaseItem ");
		}
		PlayerPrefs.SetString("storecontroller_platform",string.Empty);
		PlayerPrefs.SetString("storecontroller_receipt",string.Empty);
		PlayerPrefs.SetString("storecontroller_user_email",string.Empty);
		PlayerPrefs.SetString("storecontroller_user_accestoken",string.Empty);		
		PlayerPrefs.SetString("storecontroller_sku",string.Empty);		
		PlayerPrefs.SetString("storecontroller_subscriptionid",string.Empty);		
		PlayerPrefs.SetString("storecontroller_customerid",string.Empty);		
		PlayerPrefs.SetString("storecontroller_trxid",string.Empty);
		PlayerPrefs.SetString("storecontroller_checkoutid",string.Empty);
	}
	
	ObjectPurchase LoadPurchaseItem() {
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController LoadPurchaseItem ");
		}
		// Replaces the field with a new record and copies only non-empty stored values, so blank
		// keys leave ObjectPurchase's own defaults in place.
		objectPurchaseItem=new ObjectPurchase();
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("storecontroller_platform"))) {
			objectPurchaseItem.Platform=PlayerPrefs.GetString("storecontroller_platform");
		}
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("storecontroller_receipt"))) {
			objectPurchaseItem.Receipt=PlayerPrefs.GetString("storecontroller_receipt");
		}
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("storecontroller_user_email"))) {
			objectPurchaseItem.User_email=PlayerPrefs.GetString("storecontroller_user_email");
		}
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("storecontroller_user_accestoken"))) {
			objectPurchaseItem.User_access_token=PlayerPrefs.GetString("storecontroller_user_accestoken");
		}
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("storecontroller_sku"))) {
			objectPurchaseItem.Sku=PlayerPrefs.GetString("storecontroller_sku");
		}
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("storecontroller_subscriptionid"))) {
			objectPurchaseItem.Id_subscription=PlayerPrefs.GetString("storecontroller_subscriptionid");
		}
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("storecontroller_customerid"))) {
			objectPurchaseItem.Id_customer=PlayerPrefs.GetString("storecontroller_customerid");
		}
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("storecontroller_trxid"))) {
			objectPurchaseItem.Id_trx=PlayerPrefs.GetString("storecontroller_trxid");
		}
		
		return objectPurchaseItem;
	}
	
	
	/// <summary>
	/// Web service callback. It handles operation 4 and operation 13, which the log names BuyPPD;
	/// any other operation value is ignored.
	/// </summary>
	public void Request(object myobject, int operation, int HTTP_StatusCode) {		
		switch(operation) {
		case 4:
			// Any status other than ERROR_500 counts as delivered. The saved record is deleted
			// before the body is read, so only a 500 leads to a resend.
			if(HTTP_StatusCode!=ControllerBase.ERROR_500 ) { 				
				if(SystemConfig.getInstance().ModeDebug) {
					Debug.Log("StoreController WebServices OK ");
				}
				DeletePurchaseItemServer();
				if (myobject!=null) {					
					string sRespuesta=(string)myobject;
					
					// The body is parsed as JSON. If myobject is null, the record is still deleted
					// but the listener gets no report.
					Boomlagoon.JSON.JSONObject wwwObj = Boomlagoon.JSON.JSONObject.Parse(sRespuesta);					
					
					if(SystemConfig.getInstance().ModeDebug) {						
						Debug.Log("StoreController WebServices respuesta "+sRespuesta);						
					}
					
					if (wwwObj!=null) {
						
						// code_error present: values 451 through 457 report
						// PurchaseItemSendServerOK, and any other value reports
						// PurchaseItemSendServerInvalid. Otherwise an OK key reports SendServerOK,
						// and anything else reports SendServerInvalid. For example, a body whose
						// code_error is 452 reports SendServerOK.
						if (wwwObj.GetValue("code_error")!=null) {
							// GetNumber returns a double, and the cast to int truncates it before
							// it is compared with the listed codes.
							int mCode_error=(int)wwwObj.GetNumber("code_error");	
							
							if ( (mCode_error==451) ||
							    (mCode_error==452)||
							    (mCode_error==453)||
							    (mCode_error==454)||
							    (mCode_error==455)||
							    (mCode_error==456)||	
							    (mCode_error==457)) {	
								
								if (storeInterface!=null) {
									storeInterface.RequestStoreController(operationCodeRequest.PurchaseItemSendServerOK,statusCodeRequest.HandleonPurchaseComplete,null);				
								}
							}	
							else {
								
								if (storeInterface!=null) {
									storeInterface.RequestStoreController(operationCodeRequest.PurchaseItemSendServerInvalid,statusCodeRequest.HandleonPurchaseComplete,null);				
								}	
							}
						} 
							else if (wwwObj.GetValue("OK")!=null) {
							if (storeInterface!=null) {
								storeInterface.RequestStoreController(operationCodeRequest.PurchaseItemSendServerOK,statusCodeRequest.HandleonPurchaseComplete,null);				
							}
						} else {
							if (storeInterface!=null) {
								storeInterface.RequestStoreController(operationCodeRequest.PurchaseItemSendServerInvalid,statusCodeRequest.HandleonPurchaseComplete,null);				
							}	
						}	
					} else {
						
						if (storeInterface!=null) {
							storeInterface.RequestStoreController(operationCodeRequest.PurchaseItemSendServerInvalid,statusCodeRequest.HandleonPurchaseComplete,null);				
						}	
					}				
				}
				
			}	else { 
				if(SystemConfig.getInstance().ModeDebug) {
					Debug.Log("StoreController WebServices ERROR ");
				}
				// The record is still in memory and in PlayerPrefs, so the resend 60 seconds later
				// posts the same data and may schedule another resend if it also gets a 500.
				Invoke ("SendPendingPurchaseItem", 60);
			}		
			break;
		// A successful reply only deletes the saved record; no report is sent to the listener for
		// this operation.
		case 13:
			if(HTTP_StatusCode!=ControllerBase.ERROR_500 ) { 				
				if(SystemConfig.getInstance().ModeDebug) {
					Debug.Log("StoreController WebServices OK  SIOperation_BuyPPD");
				}
				DeletePurchaseItemServer();
				
			} else { 
				if(SystemConfig.getInstance().ModeDebug) {
					Debug.Log("StoreController WebServices ERROR  SIOperation_BuyPPD");
				}
				Invoke ("SendPendingPurchaseItem", 60);
			}	
			break;
		}		
	}


	/// <summary>
	/// Acts only for the four plugin-group values and only when a non-empty subscription id is
	/// stored. Otherwise nothing is queried and storeInterfaceAux gets no callback from this call.
	/// </summary>
	public void CheckIsPurchaseSubscription(StoreInterface storeInterfaceAux) {			
		
		if(SystemConfig.getInstance().ModeDebug) {		
			Debug.Log("StoreController CheckIsPurchaseSubscription  ");
		}
		if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Naranya || 
		    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Claro || 
		    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Tigo 
		    || SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Alcatel) {
			if (PlayerController.getInstance().dataSystem.userManager.IdSubscriptionNaranya!=null) {
				if(!PlayerController.getInstance().dataSystem.userManager.IdSubscriptionNaranya.Equals(string.Empty)) {
					CallJavaPluginNaranyaCustomAndroid.getInstance().unityAppInfoItemSubscriptionStoreNaranya(itemSubscriptionNaranya,PlayerController.getInstance().dataSystem.userManager.IdSubscriptionNaranya,storeInterfaceAux);	
				}
			}
		}
	}
	
	/// <summary>
	/// The two checks are independent. The ClaroKids value cancels with item and phone, the plugin
	/// group cancels with idSubscription, item and the cancel keyword, and other platforms do
	/// nothing.
	/// </summary>
	public void CancelSubscription(string item,StoreInterface storeInterfaceAux,string phone="",string idSubscription="") {
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController CancelSubsCription "+item+" "+phone);
		}
		if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.ClaroKids) {
			
			CallJavaPluginClaroKidsAndroid.getInstance().unityAppCancelSubscriptionStoreClaroKids(item,phone,storeInterfaceAux);			
		}
		
		if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Naranya || 
		    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Claro || 
		    SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Tigo 
		    || SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Alcatel) {
			CallJavaPluginNaranyaCustomAndroid.getInstance().unityAppCancelSubscriptionStoreNaranya(idSubscription,item,keywordCancelSubscriptionNaranya,storeInterfaceAux);					
		}
	}	


	/// <summary>
	/// Reports whether the current selection is owned: course=true checks the whole-course product
	/// and false checks the selected subject. Platform values outside both branches keep a count of
	/// 0 and return false.
	/// </summary>
	public bool CheckIsPurchasePPD(bool course=false) {
		int total_purchase=0;
		
		if(SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.AppleStore || 
		   SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.GooglePlay || 
		   SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.SamsungApps || 
		   SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Amazon)  {
			// Fills the non-consumable list if HandleonBillerReady has not run yet, because
			// GetItemPPD searches that list.
			if (myListPurchasableNotConsumablesItem==null) {
				myListPurchasableNotConsumablesItem=GetListItemsNotConsumablesUniBill();
			}
			// GetItemPPD returns null when the id is empty or missing from the list, and that null
			// is passed on as is.
			total_purchase=Unibiller.GetPurchaseCount(GetItemPPD(course));			
			
		} else	if (SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Naranya ||
		            SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Claro || 
		            SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Tigo
		            || SystemConfig.getInstance().TipoCompilarPlataforma==SystemConfig.CompilarPlataforma.Alcatel)  {			
			// The bridge is queried by product id string, so no PurchasableItem lookup is needed
			// on this path.
			total_purchase=NativeBridge.getInstance().IsPurchase(GetIdPPD(course));
		}
		
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController CheckIsPurchasePPD  total "+total_purchase);			
		}
		
		if(total_purchase==0) {
			return false;
		} else {
			return true;
		}		
	}	
	
	public PurchasableItem GetItemPPD(bool course=false) {
		if(SystemConfig.getInstance().ModeDebug) {
			Debug.Log("StoreController GetItemPPD ");			
		}
		
		string skuaux=GetIdPPD(course);
		// An empty id or a null list yields null. Otherwise the search returns the first item
		// whose Id matches exactly.
		if (!skuaux.Equals(string.Empty)) {
			if(myListPurchasableNotConsumablesItem!=null) {
				foreach(PurchasableItem item in myListPurchasableNotConsumablesItem) {
					if (skuaux.Equals(item.Id)) {
						return item;
					} 			
				}
			}
		}
		return null;
	}	
	
	public string GetIdPPD(bool course=false) {
		string idPPD=string.Empty;
		
		// There is no case for the second course. The default branch, placed in the middle, covers
		// it and any unmatched value, since C# picks a case by value, not by position.
		switch(GamesManager.getInstance().CourseSelect) {
		case (int)CellControllerBooleano.Course.Uno:
			// Example: course Tres with course=false and subject Matematicas gives
			// itemPPD_Course3_Subject_Maths. course=true gives itemPPD_Course3 whatever the
			// subject, and a subject matching none of the three leaves the id empty.
			if(course) {
				idPPD=itemPPD_Course1;
			} else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Ingles) {
				idPPD=itemPPD_Course1_Subject_English;
			}
			else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Lenguaje) {
				idPPD=itemPPD_Course1_Subject_Language;
			}							
			else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Matematicas) {
				idPPD=itemPPD_Course1_Subject_Maths;
			}	
			break;
		default:
			if(course) {
				idPPD=itemPPD_Course2;
			} else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Ingles) {
				idPPD=itemPPD_Course2_Subject_English;
			}
			else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Lenguaje) {
				idPPD=itemPPD_Course2_Subject_Language;
			}							
			else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Matematicas) {
				idPPD=itemPPD_Course2_Subject_Maths;
			}	
			break;
		case (int)CellControllerBooleano.Course.Tres:
			if(course) {
				idPPD=itemPPD_Course3;
			} else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Ingles) {
				idPPD=itemPPD_Course3_Subject_English;
			}
			else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Lenguaje) {
				idPPD=itemPPD_Course3_Subject_Language;
			}							
			else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Matematicas) {
				idPPD=itemPPD_Course3_Subject_Maths;
			}	
			break;
		case (int)CellControllerBooleano.Course.Cuatro:
			if(course) {
				idPPD=itemPPD_Course4;
			} else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Ingles) {
				idPPD=itemPPD_Course4_Subject_English;
			}
			else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Lenguaje) {
				idPPD=itemPPD_Course4_Subject_Language;
			}							
			else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Matematicas) {
				idPPD=itemPPD_Course4_Subject_Maths;
			}	
			break;
		case (int)CellControllerBooleano.Course.Cinco:
			if(course) {
				idPPD=itemPPD_Course5;
			} else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Ingles) {
				idPPD=itemPPD_Course5_Subject_English;
			}
			else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Lenguaje) {
				idPPD=itemPPD_Course5_Subject_Language;
			}							
			else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Matematicas) {
				idPPD=itemPPD_Course5_Subject_Maths;
			}	
			break;
		case (int)CellControllerBooleano.Course.Seis:
			if(course) {
				idPPD=itemPPD_Course6;
			} else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Ingles) {
				idPPD=itemPPD_Course6_Subject_English;
			}
			else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Lenguaje) {
				idPPD=itemPPD_Course6_Subject_Language;
			}							
			else if(GamesManager.getInstance().SubjectSelect==(int)LlegoBool.Subject.Matematicas) {
				idPPD=itemPPD_Course6_Subject_Maths;
			}	
			break;		
		}
		if(SystemConfig.getInstance().ModeDebug) {			
			Debug.Log("StoreController GetIdPPD "+idPPD);
		}		
		
		
		
		return idPPD;
	}	
	
	public int SetPurchasedItem(string itemAux) 
	{	
		// Marks every entry whose Sku equals itemAux, so duplicates are all marked. No match
		// changes nothing, and the result is 0 either way.
		foreach(ObjectItemStore objItemStore in myListItemStore)
		{
			if(objItemStore.Sku.Equals(itemAux))
			{
				objItemStore.IsPurchased=true;				
			}
		}
		return 0;
	}
	public void CancelSubscriptionItemStore(string id_service) 	{	
		if(SystemConfig.getInstance().ModeDebug) 
		{
			Debug.Log("CancelSubscriptionItemStore "+id_service);
		}
		// Removes every entry whose IdItem equals id_service; it matches on IdItem, while
		// SetPurchasedItem matches on Sku.
		myListItemStore.RemoveAll(objItemStore => id_service.Equals(objItemStore.IdItem));
	}
	
	public string GetPriceItem(string itemAux) 
	{	
		// Returns the Price of the first entry whose IdItem matches, or the string "0.00" when
		// none does.
		foreach(ObjectItemStore objItemStore in myListItemStore)
		{
			if(objItemStore.IdItem.Equals(itemAux))
			{
				return objItemStore.Price;
			}
		}
		return "0.00";
	}
}
