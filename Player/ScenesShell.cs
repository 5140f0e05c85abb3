/*
 * Builds the app's shell screens in code (login, user-manager sign-up, profiles, main menu and a
 * game's levels screen) and the list-row prefabs they load. Each scene method creates its objects
 * by name under a parent with the components it needs. It then fills the controllers' fields and
 * adds the button listeners that call their methods, so a controller exists before the panels
 * whose buttons bind to it. Panels are built active and turned off only after their children
 * exist. Btn, Field, Mesh, Marker, ListView and SubjectButtons are the pieces the screens share.
 */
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
			// Every shell screen starts by adding its own background sound object with an
			// AudioManager.
			Sound();
			// Of these screens, only login creates an EventSystem here; uGUI fields and buttons
			// need one to receive taps.
			Obj("EventSystem", (Transform)null, typeof(EventSystem));
			var canvas = Obj("CanvasControllerLogin", (Transform)null, typeof(Canvas), typeof(SceneLoginMenuUIController));
			var login = Get<SceneLoginMenuUIController>(canvas);
			var panel = Obj("PanelLogin", canvas);
			// Creating TextTitle and ImageLogo first is what makes PanelFields child 2; reordering
			// these lines shifts that index.
			Text("TextTitle", panel);
			Obj("ImageLogo", panel, typeof(Image));
			var fields = Obj("PanelFields", panel); // child 2: the keyboard lifts it
			login.uiInputFieldUser = Field("UIInputFieldAliasChild", fields);
			login.uiInputFieldPassword = Field("UIInputFieldPasswordChild", fields);
			// Password content type masks what is typed, whether it comes from the field or from
			// the on-screen keyboard.
			login.uiInputFieldPassword.contentType = InputField.ContentType.Password;
			// The login button sits under PanelFields, so it moves with the fields when the
			// keyboard lifts them; sign-up stays on the panel.
			Btn("ButtonLogin", fields, login.OnClickLogin);
			Btn("ButtonSignUp", panel, login.OnClickSignUp);

			// The same PanelInfoSceneLevels type serves the levels screen; here its levels-screen
			// references get None values and login is the back-reference.
			var info = Obj("PanelInfoGames", canvas, typeof(PanelInfoSceneLevels)); // child 1
			var games = login.panelInfoSceneLevels = Get<PanelInfoSceneLevels>(info);
			games.canvasSceneLogin = login;
			games.canvasSceneLevels = None<CanvasSceneLevels>();
			games.cameraController = None<CameraControllerGamesSelectLevel>();
			games.titleTop = Text("TextTitleTop", info);
			games.noGamesText = Text("TextNoGames", info).gameObject;
			games.listViewInfo = ListView("ListViewInfo", info, "Prefabs/Shell/ItemGame");
			SubjectButtons(games);
			Btn("ButtonCloseInfo", info, games.OnClickClose);
			// Hidden only after its list, subject buttons and close button are built; the sign
			// opens it later.
			info.SetActive(false);

			// A world sprite rather than a UI element, so it needs a collider; the rigidbody is
			// made kinematic so physics never moves the sign.
			var sign = Obj("CartelMasJuegosLogin", (Transform)null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(CartelMasJuegosLogin));
			sign.transform.position = new Vector3(5, 2, 0);
			Get<Rigidbody2D>(sign).isKinematic = true;
			Get<CartelMasJuegosLogin>(sign).canvasLogin = login;
			Get<CartelMasJuegosLogin>(sign).spriteRenderer = Get<SpriteRenderer>(sign);
			// Called last because it reads login.uiInputFieldUser and uiInputFieldPassword, which
			// must already be set.
			OnScreenKeyboard(login);
		}

		/// <summary>Sign-up of a user manager: e-mail and password typed twice.</summary>
		static void SceneLoginUserManager()
		{
			Sound();
			var canvas = Obj("CanvasControllerLoginUserManager", (Transform)null, typeof(Canvas), typeof(SceneLoginUserManagerMenuUIController));
			var register = Get<SceneLoginUserManagerMenuUIController>(canvas);
			// The three fields sit straight on the canvas; unlike login, this screen has no
			// on-screen keyboard.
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
			// The back button's object is kept so the menu can show or hide it.
			menu.geButtonBack = Btn("ButtonBack", canvas, menu.Back).gameObject;

			menu.gePanelProfile = Obj("PanelProfile", canvas, typeof(PanelProfileSceneManagerProfile));
			var profiles = Get<PanelProfileSceneManagerProfile>(menu.gePanelProfile);
			profiles.listViewProfiles = ListView("ListViewProfiles", menu.gePanelProfile, "Prefabs/Shell/ItemProfile");
			// Logout runs the same menu.Back as ButtonBack.
			Btn("ButtonLogout", menu.gePanelProfile, menu.Back);

			// One loop builds both panels: index 0 is the new-profile panel, index 1 the edit
			// panel; they differ only in their action buttons.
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
				// The course combo gets seven items with empty text, and each ItemCourse button
				// sets the matching SelectedIndex.
				var combo = edit.comboBoxCourse = Get<ComboBoxCustom>(Obj("ComboBoxCourse", g, typeof(ComboBoxCustom)));
				combo.mainText = Text("TextCourse", combo.gameObject);
				combo.Items = new ComboBoxItem[7];
				for (int c = 0; c < 7; c++)
				{
					combo.Items[c] = new ComboBoxItem(string.Empty);
					// Copy of c for the lambda: a for-loop variable is shared by every iteration,
					// so capturing c would make every item select 7.
					int index = c;
					Btn("ItemCourse" + c, combo.gameObject, () => combo.SelectedIndex = index);
				}
				if (i == 0) Btn("ButtonCreateProfile", g, edit.OnClickCreateProfile);
				else
				{
					Btn("ButtonModifyProfile", g, edit.OnClickModifyProfile);
					Btn("ButtonDeleteProfile", g, edit.OnClickDeleteProfile);
				}
				// Both profile panels start hidden.
				g.SetActive(false);
			}
			menu.gePanelNewProfile = panels[0].gameObject;
			menu.gePanelEditProfile = panels[1].gameObject;
			// Both buttons are wired to the new-profile panel's component, whose methods open the
			// new-profile and account panels.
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
			// The true argument includes inactive objects, so the hidden panels built above also
			// receive the menu reference; without it they would be skipped.
			foreach (var panel in canvas.GetComponentsInChildren<PanelFragmentManagerSceneManagerProfile>(true)) panel.menuManagerUISceneManagerProfile = menu;
		}

		/// <summary>Main menu: the courses (planets, downloaded before they open), the subjects of the opened course and their games,
		/// the language buttons and the lights.</summary>
		static void SceneMain()
		{
			Sound();
			var canvas = Obj("CanvasControllerMenuManager", (Transform)null, typeof(Canvas), typeof(MenuUIManager));
			var menu = Get<MenuUIManager>(canvas);
			menu.gePanelPlanets = Obj("PanelPlanets", canvas);
			menu.gePanelSubjects = Obj("PanelSubjects", canvas);
			menu.gePanelGames = Obj("PanelGames", canvas);
			// Starts inactive; every course button receives it as uiFrontInvisibleWall.
			var wall = Obj("UIFrontInvisibleWall", canvas, typeof(Image));
			wall.SetActive(false);
			// The button array is sized from this list, so a language added here also gets its
			// slot in menu.uiButtons.
			string[] isos = { "es_ES", "en_EN", "pt_BR" };
			menu.uiButtons = new Button[isos.Length];
			for (int i = 0; i < isos.Length; i++)
			{
				var selector = Get<LanguageButtonSelector>(Obj("ButtonLanguage_" + isos[i], canvas, typeof(Image), typeof(Button), typeof(LanguageButtonSelector)));
				selector.iso = isos[i];
				selector.controller = canvas;
				menu.uiButtons[i] = Get<Button>(selector.gameObject);
				menu.uiButtons[i].onClick.AddListener(selector.ClickedButton);
			}
			// Add puts MenuUILights on the new button; its actualImage is that button's own Image,
			// which starts showing the on sprite.
			var lightsUI = Get<MenuUILights>(Add(Obj("ButtonLights", canvas, typeof(Image), typeof(Button)), typeof(MenuUILights)));
			lightsUI.actualImage = Get<Image>(lightsUI.gameObject);
			lightsUI.actualImage.sprite = lightsUI.onSprite = Resources.Load<Sprite>("onSprite");
			Get<Button>(lightsUI.gameObject).onClick.AddListener(lightsUI.SwitchLight);
			// Three light sprites are created under Lights and listed in order in lightsList.
			var lights = Get<MenuLightsController>(Obj("Lights", (Transform)null, typeof(MenuLightsController)));
			lights.lightsList = new System.Collections.Generic.List<GameObject>();
			for (int i = 0; i < 3; i++) lights.lightsList.Add(Obj("Light" + i, lights.gameObject, typeof(SpriteRenderer)));
			Obj("MenuStartController", (Transform)null, typeof(MenuStartController));

			var camera = Get<CameraControllerMain>(Obj("cameraController", (Transform)null, typeof(CameraControllerMain)));
			// Camera stops at heights 0, -20 and -40 for planets, course and game; Marker puts
			// each at z -10.
			camera._positionMarkers = new[] { Marker("MarkerPlanets", camera.gameObject, 0), Marker("MarkerCourse", camera.gameObject, -20), Marker("MarkerGame", camera.gameObject, -40) };

			var courses = Get<AssetsBundleController>(Obj("AssetsBundleController", (Transform)null, typeof(AssetsBundleController)));
			courses.listButtomControllerCourse = new ButtomControllerCourse[6];
			for (int c = 1; c <= 6; c++)
			{
				var planet = Obj("ButtonCourse" + c, menu.gePanelPlanets, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(ButtomControllerCourse));
				// x = 2.5c - 8.75 spreads the six planets 2.5 apart around 0: course 1 at -6.25,
				// course 6 at 6.25.
				planet.transform.position = new Vector3(2.5f * c - 8.75f, 0, 0);
				planet.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
				var course = courses.listButtomControllerCourse[c - 1] = Get<ButtomControllerCourse>(planet);
				course.idCourse = c;
				// The course number is cast straight to GamesManager.Cursos.
				course.CursoActual = (GamesManager.Cursos)c;
				course.timeToDelete = 1.5f;
				course.menuUIManager = menu;
				course.uiFrontInvisibleWall = wall;
				course.assetsBundleController = courses;
				course.downloadingBehaviour = Obj("Downloading" + c, planet);
				// The downloading text is a child of downloadingBehaviour, so turning that object
				// off hides its text too.
				course.downloadingText = Mesh("TextDownloading" + c, course.downloadingBehaviour);
				course.loadingText = Mesh("TextLoading" + c, planet);
				// The course label is a TextLanguage key, for example "3primaria" for course 3.
				Mesh("TextCourse" + c, planet, c + "primaria");
			}
			var subjects = new[] { GamesManager.Asignaturas.Ingles, GamesManager.Asignaturas.Lengua, GamesManager.Asignaturas.Matematicas, GamesManager.Asignaturas.Science };
			for (int s = 0; s < subjects.Length; s++)
			{
				var subject = Get<ButtomControllerSubjects>(Obj("ButtonSubject" + subjects[s], menu.gePanelSubjects, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(ButtomControllerSubjects)));
				// x = 3s - 4.5 places the four subjects at -4.5, -1.5, 1.5 and 4.5, at the course
				// height of -20.
				subject.transform.position = new Vector3(3 * s - 4.5f, -20, 0);
				subject.TipoAsignaturaActual = subjects[s];
				subject.menuUIManager = menu;
			}
			for (int g = 0; g < 4; g++)
			{
				var game = Get<ButtomControllerGames>(Obj("ButtonGame" + g, menu.gePanelGames, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(ButtomControllerGames)));
				game.transform.position = new Vector3(3 * g - 4.5f, -20, 0);
				// Game buttons are numbered 0 to 3 and laid out like the subjects.
				game.indexGame = g;
				game.menuUIManager = menu;
				game.textName = Mesh("TextGame" + g, game.gameObject);
			}
			// Only the planets panel stays visible at start; the other two are hidden after their
			// buttons exist.
			menu.gePanelSubjects.SetActive(false);
			menu.gePanelGames.SetActive(false);
		}

		/// <summary>Levels screen of the chosen game: a level button each (its trophy shows its stars), the gates that open up to the
		/// level reached, the play mode panel (alone or against a friend), the difficulty, the medals and the games info.</summary>
		static void SceneLevels()
		{
			Sound();
			var features = Get<FeaturesController>(Obj("FeaturesController", (Transform)null, typeof(FeaturesController)));
			// Friends, challenges and the levels UI are all switched on for this screen.
			features.enableFriends = features.enableChallenges = features.enableSceneLevelsUI = true;
			var canvas = Obj("CanvasSceneLevels", (Transform)null, typeof(Canvas), typeof(CanvasSceneLevels));
			var levels = Get<CanvasSceneLevels>(canvas);

			// The camera flies to the tapped level; reaching it loads the game.
			GameObject eye = Camera.main.gameObject;
			// The main camera gets a 4 by 4 trigger and a kinematic rigidbody, so moving it into a
			// level button's collider raises trigger events there.
			Add(eye, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(CameraControllerGamesSelectLevel));
			Get<BoxCollider2D>(eye).isTrigger = true;
			Get<BoxCollider2D>(eye).size = new Vector2(4, 4);
			Get<Rigidbody2D>(eye).isKinematic = true;
			var gates = Get<CameraControllerGamesSelectLevel>(eye);
			// Camera stops at heights -8, 30 and 50; they are children of the canvas.
			gates._positionMarkers = new[] { Marker("MarkerTop", canvas, -8), Marker("MarkerGame", canvas, 30), Marker("MarkerInfo", canvas, 50) };
			gates.goDarkSpeed = 1;
			gates._otherMarker = None<Transform>();
			var shop = Get<ButtonShopControllerSceneLevel>(Obj("ButtonShopController", canvas, typeof(ButtonShopControllerSceneLevel)));
			shop.cameraControllerGamesSelectLevel = gates;
			levels.buttonShopControllerSceneLevel = shop;
			shop.geButtonBuy = Btn("ButtonBuy", canvas, shop.ShowAlertShop).gameObject;
			var buttons = new ButtomControllerGamesSelectLevel[5];
			for (int l = 1; l <= 5; l++)
			{
				var g = Obj("ButtonLevel" + l, (Transform)null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(ButtomControllerGamesSelectLevel));
				// x = 6l - 18 lines the five level buttons up at -12, -6, 0, 6 and 12, at height
				// 6.
				g.transform.position = new Vector3(6 * l - 18, 6, 0);
				Get<BoxCollider2D>(g).size = new Vector2(2, 12); // the camera flying in enters it
				var level = buttons[l - 1] = Get<ButtomControllerGamesSelectLevel>(g);
				level.startLevel = l;
				// Every level button goes to screen 1 and starts the level of its own number.
				level.toScreen = 1;
				level.thisPosition = g.transform;
				level.cameraControllerGamesSelectLevel = gates;
				level.buttonShopControllerSceneLevel = shop;
				level.canvasSceneLevels = levels;
				level.GEroad = Obj("Road", g, typeof(Animation));
				level.GEroad.SetActive(false);
				level.ParticulasLevel5 = Obj("Particles", g, typeof(ParticleSystem));
				// Each name must match a public field of ButtomControllerGamesSelectLevel;
				// otherwise GetField returns null and SetValue throws.
				foreach (string part in new[] { "GETrophy", "GELaurel", "Shine1", "Shine2" })
					typeof(ButtomControllerGamesSelectLevel).GetField(part).SetValue(level, Obj(part, g, typeof(SpriteRenderer)));
			}
			shop.buttomControllerGamesSelectLevel = buttons;
			gates.listButtomControllerGamesSelectLevel = buttons;
			// Four locks and gates for five levels: Lock1 to Lock4 go under the buttons of levels
			// 1 to 4.
			gates.imageBlock = new GameObject[4];
			gates.gateLeft = new Animation[4];
			gates.gateRight = new Animation[4];
			gates.zurcos = new Animation[4];
			for (int i = 0; i < 4; i++)
			{
				gates.imageBlock[i] = Obj("Lock" + (i + 1), buttons[i].gameObject, typeof(SpriteRenderer));
				gates.gateLeft[i] = Get<Animation>(Obj("GateLeft" + (i + 1), (Transform)null, typeof(Animation)));
				gates.gateRight[i] = Get<Animation>(Obj("GateRight" + (i + 1), (Transform)null, typeof(Animation)));
				gates.zurcos[i] = Get<Animation>(Obj("Energy" + (i + 1), (Transform)null, typeof(Animation)));
			}
			gates.imageShop = new[] { Obj("ImageShop", (Transform)null, typeof(SpriteRenderer)) };

			levels.gePanelUI = Obj("PanelUI", canvas);
			Obj("PanelTop", levels.gePanelUI);
			Obj("PanelBottom", levels.gePanelUI);
			levels.panelBottomSpriteRenderer = Get<Image>(Obj("ImageBottom", levels.gePanelUI, typeof(Image)));
			levels.geTitleGame = Text("TextTitleGame", Obj("ContentTitle", levels.gePanelUI));
			levels.rctLabel = Obj("Label", Obj("ContentLabel", levels.gePanelUI)).GetComponent<RectTransform>();
			levels.titleDifficulty = Text("TextDifficulty", levels.gePanelUI);
			levels.titleDifficultyFreemium = Text("TextDifficultyFreemium", levels.gePanelUI);
			string[] difficulties = { "labelDifficultyEasy", "labelDifficultyNormal", "labelDifficultyHard" };
			levels.difficultyButtons = new Button[3];
			for (int d = 0; d < 3; d++)
			{
				// Btn needs a listener, so an empty one is passed; the real one is added below,
				// once b is assigned.
				var b = levels.difficultyButtons[d] = Btn("ButtonDifficulty" + (d + 1), levels.gePanelUI, () => { });
				// Each difficulty button carries its index 0 to 2 and a TextLanguage key for its
				// label.
				Get<DifficultyParamsSceneLevels>(Add(b.gameObject, typeof(DifficultyParamsSceneLevels))).difficulty = d;
				Get<TextLanguage>(Obj("Text", b.gameObject, typeof(Text), typeof(TextLanguage))).keyText = difficulties[d];
				b.onClick.AddListener(() => levels.SetDifficulty(b.gameObject));
			}
			foreach (string medal in new[] { "geMedalGold", "geMedalSilver", "geMedalBronze" })
			{
				// Substring(2) drops the "ge" prefix, so geMedalGold becomes the object MedalGold
				// and is stored by reflection in the field of that name.
				var g = Obj(medal.Substring(2), levels.gePanelUI);
				Text("TextCount", g);
				// Each medal's image starts hidden.
				Obj("ImageMedal", g, typeof(Image)).SetActive(false);
				typeof(CanvasSceneLevels).GetField(medal).SetValue(levels, g);
			}
			levels.geLogoAsignatura = Get<Image>(Obj("ImageSubject", levels.gePanelUI, typeof(Image)));
			Text("TextCourse", levels.geLogoAsignatura.gameObject);
			// Four logo slots are created and left empty.
			levels.spriteListLogosAsignatura = new Sprite[4];
			Btn("ButtonBack", levels.gePanelUI, levels.OnClickBack);
			Btn("ButtonSound", levels.gePanelUI, levels.OnClickSound);
			Btn("ButtonMusic", levels.gePanelUI, levels.OnClickMusic);

			levels.gePanelModeGame = Obj("PanelModeGame", canvas, typeof(Image));
			// PopupModeGame0 and 1 are the mode panel's first two children, which the GetChild(0)
			// and GetChild(1) calls below depend on.
			for (int p = 0; p < 2; p++) Text("TextTitleLevel", Obj("Title", Obj("PopupModeGame" + p, levels.gePanelModeGame)));
			Btn("ButtonPlaySingle", levels.gePanelModeGame.transform.GetChild(0).gameObject, levels.OnClickPlayGameModeGame);
			Btn("ButtonPlayChallenge", levels.gePanelModeGame.transform.GetChild(0).gameObject, levels.OnClickShowPanelFriendsChallenge);
			Btn("ButtonPlaySingle", levels.gePanelModeGame.transform.GetChild(1).gameObject, levels.OnClickPlayGameModeGame); // the Freemium and pay-per-download builds' popup
			Btn("ButtonCloseModeGame", levels.gePanelModeGame, levels.OnClickClosePanelModeGame);
			levels.gePanelModeGame.SetActive(false);
			levels.geLabelActualLevel = Obj("LabelActualLevel", Obj("PanelLevel", canvas));
			// The level label is hidden through its parent, PanelLevel.
			levels.geLabelActualLevel.transform.parent.gameObject.SetActive(false);

			levels.gePanelFirendsModeChallenge = Obj("PanelFriendsChallenge", canvas);
			var popup = Obj("PopupFriends", levels.gePanelFirendsModeChallenge);
			levels.geLoadingFriendsChallenge = Obj("LoadingFriends", popup);
			levels.geNoFriendsChallenge = Text("TextNoFriends", popup).gameObject;
			levels.geInnerFriendsPanelChallenge = Obj("InnerFriends", popup);
			levels.listViewFriendsChallenge = ListView("ListViewFriends", levels.geInnerFriendsPanelChallenge, "Prefabs/Shell/ItemFriend");
			Btn("ButtonCloseFriends", popup, levels.OnClickClosePanelFriendsChallenge);
			levels.gePanelFirendsModeChallenge.SetActive(false);

			levels.gePanelLanguage = Obj("PanelLanguage", canvas);
			levels.contentLanguageButtons = Obj("ContentLanguages", levels.gePanelLanguage).transform; // the Freemium build's language buttons
			levels.prefabLanguageButton = (GameObject)Resources.Load("Prefabs/Shell/ItemLanguage");
			levels.gePanelLanguage.SetActive(false);
			levels.geButtonLanguage = Btn("ButtonLanguage", canvas, levels.ShowPanelLanguage).gameObject;
			// Mirror of the login setup: here the login reference is None, the camera is the gates
			// controller, and the title text is shared with geTitleGame.
			levels.gePanelInfo = Obj("PanelInfoGames", canvas, typeof(PanelInfoSceneLevels));
			var info = Get<PanelInfoSceneLevels>(levels.gePanelInfo);
			info.canvasSceneLevels = levels;
			info.canvasSceneLogin = None<SceneLoginMenuUIController>();
			info.cameraController = gates;
			info.titleTop = levels.geTitleGame;
			info.noGamesText = Text("TextNoGames", levels.gePanelInfo).gameObject;
			info.listViewInfo = ListView("ListViewInfo", levels.gePanelInfo, "Prefabs/Shell/ItemGame");
			SubjectButtons(info);
			Btn("ButtonCloseInfo", levels.gePanelInfo, info.OnClickClose);
			levels.gePanelInfo.SetActive(false);
			levels.geButtonInfo = Btn("ButtonInfo", canvas, levels.OnClickInfo).gameObject;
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
			// Each layout's switch keys, split on spaces: the lowercase layout gets MayusSpecial
			// and 123Special.
			string[] switches = { "MayusSpecial 123Special", "MinusSpecial 123Special", "2MinusSpecial SpecialMinusSpecial" };
			for (int i = 0; i < layouts.Length; i++)
			{
				var row = Obj("Row", Obj(layouts[i], root));
				// Only the lowercase layout is shown at scale 1; the others are hidden at scale
				// zero, not deactivated.
				row.transform.parent.localScale = i == 0 ? Vector3.one : Vector3.zero;
				// One key per character, each named by its character, for example "a".
				foreach (char c in keys[i]) Key(row, c.ToString(), keyboard.Key);
				foreach (string s in switches[i].Split(' ')) Key(row, s, keyboard.ChangeKeyboard);
				Key(row, "ENTERSpecial", keyboard.Key);
				// Delete and Quit take no key, so lambdas drop the pressed object.
				Key(row, "DELETESpecial", g => keyboard.Delete());
				Key(row, "QUITSpecial", g => keyboard.QuitKeyBoard());
			}
			foreach (InputField field in new[] { login.uiInputFieldUser, login.uiInputFieldPassword })
			{
				GameObject g = field.gameObject;
				// Adding a Button to each field lets a tap open the keyboard for that field
				// object.
				Get<Button>(Add(g, typeof(Button))).onClick.AddListener(() => keyboard.ShowKeyboard(g));
			}
			// Explicit navigation makes down from the alias field select the password field.
			login.uiInputFieldUser.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnDown = login.uiInputFieldPassword };
		}
		static void Key(GameObject row, string name, UnityAction<GameObject> press)
		{
			var key = Obj(name, row, typeof(Image), typeof(Button));
			// Keys whose names end in "Special" get an empty label; the others show their own
			// name.
			Text("Text", key, name.EndsWith("Special") ? "" : name);
			Obj("Image", key, typeof(Image));
			// The pressed key's object is passed on, so one handler serves every key.
			Get<Button>(key).onClick.AddListener(() => press(key));
		}

		// ---- pieces the screens share ----
		static AudioManager Sound()
		{
			return Get<AudioManager>(Obj("SoundManagerBackGround", (Transform)null, typeof(AudioSource), typeof(AudioManager)));
		}
		static Button Btn(string name, GameObject parent, UnityAction click)
		{
			// The button gets an Image as its graphic, and the click action is added as a
			// listener.
			var b = Get<Button>(Obj(name, parent, typeof(Image), typeof(Button)));
			b.onClick.AddListener(click);
			return b;
		}
		static InputField Field(string name, GameObject parent)
		{
			var f = Get<InputField>(Obj(name, parent, typeof(Image), typeof(InputField)));
			// The field's text component is a child Text named "Text".
			f.textComponent = Text("Text", f.gameObject);
			return f;
		}
		/// <summary>A world text; with a key, TextLanguage shows it in the app's language.</summary>
		static TextMesh Mesh(string name, GameObject parent, string key = null)
		{
			var g = Obj(name, parent, typeof(TextMesh));
			// Without a key the TextMesh is left as created; with one, TextLanguage shows it in
			// the app's language.
			if (key != null) Get<TextLanguage>(Add(g, typeof(TextLanguage))).keyText = key;
			return Get<TextMesh>(g);
		}
		/// <summary>The games info's subject buttons (ButtonInfoIngles, ...): a tap lists that subject's games, a second tap all.</summary>
		static void SubjectButtons(PanelInfoSceneLevels info)
		{
			info.buttonsList = new Image[4];
			for (int s = 1; s <= 4; s++)
			{
				// Copy of s for the lambda, for the same shared-loop-variable reason as the course
				// items.
				int subject = s;
				// The button name comes from the subject enum, and its Image is kept at index s -
				// 1.
				info.buttonsList[s - 1] = Get<Image>(Btn("ButtonInfo" + (GamesManager.Asignaturas)s, info.gameObject, () => info.OnClickSubject(subject)).gameObject);
			}
		}
		/// <summary>A camera position at that height.</summary>
		static GameObject Marker(string name, GameObject parent, float y)
		{
			var g = Obj(name, parent);
			// The z of -10 fits these markers as camera positions.
			g.transform.position = new Vector3(0, y, -10);
			return g;
		}
		/// <summary>A list view filled with copies of the item prefab at that Resources path.</summary>
		static ListViewController ListView(string name, GameObject parent, string item)
		{
			var list = Get<ListViewController>(Obj(name, parent, typeof(ListViewController)));
			list.itemPrefab = (GameObject)Resources.Load(item);
			// The scrollbar is created under the parent, next to the list view and not inside it.
			list.allScrollbar = Get<Scrollbar>(Obj("Scrollbar", parent, typeof(Scrollbar)));
			return list;
		}
	}

	public static partial class Prefabs
	{
		/// <summary>A row of the games info list: the list button, its name, subject and course, and icon (children 1 to 3).</summary>
		static void Prefabs_Shell_ItemGame(GameObject root)
		{
			// The root is the row's button; ImageBack is child 0, before the name, subject and
			// icon.
			Add(root, typeof(Image), typeof(Button));
			Obj("ImageBack", root, typeof(Image));
			Text("TextName", root);
			Text("TextSubject", root);
			Obj("ImageIcon", root, typeof(Image));
		}
		/// <summary>A language button of the levels screen: its highlight and its name (children 0 and 1).</summary>
		static void Prefabs_Shell_ItemLanguage(GameObject root)
		{
			var selector = Get<LanguageButtonSelector>(Add(root, typeof(Image), typeof(Button), typeof(LanguageButtonSelector)));
			Obj("ImageLanguage", root, typeof(Image));
			Obj("TextLanguage", root, typeof(Text), typeof(Outline));
			// A click on the row calls the selector's ClickedButton.
			Get<Button>(root).onClick.AddListener(selector.ClickedButton);
		}
		/// <summary>A row of the friends to challenge: its highlight, name, school and avatar (children 0 to 3).</summary>
		static void Prefabs_Shell_ItemFriend(GameObject root)
		{
			Add(root, typeof(Image), typeof(Button));
			Obj("ImageSelected", root, typeof(Image));
			Text("TextName", root);
			Text("TextSchool", root);
			Obj("ImageAvatar", root, typeof(Image));
		}
		/// <summary>A row of the profiles list: the row plays the profile, its edit button edits it; the name and avatar are children 0 and 1.</summary>
		static void Prefabs_Shell_ItemProfile(GameObject root)
		{
			// The row itself carries the profile controller with buttonEdit left at its default;
			// only the ButtonEdit child sets it to true.
			Add(root, typeof(Image), typeof(Button), typeof(ButtonControllerListViewSceneManagerProfile));
			Text("TextName", root);
			Obj("ImageAvatar", root, typeof(Image));
			Get<ButtonControllerListViewSceneManagerProfile>(Obj("ButtonEdit", root, typeof(Image), typeof(Button), typeof(ButtonControllerListViewSceneManagerProfile))).buttonEdit = true;
		}
	}
}
