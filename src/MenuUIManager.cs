using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu (object CanvasControllerMenuManager): switches between the courses (planets), the
/// subjects of the opened course and the games of a subject, hides them all while a new medal
/// shows, and changes the language. While showHelp is true the subject and course buttons ignore
/// touches.
/// </summary>
public class MenuUIManager : MonoBehaviour, LTInterface, WebServiceInterface {

	public static bool showHelp = false;

	public AudioManager audioManager;

	public UIPanelScreenMenuManager actualPanel = UIPanelScreenMenuManager.Planets;
	private UIPanelScreenMenuManager lastPanel = UIPanelScreenMenuManager.Planets;

	[Header ("PANEL")]
	public GameObject gePanelPlanets;
	public GameObject gePanelSubjects;
	public GameObject gePanelGames;
	public Button[] uiButtons;

	private string preselectedLanguage = string.Empty;

	void Awake () {
		GameObject soundManagerGo = GameObject.Find ("SoundManagerBackGround");
		if (soundManagerGo != null) {
			audioManager = soundManagerGo.GetComponent<AudioManager> ();
		}
	}

	// The child's messages are listed; Request shows each unread one.
	void Start () {
		if (SystemConfig.getInstance ().modeCompile == SystemConfig.ModeCompile.GameCenter) {
			WebServiceController.getInstance ().GetListMessages (PlayerController.getInstance ().dataSystem._enanoActual.Id, this);
		}
	}

	/// <summary>
	/// Shows only the panel asked for (none for NuevaMedalla). With saveLast the panel being left
	/// is kept for VolverDesdeMedalla.
	/// </summary>
	public void ChangePanel (UIPanelScreenMenuManager panel, bool saveLast = false) {
		if (saveLast) {
			lastPanel = actualPanel;
		}
		gePanelPlanets.SetActive (panel == UIPanelScreenMenuManager.Planets);
		gePanelSubjects.SetActive (panel == UIPanelScreenMenuManager.Subjects);
		gePanelGames.SetActive (panel == UIPanelScreenMenuManager.Games);
		actualPanel = panel;
	}

	public void VolverDesdeMedalla () {
		ChangePanel (lastPanel);
	}

	/// <summary>
	/// A course has been opened: its subjects are shown.
	/// </summary>
	public void ChangeScreenPlanets () {
		ChangePanel (UIPanelScreenMenuManager.Subjects);
	}

	/// <summary>
	/// The games of the subject just chosen (GamesManager.GetGamesSubject) are shown.
	/// </summary>
	public void ShowPanelGames () {
		ChangePanel (UIPanelScreenMenuManager.Games);
	}

	public void UnlockAllButons () {
		foreach (Button button in uiButtons) {
			button.interactable = true;
		}
	}

	public void HideAlertShop () {
		UnlockAllButons ();
	}

	public void FinishPurchaseAlertShop () {
		UnlockAllButons ();
	}

	/// <summary>
	/// Choosing the language already in use changes nothing; another one is loaded (FinishLoadLT).
	/// </summary>
	public void OnClickChangeLanguage (string language) {
		if (audioManager != null) {
			audioManager.PlayFX ("Siguiente");
		}
		preselectedLanguage = language;
		if (!SystemConfig.getInstance ().actualLanguage.iso.Equals (language)) {
			MenuAlertsUI.getInstance ().ShowAlertLoading (null, -1, false);
			LTController.getInstance ().ChangeLanguage (language, this, -1);
		}
	}

	/// <summary>
	/// The platform is told the new language of a logged-in user, and the menu is loaded again so
	/// every text and the games list come in that language.
	/// </summary>
	public void FinishLoadLT (bool error, int operation) {
		MenuAlertsUI.getInstance ().HideAlertLoading ();
		if (error) {
			MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("errorDownloadingLanguage"), null, -1, false, string.Empty);
			return;
		}
		LTController.getInstance ().ForeceChangeLanguage (preselectedLanguage);
		if (PlayerController.getInstance ().dataSystem._login) {
			WebServiceController.getInstance ().PostChangeLanguage (preselectedLanguage, this);
		}
		GamesManager.getInstance ().LoadMyListSystemGames ();
		SceneManager.LoadScene ("SceneMain");
	}

	public void Request (object myobject, int operation, int HTTP_StatusCode) {
		if (operation == WebServiceController.SIOperation_GetListMessages && HTTP_StatusCode == 200) {
			foreach (ObjectMessage message in (System.Collections.Generic.List<ObjectMessage>)myobject) {
				if (!message.Readed) {
					MenuAlertsUI.getInstance ().ShowAlertNotification (message, null, -1);
				}
			}
		}
	}
}
