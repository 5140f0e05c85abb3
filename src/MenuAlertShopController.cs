/*
 * Runs the purchase flow for subject and course packs: a parental gate first, then a shop panel,
 * then a store purchase whose result comes back through a callback. ShowMenuAlertShop starts the
 * gate with operation code 1. RequestParentalGates opens the panel when the gate passes, and
 * otherwise tells the scene-level button controller and the menu manager, whichever is set, to
 * hide their shop. The panel's buttons call RequestAlert with index 0 for close, 1 for subject and
 * 2 for course, and RequestAlert picks the store call by build platform. RequestStoreController
 * hides the loading alert, shows the outcome and notifies the same two owners.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuAlertShopController : MonoBehaviour, MenuAlertsUIInterface, ParentalGatesUIInterface, StoreInterface {

	//** SINGLETON -----------------------------------------------------
	private static GameObject gMenuShopUI;
	
	/// <summary>
	/// Same lookup as the other singletons: find GEMenuAlertShopController in the scene, or else
	/// instantiate the prefab and rename it.
	/// </summary>
	public static MenuAlertShopController getInstance(){
		if (gMenuShopUI == null){
			gMenuShopUI = GameObject.Find("GEMenuAlertShopController");
			if (gMenuShopUI == null){
				gMenuShopUI = Instantiate (Resources.Load("Prefabs/General/GEMenuAlertShopController"), Vector3.zero, Quaternion.identity) as GameObject;
				gMenuShopUI.name = "GEMenuAlertShopController";
			}
		}
		return gMenuShopUI.GetComponent<MenuAlertShopController>();
	}
	//------------------------------------------------------------------
	
	public ButtonShopControllerSceneLevel buttonShopControllerSceneLevel;
	public MenuUIManager menuUIManager;
	
	[Header ("GameObjects")]
	public GameObject gePanelAlertShop;
	/// <summary>
	/// Only the most recently built panel is tracked; HideAlertShop destroys this one.
	/// </summary>
	private GameObject gePanelAlertShopInstantiate;
	private GameObject geSoundManagerBackGround;
	/// <summary>
	/// Touch blocker created once per open and parented to the camera; HideAlertShop destroys it.
	/// </summary>
	private GameObject GETouchBlock;

	private AudioManager audioManager;

	/// <summary>
	/// Id of the item last sent to the store, set in RequestAlert before each purchase call.
	/// </summary>
	private string buyItem = "";

	/// <summary>
	/// The two codes tell apart the parental-gate callback and the alert callback, which are both
	/// routed to this object.
	/// </summary>
	private int SI_Operation_ParentalGates_BuyPPD = 1;
	private int alertOperation_ShowPanelShop = 2;

	// Use this for initialization
	void Start () {
		// The audio manager is set only when the background sound object exists, so every button
		// handler checks it for null.
		geSoundManagerBackGround = GameObject.Find("SoundManagerBackGround");
		if(geSoundManagerBackGround != null){
			audioManager = geSoundManagerBackGround.GetComponent<AudioManager>();
		}
		
	}
	
	public void ShowMenuAlertShop(){
		ParentalGatesUI.getInstance().StartControlParentalGates(this, SI_Operation_ParentalGates_BuyPPD);
	}

	/// <summary>
	/// Acts only for operation code 2. Button 0 only tells the owners to hide, and the close
	/// listener also calls HideAlertShop.
	/// </summary>
	public void RequestAlert( object myobject, int operationAlert, int button){
		if(operationAlert == alertOperation_ShowPanelShop){

			if ( button == 0){

				if(buttonShopControllerSceneLevel != null){
					buttonShopControllerSceneLevel.HideAlertShop();
				}
				if(menuUIManager != null) {
					menuUIManager.HideAlertShop();
				}

			}
			
			// Button 1 buys the pack with flag false, the one the subject button stands for. Three
			// platforms pass a store item, four others pass an id with an empty third argument,
			// and any other platform does nothing and shows no loading alert.
			if ( button == 1){
				if(SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.AppleStore
				   || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.GooglePlay
				   || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.SamsungApps){
					MenuAlertsUI.getInstance().ShowAlertLoading();
					buyItem = StoreController.getInstance().GetItemPPD(false).Id;
					StoreController.getInstance().PurchaseItem(StoreController.getInstance().GetItemPPD(false),this);
				}else if(SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Naranya
				   || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Claro
				   || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Tigo
				   || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Alcatel){
					MenuAlertsUI.getInstance().ShowAlertLoading();
					buyItem = StoreController.getInstance().GetIdPPD(false);
					StoreController.getInstance().PurchaseItem(StoreController.getInstance().GetIdPPD(false),this,"");
				}
				
			}
			
			// Button 2 follows the same platform split for the pack with flag true, used by the
			// course button.
			if ( button == 2){
				if(SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.AppleStore
				   || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.GooglePlay
				   || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.SamsungApps){
					MenuAlertsUI.getInstance().ShowAlertLoading();
					buyItem = StoreController.getInstance().GetItemPPD(true).Id;
					StoreController.getInstance().PurchaseItem(StoreController.getInstance().GetItemPPD(true),this);
				}else if(SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Naranya
				   || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Claro
				   || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Tigo
				   || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Alcatel){
					MenuAlertsUI.getInstance().ShowAlertLoading();
					buyItem = StoreController.getInstance().GetIdPPD(true);
					StoreController.getInstance().PurchaseItem(buyItem,this,"");
				}
			}
		}
	}
	
	/// <summary>
	/// The loading alert is hidden for every callback, but only PurchaseItem results are handled.
	/// </summary>
	public void RequestStoreController(StoreController.operationCodeRequest operation, StoreController.statusCodeRequest statusCode, object resultObject) {
		MenuAlertsUI.getInstance().HideAlertLoading();
		switch (operation)
		{
		case StoreController.operationCodeRequest.PurchaseItem:
			// A completed purchase or a restore counts as success: the confirmation appears, the
			// panel is destroyed and both owners, where set, are told the purchase finished.
			if (statusCode == StoreController.statusCodeRequest.HandleonPurchaseCompleteEvent ||
			    statusCode == StoreController.statusCodeRequest.HandleonPurchaseCompleteEventRestore) {
				MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("alertBuyPPDMobileOK"));
				HideAlertShop();

				if(buttonShopControllerSceneLevel != null){
					buttonShopControllerSceneLevel.FinishPurchaseAlertShop();
				}

				if(menuUIManager != null) {
					menuUIManager.FinishPurchaseAlertShop();
				}


			}else{
				if(buttonShopControllerSceneLevel != null){
					buttonShopControllerSceneLevel.HideAlertShop();
				}
				if(menuUIManager != null) {
					menuUIManager.HideAlertShop();
				}
				
				if (statusCode == StoreController.statusCodeRequest.HandleonPurchaseFailed) {
					MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance().getText("alertBuyPPDMobileError"));
				}
			}
			break;
		}
	}

	public void RequestParentalGates(object myobject, int operationParentalGates){
		if(operationParentalGates == SI_Operation_ParentalGates_BuyPPD){
			// The gate passes its result as a boxed int, and 1 means the gate was passed; a value
			// of any other type makes this cast throw.
			int option = (int)myobject;
			
			if(option == 1){
				ShowAlertShop(alertOperation_ShowPanelShop);
			}else{
				if(buttonShopControllerSceneLevel != null){
					buttonShopControllerSceneLevel.HideAlertShop();
				}
				if(menuUIManager != null) {
					menuUIManager.HideAlertShop();
				}
			}
		}

	}

	/// <summary>
	/// The argument is passed on to RequestAlert, which acts only on 2. Called with the default -1,
	/// the panel's buy buttons only play a sound, and the close button only hides the panel.
	/// </summary>
	public void ShowAlertShop(int alertoperationAux = -1){
		
		// The blocker is reused if one still exists, so repeated opens create at most one.
		if(GETouchBlock == null){
			GETouchBlock = Instantiate (Resources.Load("Prefabs/General/GETouchBlock"), Vector3.zero, Quaternion.identity) as GameObject;
			GETouchBlock.name = "GETouchBlock";
			
			GETouchBlock.transform.parent = Camera.main.transform;
			GETouchBlock.transform.localPosition = new Vector3(0,0,1.554648f);
		}
		
		// A new panel copy is made on every call and reparented under this object, with its
		// anchored position and scale reset so it sits centred at unit size.
		gePanelAlertShopInstantiate = Instantiate(gePanelAlertShop) as GameObject;
		gePanelAlertShopInstantiate.transform.SetParent(gameObject.transform);
		gePanelAlertShopInstantiate.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
		gePanelAlertShopInstantiate.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);

		PanelAlertShopUI panelAlertShopUI = gePanelAlertShopInstantiate.GetComponent<PanelAlertShopUI>();

		//1. Subject

		panelAlertShopUI.uiTextAlertDescriptionSubject.text = LTController.getInstance().getText("description_buy_subject_ppd") + GamesManager.getInstance().GetSubjectSystem(GamesManager.getInstance().SubjectSelect) + LTController.getInstance().getText("description_buy_subject_ppd2")+ GamesManager.getInstance().GetCourseSystem(GamesManager.getInstance().CourseSelect);

		// The subject button is hidden once its pack is owned; the course button is always shown.
		if(StoreController.getInstance().CheckIsPurchasePPD(false)){
			panelAlertShopUI.geButtonBuySubject.SetActive(false);
		}else{
			panelAlertShopUI.geButtonBuySubject.SetActive(true);

			// Listeners go onto the new copy, so earlier opens leave no duplicate handlers on it.
			panelAlertShopUI.geButtonBuySubject.GetComponent<Button>().onClick.AddListener(() => {
				
				if(audioManager != null){
					audioManager.PlayFX("Siguiente");
				}

				RequestAlert(null,  alertoperationAux, 1);
			});
		}

		//2. Course

		panelAlertShopUI.uiTextAlertDescriptionCourse.text = LTController.getInstance().getText("description_buy_course_ppd") + GamesManager.getInstance().GetCourseSystem(GamesManager.getInstance().CourseSelect);

		panelAlertShopUI.geButtonBuyCourse.GetComponent<Button>().onClick.AddListener(() => {
			if(audioManager != null){
				audioManager.PlayFX("Siguiente");
			}
			RequestAlert(null,  alertoperationAux, 2);
		});

		//3. Show More

		panelAlertShopUI.geButtonShowMore.GetComponent<Button>().onClick.AddListener(() => {
			if(audioManager != null){
				audioManager.PlayFX("Siguiente");
			}
			// Opens an external web page in the system browser.
			Application.OpenURL("http://www.learning-games.example/");
		});

		//4. Exit

		panelAlertShopUI.geButtonClose.GetComponent<Button>().onClick.AddListener(() => {

			if(audioManager != null){
				audioManager.PlayFX("Siguiente");
			}
			RequestAlert(null,  alertoperationAux, 0);
			HideAlertShop();
		});
		
	}
	
	/// <summary>
	/// Each part is destroyed only if still set, so calling this with nothing open does nothing.
	/// </summary>
	public void HideAlertShop(){
		if(GETouchBlock != null){
			Destroy(GETouchBlock);
		}
		
		if (gePanelAlertShopInstantiate != null){
			Destroy(gePanelAlertShopInstantiate);
		}
	}

}
