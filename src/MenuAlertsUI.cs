/*
 * Shows modal alerts on one alerts canvas, reached through a lazily created shared instance: error
 * messages, two-choice prompts, a loading spinner, achievement medals, battle results,
 * notifications and a text-entry prompt. Most Show methods instantiate a panel prefab under this
 * object, fill its texts with localized strings, call LockScreen, and wire button listeners. Those
 * listeners play a click sound, report the choice through MenuAlertsUIInterface.RequestAlert, call
 * UnlockScreen and destroy their panel. LockScreen and UnlockScreen share a counter, so the
 * dimming background stays up until every counted alert has closed. The show flags feed
 * IsShowAlert, and the loading and battle-result panels are also kept in fields so their Hide
 * methods can close them from outside.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuAlertsUI : MonoBehaviour
{    
		
	//___________________________________________________________________________________________________ ALERTS
	private static MenuAlertsUI menuAlertsUI;
    	/// <summary>
    	/// Prefab templates cloned by the Show methods; gePanelAlert serves the error, two-button
    	/// and loading alerts, which differ only in which of its children they enable.
    	/// </summary>
    	[Header("GameObjects")]

    	//Prefabs
	public GameObject gePanelAlert;
	public GameObject gePanelAlertShop;
	public GameObject gePanelAlertResultBattle;
	public GameObject gePanelAlertNotifications;
	public GameObject gePanelBackGround;
	public GameObject gePanelAlertInputField;
	 /// <summary>
	 /// Full-screen blocker created by LockScreen under the main camera; LockScreen only creates it
	 /// when none is held, and UnlockScreen destroys it.
	 /// </summary>
	 private GameObject GETouchBlock;

	//SoundsFX
	private GameObject geSoundManagerBackGround;

	//Instances
	private GameObject gePanelAlertInstantiate;
	private GameObject gePanelAlertShopInstantiate;
	/// <summary>
	/// Latest battle-result panel, closed by HideAlertResultBattle; an earlier result panel still
	/// open is no longer reachable through it.
	/// </summary>
	private GameObject gePanelAlertResultBattleInstantiate;
	    
    	/// <summary>
    	/// showAlertError, showAlertLoading and showAlert2Buttons decide in IsShowAlert whether the
    	/// background stays visible; showAlertachievement is not one of the flags it tests.
    	/// </summary>
    	[Header("Parameters")]
	public bool showAlertError = false;
	public bool showAlertachievement = false;
	private bool showAlertLoading = false;
	/// <summary>
	/// Texts of open error alerts in the order they were shown; ShowAlert appends, and each close
	/// that is not an exit removes index 0.
	/// </summary>
	private List<string> myListmessages = new List<string>();
	/// <summary>
	/// Achievement queue; it is the caller's list itself, not a copy, so HideAlertAchievement's
	/// removals also shrink the list the caller passed in.
	/// </summary>
	private List<ObjectLogro> myListLogros;
	/// <summary>
	/// Shared by every open error panel: each ShowAlert call overwrites it, and the close listener
	/// reads it at click time, not at creation.
	/// </summary>
	private bool exit = false;
	/// <summary>
	/// Number of outstanding locks; LockScreen adds one, UnlockScreen subtracts one and clamps at
	/// zero, and ShowAlertNotification adds one without taking a lock.
	/// </summary>
	private int countAlerts = 0;
	private bool showAlert2Buttons = false;

	/// <summary>
	/// Returns the cached instance, else looks the canvas up by name, instantiating it from
	/// Resources when absent and renaming it so the next Find matches instead of the default
	/// "(Clone)" name. The prefab must carry a MenuAlertsUI component or the result is null.
	/// </summary>
	public static MenuAlertsUI getInstance()
	{
		if (menuAlertsUI == null)
		{
			GameObject gameObjectAux=GameObject.Find("CanvasControllerAlerts");
			if(gameObjectAux==null){
				gameObjectAux = Instantiate(Resources.Load("Prefabs/General/CanvasControllerAlerts"), Vector3.zero, Quaternion.identity) as GameObject;
				gameObjectAux.name="CanvasControllerAlerts";
			}
			menuAlertsUI = gameObjectAux.GetComponent<MenuAlertsUI> ();
		}
		return menuAlertsUI;
	}

	/// <summary>
	/// Caches the background sound manager once; when none exists at start, every button listener
	/// skips its click sound through its null check.
	/// </summary>
	void Start()
	{
		geSoundManagerBackGround=GameObject.Find("SoundManagerBackGround");
	}

	/// <summary>
	/// Counts one more open alert and makes sure the blocker, this canvas and the dimming
	/// background are all present. Each call must be matched by one UnlockScreen; two locks then
	/// one unlock leaves the count at 1 and the background visible.
	/// </summary>
	public void LockScreen()
	{
		countAlerts++;
		if(GETouchBlock==null)
		{
			// The blocker is parented to Camera.main, so a camera tagged as main must exist when
			// the first lock happens.
			GETouchBlock = Instantiate(Resources.Load("Prefabs/General/GETouchBlock"), Vector3.zero, Quaternion.identity) as GameObject;
		   	GETouchBlock.name="GETouchBlock";
		    	GETouchBlock.transform.parent=Camera.main.transform;
		    	GETouchBlock.transform.localPosition = new Vector3(0,0,1.554648f);
		}
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		if(!gePanelBackGround.activeSelf)
		{
			gePanelBackGround.SetActive(true);
		}
	}

	/// <summary>
	/// Destroys the blocker on every call, but hides the background only when the count falls to
	/// zero or below. Clamping back to zero means a surplus unlock (0 becomes -1) still leaves the
	/// next lock counting from 1.
	/// </summary>
	public void UnlockScreen()
	{
		if (GETouchBlock != null)
		{
	      		Destroy(GETouchBlock);
	    	}
		GETouchBlock = null;
		countAlerts--;
		if(countAlerts<=0)
		{
			gePanelBackGround.gameObject.SetActive(false);
			countAlerts=0;
		}
	}

	/// <summary>
	/// Reports and enforces background visibility from the three show flags: true turns the
	/// background on, false turns it off regardless of countAlerts.
	/// </summary>
	public bool IsShowAlert()
	{
		if (showAlertError || showAlertLoading || showAlert2Buttons)
		{
			gePanelBackGround.SetActive(true);
			return true;
		}
		else
		{
			gePanelBackGround.SetActive(false);
			return false;
		}
	}

	/// <summary>
	/// Error alerts queue their messages: each panel shows its own text, every close unlocks once,
	/// and only the close that empties the queue clears the flag. With two open alerts, the first
	/// close removes message A and the second removes message B.
	/// </summary>
	public void ShowAlert(string messageAlertErrorAux, MenuAlertsUIInterface menuAlertsInterfaceAux = null, int alertoperationAux = -1, bool exitAux = false, string title="")
	{
       		// A local panel variable, not the field, so each error alert is independent and
       		// HideAlertLoading cannot close it.
       		GameObject gePanelAlertInstantiate = Instantiate (gePanelAlert);
		gePanelAlertInstantiate.transform.SetParent (gameObject.transform);
		gePanelAlertInstantiate.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
		gePanelAlertInstantiate.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);

		PanelAlertUI panelAlertUI = gePanelAlertInstantiate.GetComponent<PanelAlertUI> ();

		//Activate buttons
		panelAlertUI.gePanelOptions.SetActive (false);
		panelAlertUI.geButtonAlertClose.SetActive (true);

		showAlertError=true;
		exit=exitAux;
		LockScreen ();

		myListmessages.Add(messageAlertErrorAux);
		// An empty title falls back to the localized "alertAdvice" text; title must not be null,
		// since Equals is called on it.
		if (title.Equals(string.Empty)) {
			panelAlertUI.uiTextAlertTitle.text = LTController.getInstance().getText("alertAdvice");
		}else{
			panelAlertUI.uiTextAlertTitle.text =title;
		}
		// Concatenating with string.Empty turns a null message into an empty description.
		panelAlertUI.uiTextAlertDescription.text = string.Empty + messageAlertErrorAux;
		panelAlertUI.uiButtonAlertClose.text=LTController.getInstance().getText("buttonAccept");
		panelAlertUI.geButtonAlertClose.GetComponent<Button> ().onClick.AddListener (() => {
			if (geSoundManagerBackGround != null) {
				geSoundManagerBackGround.GetComponent<AudioManager> ().PlayFX ("Siguiente");
			}

			// Exit path: marks the player logged out and loads the login scene, clearing the error
			// flag without consuming a queued message.
			if (exit) {//Debe cerrar sesion
				exit = false;
				PlayerController.getInstance ().dataSystem._login = false;
				SceneLoadController.getInstance().StartLoading("SceneLogin", true);
				showAlertError = false;
				UnlockScreen ();

			} else {

				// Normal path: result code 1 goes to the caller before the message list and the
				// lock are released.
				if (menuAlertsInterfaceAux != null) {
				    menuAlertsInterfaceAux.RequestAlert (null, alertoperationAux, 1);
				}
				myListmessages.RemoveAt (0);
				if (myListmessages.Count == 0) {
					showAlertError = false;
				}
				UnlockScreen ();
			}
			// Both paths destroy the panel this listener captured, whichever open alert is
			// clicked.
			Destroy (gePanelAlertInstantiate);
		});
	}

	public void ShowAlert2Buttons(string messageAlert2ButonsAux, string button1Alert2ButonsAux, string button2Alert2ButonsAux, MenuAlertsUIInterface menuAlertsInterfaceAux, int alertoperationAux, object myobject = null)
	{
		GameObject gePanelAlertInstantiate = Instantiate (gePanelAlert);
		gePanelAlertInstantiate.transform.SetParent (gameObject.transform);
		gePanelAlertInstantiate.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
		gePanelAlertInstantiate.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);

		PanelAlertUI panelAlertUI = gePanelAlertInstantiate.GetComponent<PanelAlertUI> ();

		//Activate buttons
		panelAlertUI.gePanelOptions.SetActive (true);
		// Two-choice layout: the options group is on and the single close button is off.
		panelAlertUI.geButtonAlertClose.SetActive (false);

		// Shared with ShowAlertInputField, so closing either kind clears it.
		showAlert2Buttons = true;
		LockScreen ();

		panelAlertUI.uiTextAlertTitle.text = LTController.getInstance().getText("alertAdvice");
		panelAlertUI.uiTextAlertDescription.text = messageAlert2ButonsAux;

		panelAlertUI.uiButtonAlertOption1.text=button1Alert2ButonsAux;
		// Option 1 reports result code 1 and option 2 code 2, both passing myobject back. The lock
		// is released before the callback runs, so a callback that opens another alert counts it
		// from the lowered total.
		panelAlertUI.geButtonAlertOption1.GetComponent<Button> ().onClick.AddListener (() => {
			if (geSoundManagerBackGround != null)
			{
				geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX ("Siguiente");
			}
			UnlockScreen();
			if (menuAlertsInterfaceAux != null) {
			    menuAlertsInterfaceAux.RequestAlert (myobject, alertoperationAux,1);
			}
			showAlert2Buttons = false;
			Destroy (gePanelAlertInstantiate);
		});

		panelAlertUI.uiButtonAlertOption2.text=button2Alert2ButonsAux;
		panelAlertUI.geButtonAlertOption2.GetComponent<Button> ().onClick.AddListener (() => {
			if (geSoundManagerBackGround != null)
			{
				geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX ("Siguiente");
			}
			UnlockScreen();
			if (menuAlertsInterfaceAux != null) {
			    menuAlertsInterfaceAux.RequestAlert (myobject, alertoperationAux, 2);
			}
			showAlert2Buttons = false;
			Destroy (gePanelAlertInstantiate);
		});
	}

	/// <summary>
	/// Advances the achievement queue after a medal closes: drops the medal just shown, then shows
	/// the next or, when none is left or the next entry is null, tears down. With three entries,
	/// the first two calls show entries two and three, and the third call destroys the medal,
	/// clears the flag and touch lock and releases the single lock ShowAlertAchievement took.
	/// </summary>
	public void HideAlertAchievement()
	{
		if (myListLogros != null && myListLogros.Count>0) {
			myListLogros.RemoveAt (0);
		}

		if (myListLogros == null || myListLogros.Count==0 || myListLogros [0] == null) {

			AlertMedal.getInstance ().DestroyCustom ();

			showAlertachievement = false;
			// Called after the flag is cleared, so the background is hidden unless an error,
			// loading or two-button alert is still up.
			IsShowAlert ();
			SystemConfig.getInstance ().DisableTouchOnGUI = false;
			UnlockScreen ();
		}
		else{
			AlertMedal.getInstance ().objectLogro = myListLogros [0];
			AlertMedal.getInstance ().ShowAlertMedal ();
		}
	}

	/// <summary>
	/// Starts a medal sequence: returns without locking on a null list, an empty list or a null
	/// first entry; otherwise takes one lock for the whole sequence and shows the first medal,
	/// leaving the rest to HideAlertAchievement.
	/// </summary>
	public void ShowAlertAchievement(List<ObjectLogro> myListLogrosAux)
	{
		if (myListLogrosAux == null) {
			return;
		}
		if (myListLogrosAux.Count == 0) {
			return;
		}
		if (myListLogrosAux [0] == null) {
			return;
		}

		LockScreen ();

		myListLogros = myListLogrosAux;
		showAlertachievement = true;
		// GUI touch stays disabled until HideAlertAchievement empties the queue.
		SystemConfig.getInstance ().DisableTouchOnGUI = true;

		AlertMedal.getInstance ().objectLogro= myListLogros [0];
		AlertMedal.getInstance ().ShowAlertMedal ();
	}

	public void ShowAlertLoading(MenuAlertsUIInterface menuAlertsInterfaceAux = null, int alertoperationAux = -1, bool showButtonCancel = true)
	{
		// Unlike the other panels, the loading panel goes into the field so HideAlertLoading can
		// close it; a second call replaces the reference.
		gePanelAlertInstantiate = Instantiate (gePanelAlert);
		gePanelAlertInstantiate.transform.SetParent (gameObject.transform);
		gePanelAlertInstantiate.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
		gePanelAlertInstantiate.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);

		PanelAlertUI panelAlertUI = gePanelAlertInstantiate.GetComponent<PanelAlertUI> ();

		//Activate buttons
		panelAlertUI.gePanelOptions.SetActive (false);
		panelAlertUI.geButtonAlertClose.SetActive (true);
		// Reuses the generic alert prefab with its loading image switched on.
		panelAlertUI.geImageAlertLoading.SetActive (true);

		showAlertLoading=true;
		LockScreen ();

		panelAlertUI.uiTextAlertTitle.text = LTController.getInstance ().getText ("alertConecting");
		panelAlertUI.uiTextAlertDescription.text = string.Empty;
		panelAlertUI.uiButtonAlertClose.text=LTController.getInstance().getText("alertCancel");
		if (showButtonCancel) {
			// A local copy pins this panel for the cancel listener, so a later call replacing the
			// field does not redirect this cancel to a newer panel.
			GameObject gePanelAlertLoadingInstantiate = gePanelAlertInstantiate;
			// Cancel reports result code 1, then clears the loading flag and releases this panel's
			// lock.
			panelAlertUI.geButtonAlertClose.GetComponent<Button> ().onClick.AddListener (() => {
				if (geSoundManagerBackGround != null) {
					geSoundManagerBackGround.GetComponent<AudioManager> ().PlayFX ("Siguiente");
				}
				if (menuAlertsInterfaceAux != null) {
				    menuAlertsInterfaceAux.RequestAlert (null, alertoperationAux, 1);
				}
				showAlertLoading=false;
				UnlockScreen();
				Destroy (gePanelAlertLoadingInstantiate);
			});
		} else {
			// Without a cancel button, HideAlertLoading is the only call that closes this panel.
			panelAlertUI.geButtonAlertClose.SetActive (false);
		}
	}

	/// <summary>
	/// Closes the panel held in the field and releases one lock; the flag reset and unlock happen
	/// even when no panel is held, so calls should pair one for one with ShowAlertLoading.
	/// </summary>
	public void HideAlertLoading()
	{
		if (gePanelAlertInstantiate != null) {//Close alert
			Destroy (gePanelAlertInstantiate);
		}

		showAlertLoading=false;
		UnlockScreen ();
	}

	public void ShowAlertResultBattle(ObjectBattle resultBattle, MenuAlertsUIInterface menuAlertsInterfaceAux=null, int alertoperationAux=-1)
	{
		gePanelAlertResultBattleInstantiate = Instantiate (gePanelAlertResultBattle);
		gePanelAlertResultBattleInstantiate.transform.SetParent (gameObject.transform);
		// Anchors stretch the panel over the whole canvas, and the offsets push each edge 5 units
		// past it.
		gePanelAlertResultBattleInstantiate.GetComponent<RectTransform>().anchorMin = new Vector2(0,0);
		gePanelAlertResultBattleInstantiate.GetComponent<RectTransform>().anchorMax = new Vector2(1,1);
		gePanelAlertResultBattleInstantiate.GetComponent<RectTransform>().offsetMax = new Vector2(5,5);
		gePanelAlertResultBattleInstantiate.GetComponent<RectTransform>().offsetMin = new Vector2(-5,-5);
		gePanelAlertResultBattleInstantiate.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);

		PanelAlertResultBattleUI panelAlertResultBattleUI = gePanelAlertResultBattleInstantiate.GetComponent<PanelAlertResultBattleUI> ();

		// The first child is the animated body: it starts at 0.6 scale and grows to 1 over one
		// second with an overshooting ease, while the panel's alpha tweens to 0.5 over 0.3
		// seconds.
		GameObject objectAnimation =gePanelAlertResultBattleInstantiate.transform.GetChild(0).gameObject;
		objectAnimation.GetComponent<RectTransform>().localScale=new Vector3(0.6f,0.6f,0.6f);
		LeanTween.alpha(gePanelAlertResultBattleInstantiate.GetComponent<RectTransform>(), 0.5f, 0.3f);
		LeanTween.scale(objectAnimation.GetComponent<RectTransform>(), new Vector3(1,1,1),1).setEase(LeanTweenType.easeOutBack);

		LockScreen ();

		// Game info looked up by the battle's slug builds a two-line level label: subject and
		// course title, then the name and the battle level.
		ObjectJuego newObjectGame= GamesManager.getInstance().GetInfoGame(resultBattle.GameSlug);
		panelAlertResultBattleUI.uiTextAlertLevel.text = GamesManager.getInstance().GetSubjectSystem(newObjectGame.Configsubject)
			+" "+ newObjectGame.Configcoursetitle + "\n"+ UtilsCustom.getInstance().RemoveLSPfromName(newObjectGame.NameFreemium)
			+ ": "+LTController.getInstance().getText("labelLevelBattle")+" "+resultBattle.GameLevel;

		// ResultBattleWinner is read as the master's outcome: the local player won when they are
		// the master and it is true, or when they are not the master and it is false. A rival
		// viewing a battle with ResultBattleWinner false sees the win text.
		if ((resultBattle.ResultBattleWinner && resultBattle.MasterEnano.Username.Equals(PlayerController.getInstance().dataSystem._enanoActual.Username)) ||
			(!resultBattle.ResultBattleWinner && !resultBattle.MasterEnano.Username.Equals(PlayerController.getInstance().dataSystem._enanoActual.Username)))
		{
			panelAlertResultBattleUI.uiTextAlertResult.text ="<color=lime>"+ LTController.getInstance().getText("labelWinBattle")+"</color>";
		}
		else
		{
			panelAlertResultBattleUI.uiTextAlertResult.text = "<color=red>"+LTController.getInstance().getText("labelLostBattle")+"</color>";
		}
			
		//User1
		panelAlertResultBattleUI.uiTextUser1NameUser.text = resultBattle.MasterEnano.Username;
		// A null school or the "Sin Colegio" value shows the localized unknown-school label
		// instead.
		if (resultBattle.MasterEnano.School != null && !resultBattle.MasterEnano.School.Equals("Sin Colegio")) {
			panelAlertResultBattleUI.uiTextUser1School.text = resultBattle.MasterEnano.School;
		} else {
			panelAlertResultBattleUI.uiTextUser1School.text = LTController.getInstance ().getText ("labelUnknownSchool");
		}
		// Each avatar texture becomes a sprite covering the whole texture with a centered pivot.
		Texture2D avatarTexture=UtilsCustom.getInstance().GetAvatarTexture(resultBattle.MasterEnano);
		panelAlertResultBattleUI.imageUser1.sprite=Sprite.Create (avatarTexture, new Rect (0, 0, avatarTexture.width, avatarTexture.height), new Vector2 (.5f, .5f));
		panelAlertResultBattleUI.uiTextUser1Rights.text =resultBattle.ResultBattleUserAnswersCorrect+"";
		// Fails are answers minus correct, so 10 answers with 7 correct shows 3.
		panelAlertResultBattleUI.uiTextUser1Fails.text = (resultBattle.ResultBattleUserAnswers-resultBattle.ResultBattleUserAnswersCorrect)+"";
		panelAlertResultBattleUI.uiTextUser1Score.text = resultBattle.ResultBattleUserscore+"";

		//User2
		panelAlertResultBattleUI.uiTextUser2NameUser.text = resultBattle.RivalEnano.Username;
		if (resultBattle.RivalEnano.School != null && !resultBattle.RivalEnano.School.Equals("Sin Colegio")) {
			panelAlertResultBattleUI.uiTextUser2School.text = resultBattle.RivalEnano.School;
		} else {
			panelAlertResultBattleUI.uiTextUser2School.text = LTController.getInstance ().getText ("labelUnknownSchool");
		}
		Texture2D avatarTexture2=UtilsCustom.getInstance().GetAvatarTexture(resultBattle.RivalEnano);
		panelAlertResultBattleUI.imageUser2.sprite=Sprite.Create (avatarTexture2, new Rect (0, 0, avatarTexture2.width, avatarTexture2.height), new Vector2 (.5f, .5f));
		panelAlertResultBattleUI.uiTextUser2Rights.text = resultBattle.ResultBattleRivalUserAnswersCorrect+"";
		panelAlertResultBattleUI.uiTextUser2Fails.text = (resultBattle.ResultBattleRivalUserAnswers-resultBattle.ResultBattleRivalUserAnswersCorrect)+"";
		panelAlertResultBattleUI.uiTextUser2Score.text = resultBattle.ResultBattleRivalUserscore+"";


		// Close reports result code 0, then goes through HideAlertResultBattle, which acts on the
		// field, the latest result panel.
		panelAlertResultBattleUI.geButtonAlertClose.GetComponent<Button> ().onClick.AddListener (() => {
			if (geSoundManagerBackGround != null)
			{
				geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX ("Siguiente");
			}
			if (menuAlertsInterfaceAux != null) {
			    menuAlertsInterfaceAux.RequestAlert (null, alertoperationAux, 0);
			}

			// Close alert
			HideAlertResultBattle();
		});
	}

	/// <summary>
	/// Releases one lock and destroys the latest result panel if it still exists.
	/// </summary>
	public void HideAlertResultBattle()
	{
		UnlockScreen ();
		if (gePanelAlertResultBattleInstantiate != null) {//Close alert
			Destroy (gePanelAlertResultBattleInstantiate);
		}
	}

	/// <summary>
	/// Notifications appear only in the main and levels scenes; in the login, load and profile
	/// scenes they fall back to a plain error alert with the message's title and description, and
	/// in any other scene nothing is shown.
	/// </summary>
	public void ShowAlertNotification(ObjectMessage objectMessage, MenuAlertsUIInterface menuAlertsInterfaceAux, int alertoperationAux, object myobject = null)
	{
		//Update UI
		if (SceneManager.GetActiveScene().name.Equals("SceneMain") || SceneManager.GetActiveScene().name.Equals("SceneLevels"))
		{
			// With no counted alerts, the blocker and dimming background are removed so the
			// notification appears without them.
			if (countAlerts <= 0) {
				if (GETouchBlock != null) {
					Destroy (GETouchBlock);
				}
				if(gePanelBackGround.activeSelf)
				{
					gePanelBackGround.SetActive(false);
				}
			}

			if(!gameObject.activeSelf)
			{
				gameObject.SetActive(true);
			}

			// The count rises without LockScreen, so no blocker or background is added for this
			// panel.
			countAlerts++;
			GameObject panelAlertNotificationsInstantiate = Instantiate (gePanelAlertNotifications);
			panelAlertNotificationsInstantiate.transform.SetParent (gameObject.transform);
			panelAlertNotificationsInstantiate.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
			panelAlertNotificationsInstantiate.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);

			AlertNotifications alertNotifications = panelAlertNotificationsInstantiate.GetComponent <AlertNotifications>();
			// The panel receives this instance through Open.
			alertNotifications.Open (objectMessage,this);
		}
		else 
		{
			// The fallback ShowAlert takes its own count.

			//UI no init - old UI and mantenance
			if(SceneManager.GetActiveScene().name.Equals("SceneLogin") 
				|| SceneManager.GetActiveScene().name.Equals("SceneLoad") 
				|| SceneManager.GetActiveScene().name.Equals("SceneManagerProfile"))
			{
				//Show
				ShowAlert(objectMessage.Description, null, -1, false, objectMessage.Title);
			}
		}

	}
	
	#region SpecialAlerts
	/// <summary>
	/// Text-entry prompt: OK returns the typed pin text as the request object with result code 1,
	/// and Cancel returns myobject with code 2. Each releases the lock before notifying, then
	/// destroys the panel.
	/// </summary>
	public void ShowAlertInputField(string title, string description, string button1Alert2ButonsAux, string button2Alert2ButonsAux, MenuAlertsUIInterface menuAlertsInterfaceAux, int alertoperationAux, object myobject = null)
	{
		GameObject gePanelAlertInputFieldInstantiate = Instantiate (gePanelAlertInputField);
		gePanelAlertInputFieldInstantiate.transform.SetParent (gameObject.transform);
		gePanelAlertInputFieldInstantiate.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
		gePanelAlertInputFieldInstantiate.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);

		PanelAlertInputFieldUI panelAlertUI = gePanelAlertInputFieldInstantiate.GetComponent<PanelAlertInputFieldUI> ();

		// Counts as a two-button alert for IsShowAlert.
		showAlert2Buttons = true;
		LockScreen ();

		panelAlertUI.uiTextAlertTitle.text = title;
		panelAlertUI.uiTextAlertDescription.text = description;

		panelAlertUI.uiTextAlertOK.text=button1Alert2ButonsAux;
		panelAlertUI.geButtonAlertOK.GetComponent<Button> ().onClick.AddListener (() => {
			if (geSoundManagerBackGround != null)
			{
				geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX ("Siguiente");
			}
			UnlockScreen();
			if (menuAlertsInterfaceAux != null) {
				menuAlertsInterfaceAux.RequestAlert (panelAlertUI.uiInputFieldPin.text, alertoperationAux, 1);
			}
			showAlert2Buttons = false;
			Destroy (gePanelAlertInputFieldInstantiate);
		});

		panelAlertUI.uiTextAlertCancel.text=button2Alert2ButonsAux;
		panelAlertUI.geButtonAlertCancel.GetComponent<Button> ().onClick.AddListener (() => {
			if (geSoundManagerBackGround != null)
			{
				geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX ("Siguiente");
			}
			UnlockScreen();
			if (menuAlertsInterfaceAux != null) {
				menuAlertsInterfaceAux.RequestAlert (myobject, alertoperationAux, 2);
			}
			showAlert2Buttons = false;
			Destroy (gePanelAlertInputFieldInstantiate);
		});
	}
	#endregion
}
