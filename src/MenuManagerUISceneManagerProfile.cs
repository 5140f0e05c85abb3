/*
 * Drives the profile menu by showing one of four panels at a time and tracking the current one in
 * actualScreen. It also handles the back button and the Escape key. Awake finds the background
 * sound manager and prepares the store, and Start opens the Home panel. Pressing the back button
 * on Home logs the user out and returns to the login scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManagerUISceneManagerProfile : MonoBehaviour
{
	public AudioManager audioManager;

	public UIPanelScreenProfileMenuMain actualScreen;

	public GameObject geButtonBack;

	#region Panels
	[Header ("PANEL")]
	public GameObject gePanelProfile;
	public GameObject gePanelMyAccount;
	public GameObject gePanelNewProfile;
	public GameObject gePanelEditProfile;
	#endregion

	void Awake ()
	{
		GameObject soundManagerGo = GameObject.Find ("SoundManagerBackGround");
		if (soundManagerGo != null) {
			audioManager = soundManagerGo.GetComponent<AudioManager> ();
		}

		// Claro builds skip store initialization, but pending purchases are still checked below
		// after the send flag is reset.
		if (SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Claro) {
			StoreController.getInstance ().InicializeStore ();
		}
		PlayerController.getInstance ().dataSystem.userManager.PendingPurchaseSendServer = false;

		StoreController.getInstance ().CheckPendingPurchases ();

	}

	void Start ()
	{
		actualScreen = UIPanelScreenProfileMenuMain.Home;
		ChangeScreen (actualScreen);
	}

	void Update ()
	{		
		if (Input.GetKeyDown (KeyCode.Escape)) {

			if (audioManager != null) {
				audioManager.PlayFX ("Siguiente");
			}

			// Escape on Home goes straight to the login scene without clearing the session data
			// that Back clears; on the other screens it returns to Home.
			switch (actualScreen) {
			case UIPanelScreenProfileMenuMain.Home:
				GoogleMobileAdsCustom.getInstance().CleanAll();
				SceneManager.LoadScene ("SceneLogin");
				break;
			case UIPanelScreenProfileMenuMain.MyAccount:
				ChangeScreen (UIPanelScreenProfileMenuMain.Home);
				break;
			case UIPanelScreenProfileMenuMain.NewProfile:
				ChangeScreen (UIPanelScreenProfileMenuMain.Home);
				break;
			case UIPanelScreenProfileMenuMain.EditProfile:
				ChangeScreen (UIPanelScreenProfileMenuMain.Home);
				break;
			default:
				break;
			}
		}

	}

	/// <summary>
	/// Home resets the selected profile to a new Enano, hides only the panel of the current screen
	/// and shows the profile list. The other screens hide the list and show the back button. Going
	/// from Home to Home, as in Start, hides no panel.
	/// </summary>
	public void ChangeScreen (UIPanelScreenProfileMenuMain screenMenuMainChange, bool forceRefresh = false)
	{
		switch (screenMenuMainChange) {
		case UIPanelScreenProfileMenuMain.Home:
			PlayerController.getInstance ().dataSystem._enanoActual = new Enano ();
			switch (actualScreen) {
			case UIPanelScreenProfileMenuMain.MyAccount:
				gePanelMyAccount.SetActive (false);
				break;
			case UIPanelScreenProfileMenuMain.NewProfile:
				
				gePanelNewProfile.SetActive(false);
				break;
			case UIPanelScreenProfileMenuMain.EditProfile:
				gePanelEditProfile.SetActive (false);
				break;
			default:
				break;
			}

			geButtonBack.SetActive (false);
			gePanelProfile.SetActive (true);
			gePanelProfile.GetComponent<PanelFragmentManagerSceneManagerProfile> ().ShowPanel (forceRefresh);
			actualScreen = UIPanelScreenProfileMenuMain.Home;
			break;
		case UIPanelScreenProfileMenuMain.MyAccount:
			gePanelProfile.SetActive (false);
			geButtonBack.SetActive (true);
			gePanelMyAccount.SetActive (true);
			gePanelMyAccount.GetComponent<PanelFragmentManagerSceneManagerProfile> ().ShowPanel ();
			actualScreen = UIPanelScreenProfileMenuMain.MyAccount;
			break;
		case UIPanelScreenProfileMenuMain.NewProfile:
			gePanelProfile.SetActive (false);
			geButtonBack.SetActive (true);
			gePanelNewProfile.SetActive (true);
			gePanelNewProfile.GetComponent<PanelFragmentManagerSceneManagerProfile>().ShowPanel(false);
			actualScreen = UIPanelScreenProfileMenuMain.NewProfile;
			break;
		case UIPanelScreenProfileMenuMain.EditProfile:
			gePanelProfile.SetActive (false);
			geButtonBack.SetActive (true);
			gePanelEditProfile.SetActive (true);
			gePanelEditProfile.GetComponent<PanelFragmentManagerSceneManagerProfile> ().ShowPanel (true);
			actualScreen = UIPanelScreenProfileMenuMain.EditProfile;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// From a sub-screen, returns to Home. From Home, it clears the login flag, the profile, the
	/// user manager and the session credentials, saves, marks the user as logged out, clears ads
	/// and loads the login scene.
	/// </summary>
	public void Back ()
	{
		if (audioManager != null) {
			audioManager.PlayFX ("Siguiente");
		}

		if (actualScreen != UIPanelScreenProfileMenuMain.MyAccount && actualScreen != UIPanelScreenProfileMenuMain.NewProfile && actualScreen != UIPanelScreenProfileMenuMain.EditProfile) {
			PlayerController.getInstance ().dataSystem.loginUserManager = false;
			PlayerController.getInstance ().dataSystem._enanoActual = new Enano ();
			PlayerController.getInstance ().dataSystem.userManager = new ObjectUserManager ();
			PlayerController.getInstance ().dataSystem.usernameSession = string.Empty;
			PlayerController.getInstance ().dataSystem.passwordSession = string.Empty;
			PlayerController.getInstance ().SaveGame ();
			PlayerController.getInstance ().SetUserLogin (false);
			GoogleMobileAdsCustom.getInstance().CleanAll();
			SceneManager.LoadScene ("SceneLogin");
		} else {
			ChangeScreen (UIPanelScreenProfileMenuMain.Home);
		}
	}
}
