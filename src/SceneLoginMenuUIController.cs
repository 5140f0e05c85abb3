using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Login screen (object CanvasControllerLogin). Child 0 holds the login panel and child 1 the games
/// info panel. The platform answers the login (operation 10) and then the user info (operation 9):
/// a user manager goes on to the profiles, a child straight to the main menu.
/// </summary>
public class SceneLoginMenuUIController : MonoBehaviour, WebServiceInterface {

	public InputField uiInputFieldUser;
	public InputField uiInputFieldPassword;
	public PanelInfoSceneLevels panelInfoSceneLevels;

	private AudioManager audioManager;

	void Awake () {
		GameObject soundManagerGo = GameObject.Find ("SoundManagerBackGround");
		if (soundManagerGo != null) {
			audioManager = soundManagerGo.GetComponent<AudioManager> ();
		}
	}

	public void OnClickLogin () {
		if (audioManager != null) {
			audioManager.PlayFX ("Siguiente");
		}
		if (uiInputFieldUser.text.Equals (string.Empty) || uiInputFieldPassword.text.Equals (string.Empty)) {
			MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertFillFields"), null, -1, false, string.Empty);
		} else {
			MenuAlertsUI.getInstance ().ShowAlertLoading (null, -1, false);
			WebServiceController.getInstance ().LoginEnano (uiInputFieldUser.text, uiInputFieldPassword.text, this);
		}
	}

	/// <summary>
	/// A family without an account signs up its user manager first (SceneLoginUserManager).
	/// </summary>
	public void OnClickSignUp () {
		if (audioManager != null) {
			audioManager.PlayFX ("Siguiente");
		}
		SceneManager.LoadScene ("SceneLoginUserManager");
	}

	/// <summary>
	/// The "more games" sign opens the info panel with every game.
	/// </summary>
	public void ClickShowGames () {
		if (audioManager != null) {
			audioManager.PlayFX ("Siguiente");
		}
		panelInfoSceneLevels.gameObject.SetActive (true);
		panelInfoSceneLevels.ShowPanel ();
	}

	public void Request (object myobject, int operation, int HTTP_StatusCode) {
		if (operation == 10) {
			if (HTTP_StatusCode == 200) {
				WebServiceController.getInstance ().GetUserInfo (this);
			} else {
				// The platform refuses a wrong user or password with an error status.
				MenuAlertsUI.getInstance ().HideAlertLoading ();
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertErrorLogin"), null, -1, false, string.Empty);
			}
		} else if (operation == 9) {
			MenuAlertsUI.getInstance ().HideAlertLoading ();
			if (HTTP_StatusCode == 200) {
				// The session is kept so the next start logs in by itself (SceneLoad).
				PlayerController.getInstance ().dataSystem.usernameSession = uiInputFieldUser.text;
				PlayerController.getInstance ().dataSystem.passwordSession = uiInputFieldPassword.text;
				PlayerController.getInstance ().SetUserLogin (true);
				PlayerController.getInstance ().SaveGame ();
				if (PlayerController.getInstance ().dataSystem.loginUserManager) {
					SceneManager.LoadScene ("SceneManagerProfile");
				} else {
					WebServiceController.getInstance ().GetListStar (null);
					SceneManager.LoadScene ("SceneMain");
				}
			} else {
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertErrorConexion"), null, -1, false, string.Empty);
			}
		}
	}
}
