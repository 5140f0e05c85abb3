/*
 * Checks the sign-up form, sends it to the platform and turns the reply into an alert. Only the
 * success alert is shown with this object as listener, so its accept button reaches RequestAlert
 * and returns to the login scene. The background sound object is looked up once in Awake and may
 * be missing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Sign-up of a user manager (family account) in SceneLoginUserManager: an e-mail and a password
/// typed twice are sent to the platform (RegisterUserManager, operation 2). A registered account
/// goes back to the login, where it logs in with them; a 400 means the e-mail is taken.
/// </summary>
public class SceneLoginUserManagerMenuUIController : MonoBehaviour, MenuAlertsUIInterface, WebServiceInterface {

	public InputField uiInputFieldEmail;
	public InputField uiInputFieldPassword;
	public InputField uiInputFieldRepeatPassword;

	private AudioManager audioManager;
	/// <summary>
	/// Passed with the success alert so RequestAlert can tell it apart; every other alert here
	/// passes no listener and -1.
	/// </summary>
	private int alertOperation_Register_OK = 1;

	void Awake () {
		GameObject soundManagerGo = GameObject.Find ("SoundManagerBackGround");
		if (soundManagerGo != null) {
			// When SoundManagerBackGround is not in the scene audioManager stays null, so each
			// sound call checks it first.
			audioManager = soundManagerGo.GetComponent<AudioManager> ();
		}
	}

	public void OnClickRegister () {
		if (audioManager != null) {
			audioManager.PlayFX ("Siguiente");
		}
		// All three fields must be filled before the passwords are compared, so an empty form
		// reports missing fields rather than a mismatch.
		if (uiInputFieldEmail.text.Equals (string.Empty) || uiInputFieldPassword.text.Equals (string.Empty) || uiInputFieldRepeatPassword.text.Equals (string.Empty)) {
			MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertFillFields"), null, -1, false, string.Empty);
		} else if (!uiInputFieldPassword.text.Equals (uiInputFieldRepeatPassword.text)) {
			MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertChildPasswordMatch"), null, -1, false, string.Empty);
		} else {
			MenuAlertsUI.getInstance ().ShowAlertLoading (null, -1, false);
			WebServiceController.getInstance ().RegisterUserManager (uiInputFieldEmail.text, uiInputFieldPassword.text, string.Empty, null, this);
		}
	}

	public void OnClickBack () {
		if (audioManager != null) {
			audioManager.PlayFX ("Anterior");
		}
		SceneManager.LoadScene ("SceneLogin");
	}

	public void Request (object myobject, int operation, int HTTP_StatusCode) {
		if (operation == 2) {
			// The loading alert shown by OnClickRegister is hidden for every status before the
			// result alert appears.
			MenuAlertsUI.getInstance ().HideAlertLoading ();
			if (HTTP_StatusCode == 200) {
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertRegisterUserManagerOk"), this, alertOperation_Register_OK, false, string.Empty);
			} else if (HTTP_StatusCode == 400) {
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertErrorUserManagerExist"), null, -1, false, string.Empty);
			} else {
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertErrorConexion"), null, -1, false, string.Empty);
			}
		}
	}

	public void RequestAlert (object myobject, int operationAlert, int button) {
		// Only button 1 of the success alert leaves the scene; any other button keeps the form on
		// screen.
		if (operationAlert == alertOperation_Register_OK && button == 1) {
			SceneManager.LoadScene ("SceneLogin");
		}
	}
}
