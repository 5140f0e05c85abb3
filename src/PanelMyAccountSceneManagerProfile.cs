/*
 * PanelMyAccountSceneManagerProfile.cs
 * Panel of the user manager's own account (MyAccount screen).
 */

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// My account screen of the profile scene: the user manager changes the account's password and
/// mobile on the platform (PostModifyUserManager, operation 38). An empty password keeps the one
/// the account has.
/// </summary>
public class PanelMyAccountSceneManagerProfile : PanelFragmentManagerSceneManagerProfile, MenuAlertsUIInterface, WebServiceInterface {
	[Header ("PANEL MY ACCOUNT")]
	public Text uiTextName;
	public InputField uiInputFieldPassword;
	public InputField uiInputFieldRepeatPassword;
	public InputField uiInputFieldMobile;

	int alertOperation_Modify_OK = 1;

	public override void ShowPanel () {
		uiTextName.text = PlayerController.getInstance ().dataSystem.userManager.FirstName;
		uiInputFieldMobile.text = PlayerController.getInstance ().dataSystem.userManager.Mobile;
		uiInputFieldPassword.text = string.Empty;
		uiInputFieldRepeatPassword.text = string.Empty;
	}

	public void OnClickModifyAccount () {
		if (menuManagerUISceneManagerProfile.audioManager != null) {
			menuManagerUISceneManagerProfile.audioManager.PlayFX ("Siguiente");
		}
		if (!uiInputFieldPassword.text.Equals (uiInputFieldRepeatPassword.text)) {
			MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertChildPasswordMatch"), null, -1, false, string.Empty);
		} else {
			MenuAlertsUI.getInstance ().ShowAlertLoading (null, -1, false);
			WebServiceController.getInstance ().PostModifyUserManager (uiInputFieldPassword.text, uiInputFieldMobile.text, string.Empty, this);
		}
	}

	public void Request (object myobject, int operation, int HTTP_StatusCode) {
		if (operation == 38) {
			MenuAlertsUI.getInstance ().HideAlertLoading ();
			if (HTTP_StatusCode == 200) {
				PlayerController.getInstance ().dataSystem.userManager.Mobile = uiInputFieldMobile.text;
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertModifyUserManagerOk"), this, alertOperation_Modify_OK, false, string.Empty);
			} else {
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertErrorConexion"), null, -1, false, string.Empty);
			}
		}
	}

	// Accepting the confirmation goes back to the profiles.
	public void RequestAlert (object myobject, int operationAlert, int button) {
		if (operationAlert == alertOperation_Modify_OK && button == 1) {
			menuManagerUISceneManagerProfile.ChangeScreen (UIPanelScreenProfileMenuMain.Home);
		}
	}
}
