/*
 * PanelProfileSceneManagerProfile.cs
 * Panel with the profiles of the user manager (Home screen).
 */

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Home screen of the profile scene: one list row per profile of the account (child 0 the name,
/// child 1 the avatar). A row's buttons (ButtonControllerListViewSceneManagerProfile) open the
/// profile to edit or to play.
/// </summary>
public class PanelProfileSceneManagerProfile : PanelFragmentManagerSceneManagerProfile, WebServiceInterface {
	[Header ("PANEL PROFILES")]
	public ListViewController listViewProfiles;

	/// <summary>
	/// objectAux is a boxed bool: true asks the platform for the profiles again (after one was
	/// created, edited or deleted); false lists the ones already loaded.
	/// </summary>
	public override void ShowPanel (object objectAux) {
		if ((bool)objectAux) {
			MenuAlertsUI.getInstance ().ShowAlertLoading (null, -1, false);
			WebServiceController.getInstance ().GetUserInfo (this);
		} else {
			RefreshList ();
		}
	}

	private void RefreshList () {
		listViewProfiles.AddItems (PlayerController.getInstance ().dataSystem.userManager.MyListProfiles.Count);
		for (int i = 0; i < listViewProfiles.GetListItems ().Count; i++) {
			GameObject geItem = listViewProfiles.GetListItems () [i];
			Enano profile = PlayerController.getInstance ().dataSystem.userManager.MyListProfiles [i];
			geItem.transform.GetChild (0).GetComponent<Text> ().text = profile.FirstName;
			Texture2D avatarTexture = UtilsCustom.getInstance ().GetAvatarTexture (profile);
			geItem.transform.GetChild (1).GetComponent<Image> ().sprite = Sprite.Create (avatarTexture, new Rect (0, 0, avatarTexture.width, avatarTexture.height), new Vector2 (0.5f, 0.5f));
			foreach (ButtonControllerListViewSceneManagerProfile button in geItem.GetComponentsInChildren<ButtonControllerListViewSceneManagerProfile> ()) {
				button.panelProfileSceneManagerProfile = this;
				button.enanoSelected = profile;
				button.geButtonFather = geItem;
			}
		}
	}

	/// <summary>
	/// The edit button opens the profile in the edit screen; the row itself chooses the profile to
	/// play and opens the main menu.
	/// </summary>
	public void OnClickItemListview (Enano enanoSelected, bool buttonEdit, GameObject geButtonFather) {
		if (menuManagerUISceneManagerProfile.audioManager != null) {
			menuManagerUISceneManagerProfile.audioManager.PlayFX ("Siguiente");
		}
		PlayerController.getInstance ().dataSystem._enanoActual = enanoSelected;
		if (buttonEdit) {
			menuManagerUISceneManagerProfile.ChangeScreen (UIPanelScreenProfileMenuMain.EditProfile);
		} else {
			// The stars of the profile's games arrive in the background.
			WebServiceController.getInstance ().GetListStar (null);
			SceneManager.LoadScene ("SceneMain");
		}
	}

	public void Request (object myobject, int operation, int HTTP_StatusCode) {
		if (operation == 9) {
			MenuAlertsUI.getInstance ().HideAlertLoading ();
			if (HTTP_StatusCode == 200) {
				RefreshList ();
			} else {
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertErrorConexion"), null, -1, false, string.Empty);
			}
		}
	}
}
