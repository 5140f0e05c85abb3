/*
 * PanelEditProfileSceneManagerProfile.cs
 * Panel see and modify user profile or avatar screen.
 */

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives one form that either creates a child profile or edits and deletes the current one, and
/// ShowPanel picks the mode from its argument before filling the course list, fields, title and
/// avatar picture. The avatar arrows step through Avatares' list and keep idAvatar and the arrow
/// visibility in line with its current index. The create and modify handlers check the fields, show
/// a loading alert and post to WebServiceController with this object as listener. Request then
/// hides the loading alert and reports the result, and success or delete-confirmation alerts call
/// back into RequestAlert, which sends the delete or returns to the Home screen.
/// </summary>
public class PanelEditProfileSceneManagerProfile : PanelFragmentManagerSceneManagerProfile, MenuAlertsUIInterface, WebServiceInterface {
	[Header ("PANEL NEW OR EDIT PROFILE")]
	public InputField uiInputFieldRegisterChildAlias;
	public InputField uiInputFieldRegisterChildName;
	public InputField uiInputFieldRegisterChildPassword;
	public InputField uiInputFieldRegisterChildRepeatPassword;
	public Text uiTextTitle;

	//EDIT PROFILE
	public Image uiImageUserProfile;

	//NEW PROFILE
	public ComboBoxCustom comboBoxCourse;

	/// <summary>
	/// Arrow buttons that CheckAvatarButtons hides at either end of the avatar list.
	/// </summary>
	public GameObject gePreAvatarButton;
	public GameObject geNextAvatarButton;

	/// <summary>
	/// Set by ShowPanel from its argument; true means the form edits the current user.
	/// </summary>
	private bool modeEdit;
	/// <summary>
	/// Avatar id sent with create and edit requests, set in ShowPanel and on each arrow step that
	/// moves.
	/// </summary>
	private int idAvatar;

	/// <summary>
	/// Tags handed to MenuAlertsUI and echoed back to RequestAlert so it can tell which alert was
	/// closed.
	/// </summary>
	int alertOperation_Delete_Profile = 1;
	int alertOperation_Create_Profile_OK = 2;
	int alertOperation_Delete_Profile_OK = 3;
	int alertOperation_Edit_Profile_OK = 4;

	//Show panel new or edit profile
	public override void ShowPanel (object objectAux) {
		// Unboxing cast: an argument that is not a boxed bool throws InvalidCastException.
		modeEdit = (bool)objectAux;

		// Item 0 gets the "choose course" text, which the create and modify checks compare against
		// to reject an unchosen course; items 1 to 6 hold the grades, and the selected index
		// itself is what gets sent as the course.
		comboBoxCourse.Items[0].Caption = LTController.getInstance ().getText ("labelChooseCourse");
		comboBoxCourse.Items[1].Caption = LTController.getInstance ().getText ("1primaria");
		comboBoxCourse.Items[2].Caption = LTController.getInstance ().getText ("2primaria");
		comboBoxCourse.Items[3].Caption = LTController.getInstance ().getText ("3primaria");
		comboBoxCourse.Items[4].Caption = LTController.getInstance ().getText ("4primaria");
		comboBoxCourse.Items[5].Caption = LTController.getInstance ().getText ("5primaria");
		comboBoxCourse.Items[6].Caption = LTController.getInstance ().getText ("6primaria");

		comboBoxCourse.SelectedIndex = 0;
		// The handler sets the camera background to a random opaque colour; Random.Range with int
		// bounds excludes 256, so each channel lies in 0 to 255.
		comboBoxCourse.OnSelectionChanged += (int index) => {
			Camera.main.backgroundColor = new Color32 ((byte)UnityEngine.Random.Range (0, 256), (byte)UnityEngine.Random.Range (0, 256), (byte)UnityEngine.Random.Range (0, 256), 255);
		};

		// Password fields are cleared in both modes, so editing starts with them empty.
		uiInputFieldRegisterChildPassword.text = string.Empty;
		uiInputFieldRegisterChildRepeatPassword.text = string.Empty;

		if (modeEdit) {
			// Called with the current user; the index it leaves is what the arrows and
			// CheckAvatarButtons work from.
			Avatares.getInstance ().GetIndexActualAvatarUser (PlayerController.getInstance ().dataSystem._enanoActual);
			// The starting avatar id is the one stored on the user, so saving without using the
			// arrows keeps it.
			idAvatar = PlayerController.getInstance ().dataSystem._enanoActual.Avatarid;
			
			Texture2D avatarPhotoTexture = UtilsCustom.getInstance ().GetAvatarTexture(PlayerController.getInstance ().dataSystem._enanoActual);
			// The sprite covers the whole texture with a centred pivot.
			uiImageUserProfile.sprite = Sprite.Create(avatarPhotoTexture, new Rect(0, 0, avatarPhotoTexture.width, avatarPhotoTexture.height), new Vector2(0.5f, 0.5f));

			uiInputFieldRegisterChildName.text = PlayerController.getInstance ().dataSystem._enanoActual.FirstName;
			// The stored course number is used directly as the list index, matching how
			// SelectedIndex is sent on save.
			comboBoxCourse.SelectedIndex = PlayerController.getInstance ().dataSystem._enanoActual.Course;
			uiTextTitle.text = LTController.getInstance ().getText ("filedTitleEditProfile") + " " + PlayerController.getInstance ().dataSystem._enanoActual.Username;
		
		} else {
			comboBoxCourse.SelectedIndex = 0;
			uiInputFieldRegisterChildAlias.text = string.Empty;
			uiInputFieldRegisterChildName.text = string.Empty;

			// With null, the index read just below comes from Avatares' own state, and the avatar
			// at that index becomes the default choice.
			Avatares.getInstance ().GetIndexActualAvatarUser (null);
			idAvatar = Avatares.ListAvataresAll [Avatares.getInstance ().IndexAvatarEnanoActual].Avatarid;

			Texture2D avatarPhotoTexture = UtilsCustom.getInstance ().GetAvatarTexture (Avatares.ListAvataresAll[Avatares.getInstance ().IndexAvatarEnanoActual]);
			uiImageUserProfile.sprite = Sprite.Create(avatarPhotoTexture, new Rect(0, 0, avatarPhotoTexture.width, avatarPhotoTexture.height), new Vector2(0.5f, 0.5f));
			// CheckAvatarButtons below sets both arrows again from the index.
			gePreAvatarButton.SetActive (false);
		}
		CheckAvatarButtons ();
	}

	/// <summary>
	/// Each navigation handler plays the same sound only when an audio manager is set, then
	/// switches screen.
	/// </summary>
	public void OnClickShowPanelNewProfile() {
		if (menuManagerUISceneManagerProfile.audioManager != null) {
			menuManagerUISceneManagerProfile.audioManager.PlayFX ("Siguiente");
		}
		menuManagerUISceneManagerProfile.ChangeScreen (UIPanelScreenProfileMenuMain.NewProfile, false);
	}

	public void OnClickShowPanelMyAccount() {
		if (menuManagerUISceneManagerProfile.audioManager != null) {
			menuManagerUISceneManagerProfile.audioManager.PlayFX ("Siguiente");
		}
		menuManagerUISceneManagerProfile.ChangeScreen (UIPanelScreenProfileMenuMain.MyAccount, false);
	}

	public void OnClickCreateProfile() {
		if (menuManagerUISceneManagerProfile.audioManager != null) {
			menuManagerUISceneManagerProfile.audioManager.PlayFX ("Siguiente");
		}

		// Equals(string.Empty) only catches empty fields; a field holding only spaces passes.
		if (uiInputFieldRegisterChildAlias.text.Equals(string.Empty) || uiInputFieldRegisterChildName.text.Equals(string.Empty) || uiInputFieldRegisterChildPassword.text.Equals(string.Empty) || uiInputFieldRegisterChildRepeatPassword.text.Equals(string.Empty)) {
			MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertFillFields"), null, -1, false,string.Empty);
		}
		else if (!uiInputFieldRegisterChildPassword.text.Equals(uiInputFieldRegisterChildRepeatPassword.text)) {
			MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertChildPasswordMatch"), null, -1, false,string.Empty);
		} else if (comboBoxCourse.Items[comboBoxCourse.SelectedIndex].Caption.Equals(LTController.getInstance().getText("labelChooseCourse"))) {
			MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertChildChooseCourse"), null, -1, false,string.Empty);
			}
		else {
			// Reached only when all four fields are filled, the passwords match and a course other
			// than item 0 is chosen; the loading alert stays up until Request hides it.
			MenuAlertsUI.getInstance ().ShowAlertLoading (null, -1, false);
			// Name, alias, password, course index and idAvatar are posted, and this object
			// receives the reply in Request.
			WebServiceController.getInstance ().PostRegisterNewProfile(uiInputFieldRegisterChildName.text, uiInputFieldRegisterChildAlias.text, uiInputFieldRegisterChildPassword.text, comboBoxCourse.SelectedIndex, idAvatar, this);
		}
	}

	public void OnClickModifyProfile() {
		if (menuManagerUISceneManagerProfile.audioManager != null) {
			menuManagerUISceneManagerProfile.audioManager.PlayFX ("Siguiente");
		}

		// Only the name is required here; empty password fields pass because two empty strings
		// match, and the alias field is not read.
		if (uiInputFieldRegisterChildName.text.Equals(string.Empty)) {
			MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertFillFields"), null, -1, false,string.Empty);
		}
		else if (!uiInputFieldRegisterChildPassword.text.Equals(uiInputFieldRegisterChildRepeatPassword.text)) {
			MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertChildPasswordMatch"), null, -1, false,string.Empty);
		} else if (comboBoxCourse.Items[comboBoxCourse.SelectedIndex].Caption.Equals(LTController.getInstance().getText("labelChooseCourse"))) {
			MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertChildChooseCourse"), null, -1, false,string.Empty);
		}
		else {
			MenuAlertsUI.getInstance ().ShowAlertLoading (null, -1, false);
			// The current user's Username is sent in place of an alias, with the new name,
			// password, course index and avatar id.
			WebServiceController.getInstance ().PostEditProfile(uiInputFieldRegisterChildName.text, PlayerController.getInstance().dataSystem._enanoActual.Username, uiInputFieldRegisterChildPassword.text, comboBoxCourse.SelectedIndex, idAvatar, this);

		}
	}


	public void OnClickDeleteProfile() {
		if (menuManagerUISceneManagerProfile.audioManager != null) {
			menuManagerUISceneManagerProfile.audioManager.PlayFX ("Siguiente");
		}
		// Nothing is sent yet; the two-button alert reports back to RequestAlert with the tag
		// alertOperation_Delete_Profile.
		MenuAlertsUI.getInstance ().ShowAlert2Buttons(LTController.getInstance ().getText("alertDeleteProfile"), LTController.getInstance ().getText("buttonYes"), LTController.getInstance ().getText("buttonNo"), this, alertOperation_Delete_Profile, null);
	}

	public void OnClickNextAvatar() {
		if (menuManagerUISceneManagerProfile.audioManager != null) {
			menuManagerUISceneManagerProfile.audioManager.PlayFX ("Siguiente");
		}	

		// Moves only when a later item exists: with 5 avatars, index 3 can step to 4, but at index
		// 4 the test 5 < 5 fails and the click only plays the sound.
		if ((Avatares.getInstance ().IndexAvatarEnanoActual + 1) < Avatares.ListAvataresAll.Count) {
			ObjectAvatar selectAvatar = new ObjectAvatar();
			// The returned avatar supplies idAvatar and the picture; CheckAvatarButtons below
			// reads Avatares' index again.
			selectAvatar = Avatares.getInstance ().GetSelectAvataresUnlockNext();
			idAvatar = selectAvatar.Avatarid;

			// Cancelling first stops a tween from an earlier click still running on the image; the
			// x scale then grows from 0 to 1 over 0.5 seconds with easeOutExpo, ending at 0.9
			// height.
			LeanTween.cancel (uiImageUserProfile.gameObject);
			uiImageUserProfile.transform.localScale =new Vector3(0,0.8f,1);

			Texture2D avatarPhotoTexture = UtilsCustom.getInstance ().GetAvatarTexture(selectAvatar);
			uiImageUserProfile.sprite = Sprite.Create(avatarPhotoTexture, new Rect(0, 0, avatarPhotoTexture.width, avatarPhotoTexture.height), new Vector2(0.5f, 0.5f));

			LeanTween.scale( uiImageUserProfile.GetComponent<RectTransform>(), new Vector3(1,0.9f,1), 0.5f).setEase(LeanTweenType.easeOutExpo);

			CheckAvatarButtons ();
		}
	}

	public void OnClickPreviousAvatar() {
		if (menuManagerUISceneManagerProfile.audioManager != null) {
			menuManagerUISceneManagerProfile.audioManager.PlayFX ("Siguiente");
		}	

		// Steps back only while the index is above 0.
		if ((Avatares.getInstance ().IndexAvatarEnanoActual) > 0) {
			ObjectAvatar selectAvatar = new ObjectAvatar();
			selectAvatar = Avatares.getInstance ().GetSelectAvataresUnlockPrevious();
			idAvatar = selectAvatar.Avatarid;

			LeanTween.cancel (uiImageUserProfile.gameObject);
			uiImageUserProfile.transform.localScale =new Vector3(0,0.8f,1);

			Texture2D avatarPhotoTexture = UtilsCustom.getInstance ().GetAvatarTexture(selectAvatar);
			uiImageUserProfile.sprite = Sprite.Create(avatarPhotoTexture, new Rect(0, 0, avatarPhotoTexture.width, avatarPhotoTexture.height), new Vector2(0.5f, 0.5f));

			LeanTween.scale( uiImageUserProfile.GetComponent<RectTransform>(), new Vector3(1,0.9f,1), 0.5f).setEase(LeanTweenType.easeOutExpo);

			CheckAvatarButtons ();
		}
	}

	/// <summary>
	/// Hides Next at the last index and Previous at 0: with 5 avatars, index 4 hides Next and index
	/// 0 hides Previous, and with a single avatar both are hidden.
	/// </summary>
	private void CheckAvatarButtons() {
		//Next button
		if (Avatares.getInstance ().IndexAvatarEnanoActual == (Avatares.ListAvataresAll.Count - 1)) {
			geNextAvatarButton.SetActive (false);
		} else {
			geNextAvatarButton.SetActive (true);
		}

		//Previous button
		if (Avatares.getInstance ().IndexAvatarEnanoActual == 0) {
			gePreAvatarButton.SetActive (false);
		} else {
			gePreAvatarButton.SetActive (true);
		}
	}


	//Respuesta al Request
	public void Request(object myobject, int operation, int HTTP_StatusCode) {
		// Each branch first hides the loading alert shown before the post. Success shows an alert
		// tagged for RequestAlert and logs one analytics event between its own session start and
		// end; errors pass no listener and tag -1, so no callback follows.
		if (operation == 35) {//create new profile
			MenuAlertsUI.getInstance ().HideAlertLoading ();
			if (HTTP_StatusCode == 200) {
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertRegisterProfileOk"), this,alertOperation_Create_Profile_OK, false,string.Empty);
				GoogleAnalytics.getInstance ().analytics.TrackSession (true);
				GoogleAnalytics.getInstance ().analytics.TrackEvent (GoogleAnalytics.getInstance ().GetCategory (), UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name, "buttonNewChild", 1);
				GoogleAnalytics.getInstance ().analytics.TrackSession (false);
			}
			else if (HTTP_StatusCode == 400) {
				// Status 400 shows the alias-exists text for create and edit alike.
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertErrorChildAliasExist"),null,-1,false,string.Empty);
			}
			else{
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertErrorConexion"),null,-1,false,string.Empty);
			}
		} else if (operation == 36) {//  edit profile
			MenuAlertsUI.getInstance ().HideAlertLoading ();
			if (HTTP_StatusCode == 200) {
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertEditProfileOk"), this, alertOperation_Edit_Profile_OK, false,string.Empty);
				GoogleAnalytics.getInstance ().analytics.TrackSession (true);
				GoogleAnalytics.getInstance ().analytics.TrackEvent (GoogleAnalytics.getInstance ().GetCategory (), UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name, "buttonEditChild", 1);
				GoogleAnalytics.getInstance ().analytics.TrackSession (false);
			}
			else if (HTTP_StatusCode == 400) {
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertErrorChildAliasExist"),null,-1,false,string.Empty);
			}
			else{
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertErrorConexion"),null,-1,false,string.Empty);
			}
			
		} else if (operation == 37) {//delete profile
			MenuAlertsUI.getInstance ().HideAlertLoading ();
			if (HTTP_StatusCode == 200) {
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertDeleteProfileOk"), this, alertOperation_Delete_Profile_OK, false,string.Empty);
				GoogleAnalytics.getInstance ().analytics.TrackSession (true);
				GoogleAnalytics.getInstance ().analytics.TrackEvent (GoogleAnalytics.getInstance ().GetCategory (), UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name, "buttonRemoveChild", 1);
				GoogleAnalytics.getInstance ().analytics.TrackSession (false);
			}
			else{
				// Delete has no 400 case, so any status other than 200 shows the connection error.
				MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("alertErrorConexion"),null,-1,false,string.Empty);
			}
			
		}
	}

	//Respues si en el Alert hemos puesto algún botón más
	public void RequestAlert(object myobject, int operationAlert, int button) {
		// Only button 1 on the delete confirmation posts the delete of the current username; any
		// other button closes it with nothing sent.
		if (operationAlert == alertOperation_Delete_Profile && button == 1) {
			MenuAlertsUI.getInstance ().ShowAlertLoading (null,-1,false);
			WebServiceController.getInstance ().PostDeleteProfile(PlayerController.getInstance ().dataSystem._enanoActual.Username,this);
			return;
		}

		// After any success alert, button 1 returns to Home; other buttons just close the alert.
		if (operationAlert == alertOperation_Create_Profile_OK || operationAlert == alertOperation_Delete_Profile_OK || operationAlert == alertOperation_Edit_Profile_OK) {
			if (button == 1) {
				//Vamos al panel perfiles
				menuManagerUISceneManagerProfile.ChangeScreen (UIPanelScreenProfileMenuMain.Home, true);
			}
			return;
		}

	}

}
