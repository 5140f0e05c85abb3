using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The app's own screens: login, sign-up, profiles, language, main menu, game download and the levels screen.</summary>
	public class ShellTests : PlayTest, System.IDisposable
	{
		/// <summary>The Player's build back to the scene's after each test.</summary>
		public void Dispose() { Player.Scenes.Build = null; }
		/// <summary>
		/// Read afresh on each call, so RunUntil can poll it for a scene change.
		/// </summary>
		static string Scene { get { return SceneManager.GetActiveScene().name; } }
		/// <summary>
		/// Read through Named, so callers that may ask before the alert panel exists check
		/// GameObject.Find first, as the wrong-password test does.
		/// </summary>
		static string Alert { get { return Named("TextAlertDescription").GetComponent<Text>().text; } }
		/// <summary>
		/// Assertions use the localized text of a key rather than a literal, so they hold in
		/// whatever language is loaded.
		/// </summary>
		static string Lt(string key) { return LTController.getInstance().getText(key); }
		/// <summary>
		/// Takes the first Text in the object or its children, since buttons and list rows keep
		/// their label in a child.
		/// </summary>
		static string Shown(string name) { return Named(name).GetComponentInChildren<Text>().text; }
		/// <summary>
		/// Waits at most RunUntil's 10 s for the scene, then half a second more so its objects are
		/// set up before the next tap.
		/// </summary>
		internal static void RunTo(string scene) { RunUntil(() => Scene == scene); Run(0.5f); }
		/// <summary>
		/// Index into Server.Requests where the current test's requests begin; only Boot sets it,
		/// so tests that boot on their own keep the previous value.
		/// </summary>
		static int first;
		/// <summary>What the server stand-in (shared by the tests) received since this test booted the app.</summary>
		static System.Collections.Generic.List<global::Server.Request> Requests { get { lock (Server) return Server.Requests.Skip(first).ToList(); } }

		/// <summary>The app boots, its cover leads to the login and, with a user and password, on.</summary>
		internal static void Boot(string user = null, string password = null, string next = null)
		{
			// Taken under the same lock Requests uses, and before SceneLoad, so the boot's own
			// requests count as this test's.
			lock (Server) first = Server.Requests.Count;
			Load("SceneLoad");
			// The cover button appears only once loading is done.
			RunUntil(() => GameObject.Find("ButtonPortada") != null);
			Tap("ButtonPortada");
			RunTo("SceneLogin");
			// Without a user the test stops at the login and drives it itself.
			if (user == null) return;
			Type("UIInputFieldAliasChild", user);
			Type("UIInputFieldPasswordChild", password);
			Tap("ButtonLogin");
			// next is the scene the login leads to: SceneManagerProfile for a manager's email,
			// SceneMain for a child's alias, as the tests pass them.
			RunTo(next);
		}

		/// <summary>From the main menu to a game's levels screen: the course downloaded (a subscriber is asked at once for its own) and opened, the subject, the game.</summary>
		internal static void ToLevels(string subject, int game, int course = 2)
		{
			// A subscriber already has the download alert up, so the course is tapped only when no
			// alert is shown; either way Option1 confirms the download.
			if (GameObject.Find("ButtonAlertOption1") == null) Tap("ButtonCourse" + course);
			Tap("ButtonAlertOption1");
			// Once the course is local, the next tap opens it instead of asking to download.
			RunUntil(() => Named("ButtonCourse" + course).GetComponent<ButtomControllerCourse>().isLocal);
			Tap("ButtonCourse" + course);
			// Gives the course time to open before its subject buttons are tapped.
			Run(3.5f);
			Tap("ButtonSubject" + subject);
			Tap("ButtonGame" + game);
			RunTo("SceneLevels");
		}

		[Fact]
		public void TheUserManagerTypesOnTheKeyboardAndReachesItsProfiles()
		{
			Server.AddAccount("kb@test", "pw1");
			Server.AddProfile("kb@test", "kbkid", "moon", "Luna", 2);
			Boot();
			Tap("UIInputFieldAliasChild");
			// Each token is an on-screen key's name; the first ENTERSpecial ends the alias and the
			// second submits after the password "pw1".
			foreach (string key in "k b @ t e s t ENTERSpecial p w 1 ENTERSpecial".Split(' ')) Tap(key);
			RunTo("SceneManagerProfile");
			Assert.True(PlayerController.getInstance().dataSystem.loginUserManager);
			Assert.Equal("kb@test", PlayerController.getInstance().dataSystem.usernameSession);
			Assert.Equal("Luna", Shown("ListViewProfiles item at (0)"));
		}

		[Fact]
		public void AWrongPasswordShowsTheErrorAndAnEmptyFieldIsNotSent()
		{
			Server.AddAccount("wrong@test", "pw1");
			Boot();
			Type("UIInputFieldAliasChild", "wrong@test");
			Tap("ButtonLogin");
			// With the password empty the login is refused on the device: the fill-fields alert
			// shows and no token request reaches the server.
			Assert.Equal(Lt("alertFillFields"), Alert);
			Assert.DoesNotContain(Requests, r => r.Path == "/oauth/v2/token");
			Tap("ButtonAlertClose");
			Type("UIInputFieldPasswordChild", "nope");
			Tap("ButtonLogin");
			// The real login answer arrives later, so the test waits for a non-empty alert.
			RunUntil(() => GameObject.Find("TextAlertDescription") != null && Alert != "");
			Assert.Equal(Lt("alertErrorLogin"), Alert);
			Assert.Equal("SceneLogin", Scene);
		}

		[Fact]
		public void TheMoreGamesSignOpensTheGamesInfoInPlaceOfTheLogin()
		{
			Boot();
			// Touched rather than tapped, as the sign is read through touches.
			Player.Host.Touch(Named("CartelMasJuegosLogin"));
			Assert.Equal(Lt("infoAll"), Shown("TextTitleTop"));
			Assert.Equal("Los nombres", Shown("ListViewInfo item at (0)"));
			// The info panel replaces the login panel, which returns on close.
			Assert.Null(GameObject.Find("PanelLogin"));
			Tap("ButtonInfoMatematicas");
			Assert.Equal("Matemáticas", Shown("TextTitleTop"));
			Assert.Equal("Primeras sumas", Shown("ListViewInfo item at (0)"));
			Tap("ButtonCloseInfo");
			Assert.NotNull(GameObject.Find("PanelLogin"));
		}

		[Fact]
		public void AUserManagerSignsUpLogsInAndChangesItsAccount()
		{
			Server.AddAccount("taken@test", "x");
			Boot();
			Tap("ButtonSignUp");
			Run(0.5f);
			Type("UIInputFieldEmail", "taken@test");
			Type("UIInputFieldPassword", "clave");
			Type("UIInputFieldRepeatPassword", "clave");
			// The taken email gets the exists error; only the email is changed afterwards, the
			// passwords stay typed.
			Tap("ButtonRegister");
			RunUntil(() => Alert != "");
			Assert.Equal(Lt("alertErrorUserManagerExist"), Alert);
			Tap("ButtonAlertClose");
			Type("UIInputFieldEmail", "mama@test");
			Tap("ButtonRegister");
			RunUntil(() => Alert != "");
			Tap("ButtonAlertClose");
			// Closing the sign-up success alert leads back to the login.
			RunTo("SceneLogin");
			Type("UIInputFieldAliasChild", "mama@test");
			Type("UIInputFieldPasswordChild", "clave");
			Tap("ButtonLogin");
			RunTo("SceneManagerProfile");
			Tap("ButtonMyAccount");
			Type("UIInputFieldMobile", "600111222");
			Type("UIInputFieldPassword", "nueva");
			Type("UIInputFieldRepeatPassword", "nueva");
			Tap("ButtonModifyAccount");
			RunUntil(() => Alert != "");
			Assert.Equal(Lt("alertModifyUserManagerOk"), Alert);
			// The account changes are checked on the server's record, not on the screen.
			var account = Server.Accounts.Single(a => a.Email == "mama@test");
			Assert.Equal("nueva", account.Password);
			Assert.Equal("600111222", account.Mobile);
		}

		[Fact]
		public void AProfileIsCreatedEditedAndDeletedOnThePlatformAndOneIsChosenToPlay()
		{
			Server.AddAccount("fam@test", "pw");
			Server.AddProfile("fam@test", "famkid", "pw", "Kid", 1);
			Boot("fam@test", "pw", "SceneManagerProfile");
			Tap("ButtonNewProfile");
			Type("UIInputFieldRegisterChildAlias", "famsol");
			Type("UIInputFieldRegisterChildName", "Sol");
			Type("UIInputFieldRegisterChildPassword", "sun");
			Type("UIInputFieldRegisterChildRepeatPassword", "sun");
			Tap("ButtonCreateProfile");
			// Without a chosen course the profile is not created.
			Assert.Equal(Lt("alertChildChooseCourse"), Alert);
			Tap("ButtonAlertClose");
			Tap("ItemCourse3");
			// One step of the avatar picker, which the server then stores as avatar 1.
			Tap("ButtonNextAvatar");
			Tap("ButtonCreateProfile");
			RunUntil(() => Alert == Lt("alertRegisterProfileOk"));
			Tap("ButtonAlertClose");
			RunUntil(() => GameObject.Find("ListViewProfiles item at (1)") != null);
			var sol = Server.FindProfile("famsol");
			Assert.Equal(3, sol.Course);
			Assert.Equal(1, sol.AvatarId);

			// The full path picks the edit button of the second row, the new profile.
			string row = "CanvasControllerMenuManager/PanelProfile/ListViewProfiles/ListViewProfiles item at (1)";
			Tap(row + "/ButtonEdit");
			Assert.Equal("3º Primaria", Shown("ComboBoxCourse"));
			Type("UIInputFieldRegisterChildName", "Solete");
			Tap("ItemCourse4");
			Tap("ButtonModifyProfile");
			RunUntil(() => Alert == Lt("alertEditProfileOk"));
			// sol is the server's own profile object, so the edit shows on it without a new
			// lookup.
			Assert.Equal("Solete", sol.FirstName);
			Assert.Equal(4, sol.Course);
			Tap("ButtonAlertClose");
			RunUntil(() => Shown(row) == "Solete");
			Tap(row + "/ButtonEdit");
			Tap("ButtonDeleteProfile");
			// Option1 confirms the deletion.
			Tap("ButtonAlertOption1");
			RunUntil(() => Alert == Lt("alertDeleteProfileOk"));
			Assert.Null(Server.FindProfile("famsol"));
			Tap("ButtonAlertClose");
			RunUntil(() => GameObject.Find("ListViewProfiles item at (1)") == null);
			Assert.Equal("Kid", Shown("ListViewProfiles item at (0)"));

			// Tapping a profile row logs that child in and opens the main menu.
			Tap("ListViewProfiles item at (0)");
			RunTo("SceneMain");
			Assert.Equal("famkid", PlayerController.getInstance().dataSystem._enanoActual.Username);
		}

		[Fact]
		public void ALanguageButtonSwitchesTheLanguageAndTheTextsShown()
		{
			Server.AddAccount("lang@test", "pw");
			Server.AddProfile("lang@test", "langkid", "pw", "Kid", 1);
			// A child's alias leads straight to the main menu.
			Boot("langkid", "pw", "SceneMain");
			Assert.Equal("1º Primaria", Named("TextCourse1").GetComponent<TextMesh>().text);
			Tap("ButtonLanguage_en_EN");
			// The course labels are rebuilt after the switch, so the test waits for the English
			// text.
			RunUntil(() => GameObject.Find("TextCourse1") != null && Named("TextCourse1").GetComponent<TextMesh>().text == "1st Grade");
			Assert.Equal("en_EN", SystemConfig.getInstance().actualLanguage.iso);
			Assert.Equal("en_EN", Server.FindProfile("langkid").Language);
		}

		[Fact]
		public void TheMainMenuDownloadsACourseThenOpensASubjectAndAGamesLevels()
		{
			Server.AddAccount("menu@test", "pw");
			Server.AddProfile("menu@test", "menukid", "pw", "Kid", 2);
			Boot("menukid", "pw", "SceneMain");
			Tap("ButtonLanguage_en_EN");
			RunUntil(() => GameObject.Find("TextCourse1") != null && Named("TextCourse1").GetComponent<TextMesh>().text == "1st Grade");
			Tap("ButtonCourse2");
			Assert.Equal(Lt("alertDownloadCourse"), Alert);
			Tap("ButtonAlertOption1");
			RunUntil(() => Named("ButtonCourse2").GetComponent<ButtomControllerCourse>().isLocal);
			// The course download fetched nine bundles for Android.
			Assert.Equal(9, Requests.Count(r => r.Path.StartsWith("/uploads/AssetBundles/1/Android/")));
			Assert.Null(GameObject.Find("TextDownloading2")); // "Downloading..." gone with the download
			Tap("ButtonCourse2");
			Run(3.5f);
			Assert.Null(GameObject.Find("PanelPlanets"));
			Tap("ButtonSubjectIngles");
			Assert.Equal("The numbers", Named("TextGame1").GetComponent<TextMesh>().text);
			Tap("ButtonGame1");
			RunTo("SceneLevels");
			Assert.Equal("Ingles2b", GamesManager.getInstance().myGameSelect.Configtitle);
			Assert.Contains(Requests, r => r.Path == "/api/JugadasJson" && r.Query["slug"] == "Ingles2b");
			int bundles = Requests.Count(r => r.Path.StartsWith("/uploads/AssetBundles/"));
			Tap("ButtonBack");
			RunTo("SceneMain");
			// Already local, the course opens with no alert and no further bundle requests,
			// checked by comparing counts.
			Tap("ButtonCourse2"); // downloaded: it opens at once
			Assert.Null(GameObject.Find("ButtonAlertOption1"));
			Run(3.5f);
			Assert.NotNull(GameObject.Find("ButtonSubjectIngles"));
			Assert.Equal(bundles, Requests.Count(r => r.Path.StartsWith("/uploads/AssetBundles/")));
		}

		[Fact]
		public void ADownloadedCourseDeletedLeavesNoBundleInTheCache()
		{
			Server.AddAccount("del@test", "pw");
			Server.AddProfile("del@test", "delkid", "pw", "Kid", 1);
			Boot("delkid", "pw", "SceneMain");
			Tap("ButtonCourse2");
			Tap("ButtonAlertOption1");
			RunUntil(() => Named("ButtonCourse2").GetComponent<ButtomControllerCourse>().isLocal);
			int bundles = Requests.Count(r => r.Path.StartsWith("/uploads/AssetBundles/"));
			// A 2 s hold puts the course button in delete mode, so the next tap asks to delete it.
			Do("hold ButtonCourse2 2");
			Tap("ButtonCourse2");
			Assert.Equal(Lt("alertDeleteCourse"), Alert);
			Tap("ButtonAlertOption1");
			Run(1f);
			Assert.False(AssetsBundleManager.getInstance().CheckIfLocal(ObjectAssetsBundleRequest.TypeDownload.Course, 2, string.Empty));
			// Deleting requests nothing new; only the local copy goes.
			Assert.Equal(bundles, Requests.Count(r => r.Path.StartsWith("/uploads/AssetBundles/")));
		}

		[Fact]
		public void TheGamesInfoNamesSubjectAndCourseInTheLanguageChosen()
		{
			// In the Freemium build the cover leads straight to the levels screen, with no login.
			Player.Scenes.Build = "Freemium";
			Load("SceneLoad");
			RunUntil(() => GameObject.Find("ButtonPortada") != null);
			Tap("ButtonPortada");
			RunTo("SceneLevels");
			// Each pair is a language list item and the course label expected in the info's first
			// row; the loop ends on Spanish.
			foreach (var (item, names) in new[] { (1, "English 1st Grade"), (2, "Inglês 1º ano"), (0, "Inglés 1º Primaria") })
			{
				Tap("ButtonLanguage");
				Tap("ItemLanguage(Clone)#" + item);
				// Waits until the new language's "1primaria" text is loaded and matches the
				// label's ending.
				RunUntil(() => names.EndsWith(LTController.getInstance().getText("1primaria")));
				Run(1f);
				Tap("ButtonInfo");
				Assert.Equal(names, Named("ListViewInfo item at (0)").transform.GetChild(2).GetComponent<Text>().text);
			}
		}

		[Fact]
		public void ALanguageTheServerAddsIsDownloadedAndTheBundledOnesKeepTheirVersion()
		{
			// The bundled Spanish text is the base for both server translations, each with one
			// label changed.
			string spanish = Resources.Load<TextAsset>("Languages/language_es_ES").text;
			Server.Languages.Add(new global::Server.Language { Name = "Français", Iso = "fr_FR", Order = 3 });
			// Spanish raised to version 2 on the server so the app fetches it; English stays at 1,
			// as the final checks show.
			Server.Languages[0].Version = 2;
			Server.Translations["fr_FR"] = spanish.Replace("1º Primaria", "CP");
			Server.Translations["es_ES"] = spanish.Replace("1º Primaria", "Primero");
			// The finally restores the shared server lists; RemoveAt(3) relies on French being the
			// fourth language.
			try
			{
				Player.Scenes.Build = "Freemium";
				Load("SceneLoad");
				RunUntil(() => GameObject.Find("ButtonPortada") != null);
				Tap("ButtonPortada");
				RunTo("SceneLevels");
				// Item 3 is the added French, item 0 Spanish.
				foreach (var (item, text) in new[] { (3, "CP"), (0, "Primero") })
				{
					Tap("ButtonLanguage");
					Tap("ItemLanguage(Clone)#" + item);
					RunUntil(() => Lt("1primaria") == text);
					Assert.Equal(text, Lt("1primaria"));
					Run(1f);
				}
				// The saved version of each language's translation: Spanish updated, English kept.
				Assert.Equal(2, PlayerPrefs.GetInt("versionTranslationGamees_ES"));
				Assert.Equal(1, PlayerPrefs.GetInt("versionTranslationGameen_EN"));
			}
			finally { Server.Languages.RemoveAt(3); Server.Languages[0].Version = 1; }
		}

		[Fact]
		public void TheLevelsShowTheirStarsALockedLevelStaysShutAndAnOpenOneStartsTheGame()
		{
			// A subscriber, so ToLevels finds the download alert already up.
			Server.AddAccount("lv@test", "pw").Subscription = true;
			// Reached level 3 with 3 and 2 stars: level 1 gold, level 2 silver, level 3 open
			// without a laurel, level 4 locked.
			Server.AddProfile("lv@test", "lvkid", "pw", "Kid", 2).Games["Ingles2b"] = new global::Server.GameStars { Level = 3, Stars = { 3, 2 } };
			Boot("lvkid", "pw", "SceneMain");
			ToLevels("Ingles", 1);
			Assert.Equal("spriteLaurelGold", Named("ButtonLevel1/GELaurel").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal("spriteLaurelSilver", Named("ButtonLevel2/GELaurel").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Null(Named("ButtonLevel3/GELaurel").GetComponent<SpriteRenderer>().sprite);
			// One gold medal out of the four levels.
			Assert.Equal("1 / 4", Shown("MedalGold"));
			Assert.Equal("Los números", Shown("TextTitleGame"));
			Tap("ButtonDifficulty3");
			// The third difficulty button sets difficulty 2.
			Assert.Equal(2, GamesManager.getInstance().myGameSelect.ConfiggameDifficulty);
			Tap("ButtonLevel4");
			// A locked level opens no mode panel.
			Assert.Null(GameObject.Find("PanelModeGame"));
			Tap("ButtonLevel2");
			Tap("ButtonPlaySingle");
			RunTo("Ingles2b");
			Assert.Equal(2, PlayerController.getInstance().dataSystem._levelActualPlay);
		}

		[Fact]
		public void AFriendFromTheListIsChallengedAndTheBattleStarts()
		{
			Server.AddAccount("ch@test", "pw").Subscription = true;
			Server.AddProfile("ch@test", "chkid", "pw", "Kid", 2).Friends.Add("chfriend");
			Server.AddAccount("ch2@test", "pw");
			Server.AddProfile("ch2@test", "chfriend", "pw", "Amiga", 2);
			Boot("chkid", "pw", "SceneMain");
			ToLevels("Ingles", 1);
			Tap("ButtonLevel1");
			Tap("ButtonPlayChallenge");
			RunUntil(() => GameObject.Find("ListViewFriends item at (0)") != null);
			Assert.Equal("Amiga", Named("ListViewFriends item at (0)").transform.GetChild(1).GetComponent<Text>().text);
			Tap("ListViewFriends item at (0)");
			// Option1 confirms the challenge to the chosen friend.
			Tap("ButtonAlertOption1");
			RunTo("Ingles2b");
			var battle = Server.Battles.Single();
			Assert.Equal("chfriend", battle.Rival.Username);
			Assert.Equal("Ingles2b", battle.Slug);
			// The rival gets a type 2 message for the new battle.
			Assert.Contains(Server.Messages, m => m.To == battle.Rival.Id && m.Type == 2);
		}
	}
}
