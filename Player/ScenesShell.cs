using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
	/// <summary>The app's own screens: login, the user manager's profiles, the main menu and the levels screen of a game.</summary>
	public static partial class Scenes
	{
		/// <summary>Login: alias and password typed in the fields or on the on-screen keyboard; the "more games" sign opens the games info.</summary>
		static void SceneLogin()
		{
			Sound();
			Obj("EventSystem", (Transform)null, typeof(EventSystem));
			var canvas = Obj("CanvasControllerLogin", (Transform)null, typeof(Canvas), typeof(SceneLoginMenuUIController));
			var login = Get<SceneLoginMenuUIController>(canvas);
			var panel = Obj("PanelLogin", canvas);
			Text("TextTitle", panel);
			Obj("ImageLogo", panel, typeof(Image));
			var fields = Obj("PanelFields", panel); // child 2: the keyboard lifts it
			login.uiInputFieldUser = Field("UIInputFieldAliasChild", fields);
			login.uiInputFieldPassword = Field("UIInputFieldPasswordChild", fields);
			login.uiInputFieldPassword.contentType = InputField.ContentType.Password;
			Btn("ButtonLogin", fields, login.OnClickLogin);

			var info = Obj("PanelInfoGames", canvas, typeof(PanelInfoSceneLevels)); // child 1
			var games = login.panelInfoSceneLevels = Get<PanelInfoSceneLevels>(info);
			games.canvasSceneLogin = login;
			games.canvasSceneLevels = Empty<CanvasSceneLevels>();
			games.cameraController = Empty<CameraControllerGamesSelectLevel>();
			games.titleTop = Text("TextTitleTop", info);
			games.noGamesText = Text("TextNoGames", info).gameObject;
			games.listViewInfo = ListView("ListViewInfo", info, "Prefabs/Shell/ItemGame");
			Btn("ButtonCloseInfo", info, games.OnClickClose);
			info.SetActive(false);

			var sign = Obj("CartelMasJuegosLogin", (Transform)null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(CartelMasJuegosLogin));
			sign.transform.position = new Vector3(5, 2, 0);
			Get<Rigidbody2D>(sign).isKinematic = true;
			Get<CartelMasJuegosLogin>(sign).canvasLogin = login;
			Get<CartelMasJuegosLogin>(sign).spriteRenderer = Get<SpriteRenderer>(sign);
			OnScreenKeyboard(login);
		}

		/// <summary>Sign-up of a user manager: e-mail and password typed twice.</summary>
		static void SceneLoginUserManager()
		{
			Sound();
			var canvas = Obj("CanvasControllerLoginUserManager", (Transform)null, typeof(Canvas), typeof(SceneLoginUserManagerMenuUIController));
			var register = Get<SceneLoginUserManagerMenuUIController>(canvas);
			register.uiInputFieldEmail = Field("UIInputFieldEmail", canvas);
			register.uiInputFieldPassword = Field("UIInputFieldPassword", canvas);
			register.uiInputFieldRepeatPassword = Field("UIInputFieldRepeatPassword", canvas);
			Btn("ButtonRegister", canvas, register.OnClickRegister);
			Btn("ButtonBack", canvas, register.OnClickBack);
		}

		/// <summary>The user manager's profiles: the list (a row plays, its edit button edits), a new profile, editing or deleting one, and the account.</summary>
		static void SceneManagerProfile()
		{
			Sound();
			var canvas = Obj("CanvasControllerMenuManager", (Transform)null, typeof(Canvas), typeof(MenuManagerUISceneManagerProfile));
			var menu = Get<MenuManagerUISceneManagerProfile>(canvas);
			menu.geButtonBack = Btn("ButtonBack", canvas, menu.Back).gameObject;

			menu.gePanelProfile = Obj("PanelProfile", canvas, typeof(PanelProfileSceneManagerProfile));
			var profiles = Get<PanelProfileSceneManagerProfile>(menu.gePanelProfile);
			profiles.listViewProfiles = ListView("ListViewProfiles", menu.gePanelProfile, "Prefabs/Shell/ItemProfile");
			Btn("ButtonLogout", menu.gePanelProfile, menu.Back);

			var panels = new PanelEditProfileSceneManagerProfile[2];
			for (int i = 0; i < 2; i++)
			{
				var g = Obj(i == 0 ? "PanelNewProfile" : "PanelEditProfile", canvas, typeof(PanelEditProfileSceneManagerProfile));
				var edit = panels[i] = Get<PanelEditProfileSceneManagerProfile>(g);
				edit.uiTextTitle = Text("TextTitle", g);
				edit.uiInputFieldRegisterChildAlias = Field("UIInputFieldRegisterChildAlias", g);
				edit.uiInputFieldRegisterChildName = Field("UIInputFieldRegisterChildName", g);
				edit.uiInputFieldRegisterChildPassword = Field("UIInputFieldRegisterChildPassword", g);
				edit.uiInputFieldRegisterChildRepeatPassword = Field("UIInputFieldRegisterChildRepeatPassword", g);
				edit.uiImageUserProfile = Get<Image>(Obj("ImageUserProfile", g, typeof(Image)));
				edit.gePreAvatarButton = Btn("ButtonPreviousAvatar", g, edit.OnClickPreviousAvatar).gameObject;
				edit.geNextAvatarButton = Btn("ButtonNextAvatar", g, edit.OnClickNextAvatar).gameObject;
				var combo = edit.comboBoxCourse = Get<ComboBoxCustom>(Obj("ComboBoxCourse", g, typeof(ComboBoxCustom)));
				combo.mainText = Text("TextCourse", combo.gameObject);
				combo.Items = new ComboBoxItem[7];
				for (int c = 0; c < 7; c++)
				{
					combo.Items[c] = new ComboBoxItem(string.Empty);
					int index = c;
					Btn("ItemCourse" + c, combo.gameObject, () => combo.SelectedIndex = index);
				}
				if (i == 0) Btn("ButtonCreateProfile", g, edit.OnClickCreateProfile);
				else
				{
					Btn("ButtonModifyProfile", g, edit.OnClickModifyProfile);
					Btn("ButtonDeleteProfile", g, edit.OnClickDeleteProfile);
				}
				g.SetActive(false);
			}
			menu.gePanelNewProfile = panels[0].gameObject;
			menu.gePanelEditProfile = panels[1].gameObject;
			Btn("ButtonNewProfile", menu.gePanelProfile, panels[0].OnClickShowPanelNewProfile);
			Btn("ButtonMyAccount", menu.gePanelProfile, panels[0].OnClickShowPanelMyAccount);

			menu.gePanelMyAccount = Obj("PanelMyAccount", canvas, typeof(PanelMyAccountSceneManagerProfile));
			var account = Get<PanelMyAccountSceneManagerProfile>(menu.gePanelMyAccount);
			account.uiTextName = Text("TextName", menu.gePanelMyAccount);
			account.uiInputFieldPassword = Field("UIInputFieldPassword", menu.gePanelMyAccount);
			account.uiInputFieldRepeatPassword = Field("UIInputFieldRepeatPassword", menu.gePanelMyAccount);
			account.uiInputFieldMobile = Field("UIInputFieldMobile", menu.gePanelMyAccount);
			Btn("ButtonModifyAccount", menu.gePanelMyAccount, account.OnClickModifyAccount);
			menu.gePanelMyAccount.SetActive(false);
			foreach (var panel in canvas.GetComponentsInChildren<PanelFragmentManagerSceneManagerProfile>(true)) panel.menuManagerUISceneManagerProfile = menu;
		}

		/// <summary>The on-screen keyboard: three layouts of keys (a Button with its label) and the function keys, as Keyboard reads them by name.
		/// A tap on a login field brings it up for that field; ENTER moves to the field below, and on the password logs in.</summary>
		static void OnScreenKeyboard(SceneLoginMenuUIController login)
		{
			var root = Obj("Keyboard", (Transform)null, typeof(Image), typeof(Keyboard));
			var keyboard = Get<Keyboard>(root);
			keyboard.sceneLoginMenuUIController = login;
			string[] layouts = { "KeyboardMinus", "KeyboardMayus", "Numbers" };
			string[] keys = { "abcdefghijklmnopqrstuvwxyz", "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "0123456789@._-" };
			string[] switches = { "MayusSpecial 123Special", "MinusSpecial 123Special", "2MinusSpecial SpecialMinusSpecial" };
			for (int i = 0; i < layouts.Length; i++)
			{
				var row = Obj("Row", Obj(layouts[i], root));
				row.transform.parent.localScale = i == 0 ? Vector3.one : Vector3.zero;
				foreach (char c in keys[i]) Key(row, c.ToString(), keyboard.Key);
				foreach (string s in switches[i].Split(' ')) Key(row, s, keyboard.ChangeKeyboard);
				Key(row, "ENTERSpecial", keyboard.Key);
				Key(row, "DELETESpecial", g => keyboard.Delete());
				Key(row, "QUITSpecial", g => keyboard.QuitKeyBoard());
			}
			foreach (InputField field in new[] { login.uiInputFieldUser, login.uiInputFieldPassword })
			{
				GameObject g = field.gameObject;
				Get<Button>(Add(g, typeof(Button))).onClick.AddListener(() => keyboard.ShowKeyboard(g));
			}
			login.uiInputFieldUser.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnDown = login.uiInputFieldPassword };
		}
		static void Key(GameObject row, string name, UnityAction<GameObject> press)
		{
			var key = Obj(name, row, typeof(Image), typeof(Button));
			Text("Text", key, name.EndsWith("Special") ? "" : name);
			Obj("Image", key, typeof(Image));
			Get<Button>(key).onClick.AddListener(() => press(key));
		}

		// ---- pieces the screens share ----
		static AudioManager Sound()
		{
			return Get<AudioManager>(Obj("SoundManagerBackGround", (Transform)null, typeof(AudioSource), typeof(AudioManager)));
		}
		static Button Btn(string name, GameObject parent, UnityAction click)
		{
			var b = Get<Button>(Obj(name, parent, typeof(Image), typeof(Button)));
			b.onClick.AddListener(click);
			return b;
		}
		static InputField Field(string name, GameObject parent)
		{
			var f = Get<InputField>(Obj(name, parent, typeof(Image), typeof(InputField)));
			f.textComponent = Text("Text", f.gameObject);
			return f;
		}
		/// <summary>A list view filled with copies of the item prefab at that Resources path.</summary>
		static ListViewController ListView(string name, GameObject parent, string item)
		{
			var list = Get<ListViewController>(Obj(name, parent, typeof(ListViewController)));
			list.itemPrefab = (GameObject)Resources.Load(item);
			list.allScrollbar = Get<Scrollbar>(Obj("Scrollbar", parent, typeof(Scrollbar)));
			return list;
		}
		/// <summary>An inspector reference left empty on purpose, for code that tests it against null (a removed component reads as null).</summary>
		static T Empty<T>() where T : Component
		{
			var g = Obj("(none)", (Transform)null, typeof(T));
			T c = Get<T>(g);
			Object.DestroyImmediate(g);
			return c;
		}
	}

	public static partial class Prefabs
	{
		/// <summary>A row of the games info list: the list button, its name, subject and course, and icon (children 1 to 3).</summary>
		static void Prefabs_Shell_ItemGame(GameObject root)
		{
			Add(root, typeof(Image), typeof(Button));
			Obj("ImageBack", root, typeof(Image));
			Text("TextName", root);
			Text("TextSubject", root);
			Obj("ImageIcon", root, typeof(Image));
		}
		/// <summary>A row of the profiles list: the row plays the profile, its edit button edits it; the name and avatar are children 0 and 1.</summary>
		static void Prefabs_Shell_ItemProfile(GameObject root)
		{
			Add(root, typeof(Image), typeof(Button), typeof(ButtonControllerListViewSceneManagerProfile));
			Text("TextName", root);
			Obj("ImageAvatar", root, typeof(Image));
			Get<ButtonControllerListViewSceneManagerProfile>(Obj("ButtonEdit", root, typeof(Image), typeof(Button), typeof(ButtonControllerListViewSceneManagerProfile))).buttonEdit = true;
		}
	}
}
