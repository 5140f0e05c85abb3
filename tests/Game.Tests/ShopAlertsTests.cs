/*
 * The tests drive the app as a child would, loading scenes, tapping buttons and running frames,
 * against the platform server the test host exposes, which holds accounts, profiles, medals,
 * battles and messages and records the requests, events and metrics the app sends. Helpers chain
 * into the tests: LogIn saves a session and starts the app so it logs in on its own, ToMain and
 * WinLevel1 walk a login-free build to the levels and through Ingles2b's first level, and
 * AnswerAll plays an Ingles2b level to its end. Several tests set Player.Scenes.Build or Store,
 * and Dispose clears both after each test so the next one starts with the scene's own settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The shop and its parental gate, alerts, notifications, medals, battles, metrics and the connection check.</summary>
	public class ShopAlertsTests : PlayTest, IDisposable
	{
		/// <summary>The Player's build and store settings back to the scene's after each test.</summary>
		public void Dispose() { Player.Scenes.Build = Player.Scenes.Store = null; }
		static string Shown(string name) { return Named(name).GetComponent<Text>().text; }
		/// <summary>
		/// Assertions compare against the app's text table for a key rather than fixed wording.
		/// </summary>
		static string T(string key) { return LTController.getInstance().getText(key); }

		/// <summary>A child of a new family account logged in by a saved session, as the app starts (what the platform holds for it set first); its profile on the server.</summary>
		static global::Server.Profile LogIn(string alias, Action<global::Server.Profile> before = null)
		{
			// The account email and profile username both come from the alias, so each test's
			// alias keeps its data apart; Challenge reuses that email to add sol to the same
			// family.
			Server.AddAccount(alias + "@shop.test", "secret");
			var profile = Server.AddProfile(alias + "@shop.test", alias, "pw", alias, 2);
			// Runs after the profile exists but before the app starts, so the messages and battles
			// it adds are already there when the app first asks.
			if (before != null) before(profile);
			PlayerController.getInstance().dataSystem.usernameSession = alias;
			PlayerController.getInstance().dataSystem.passwordSession = "pw";
			// The session is saved before SceneLoad is loaded, so the starting app finds it and
			// logs in without the login screen.
			PlayerController.getInstance().SaveGame();
			Load("SceneLoad");
			Run(1f);
			Tap("ButtonPortada");
			// The set-user-variables request carrying the app's own access token marks the login
			// as done; RunUntil stops after 10 s of real time without failing, so a stall shows in
			// the later asserts.
			RunUntil(() => Server.Requests.Any(r => r.Path == "/api/set-user-variables" && r.Query["access_token"] == PlayerController.getInstance().dataSystem._access_token));
			return profile;
		}

		/// <summary>Plays a level of Ingles2b as a child: a wrong pupil touched first, then the pupil of each number asked, until the level ends.</summary>
		static void AnswerAll(LevelController level)
		{
			Do("wait 2");
			// The cap of 12 rounds bounds the loop if the level never reports finished.
			for (int i = 0; i < 12 && !level.finished; i++)
			{
				var pupils = UnityEngine.Object.FindObjectsOfType<BolinControllerIngles2b>();
				// Only the first round touches a wrong pupil; after that Single also checks that
				// exactly one pupil is correct, so a level of 10 questions ends with 9 rights and
				// 1 fail.
				GameObject pupil = (i == 0 ? pupils.First(p => !p.GetIsCorrect()) : pupils.Single(p => p.GetIsCorrect())).gameObject;
				// Pupils share a name, so the touch picks one as name#index, the index being its
				// place among same-named objects; 4.5 s lets the answer play out and the next
				// question come.
				Do("touch " + pupil.name + "#" + UnityEngine.Object.FindObjectsOfType<GameObject>().Where(o => o.name == pupil.name).ToList().IndexOf(pupil), "wait 4.5");
			}
			// Gives the finished level time to show its result before the caller goes on.
			Run(3f);
		}

		/// <summary>A build without login (pay per download) from its cover to the main menu.</summary>
		static void ToMain()
		{
			Load("SceneLoad");
			// The cover's button appears only once the load scene has finished its start.
			RunUntil(() => GameObject.Find("ButtonPortada") != null);
			Tap("ButtonPortada");
			ShellTests.RunTo("SceneMain");
		}

		/// <summary>From Ingles2b's levels, level 1 played and won (level 2 reached), back to the levels.</summary>
		static void WinLevel1()
		{
			Tap("ButtonLevel1");
			Tap("ButtonPlaySingle");
			ShellTests.RunTo("Ingles2b");
			Tap("ButtonPlay");
			Run(1f);
			AnswerAll(UnityEngine.Object.FindObjectOfType<LevelController>());
			Tap("ButtonReturn");
			ShellTests.RunTo("SceneLevels");
		}

		/// <summary>Taps the gate's keys: the question's words as digits, or each digit one more when wrong.</summary>
		static void AnswerGate(bool right)
		{
			// The question is comma-separated number words, each word's index here being its
			// digit: "tres, siete" taps ButtonNumber3 then ButtonNumber7, and when wrong "nueve"
			// taps (9 + 1) % 10 = ButtonNumber0.
			string[] words = { "cero", "uno", "dos", "tres", "cuatro", "cinco", "seis", "siete", "ocho", "nueve" };
			foreach (string w in Shown("TextQuestion").Split(new[] { ", " }, StringSplitOptions.None))
				Tap("ButtonNumber" + (Array.IndexOf(words, w) + (right ? 0 : 1)) % 10);
		}

		[Fact]
		public void InThePayPerDownloadBuildTheBuyButtonOpensTheGateABoughtCourseEndsUnpaidTheLevelStaysLockedAndTheGatesExitLeavesTheLevelsWorking()
		{
			Player.Scenes.Build = "GamesPPD";
			Player.Scenes.Store = "AppleStore";
			ToMain();
			ShellTests.ToLevels("Ingles", 1);
			WinLevel1();
			Tap("ButtonBuy");
			// While the gate is up, the level buttons behind it are blocked.
			Assert.True(Named("ButtonLevel1").GetComponent<ButtomControllerGamesSelectLevel>().blockButton);
			AnswerGate(false);
			Assert.Equal(T("alertErrorParentalGate"), Shown("TextAlertDescription"));
			Tap("ButtonAlertClose");
			AnswerGate(true);
			Assert.Equal(T("description_buy_course_ppd") + "2º Primaria", Shown("TextDescriptionCourse"));
			Assert.Contains("Inglés", Shown("TextDescriptionSubject"));
			Tap("ButtonBuyCourse");
			// The purchase ends unpaid: the error alert shows and no pay-per-download purchase is
			// recorded.
			Assert.Equal(T("alertBuyPPDMobileError"), Shown("TextAlertDescription"));
			Assert.False(StoreController.getInstance().CheckIsPurchasePPD(true));
			Tap("ButtonAlertClose");
			Tap("ButtonCloseShop");
			Run(0.1f);
			Assert.Null(GameObject.Find("PanelAlertShop(Clone)"));
			Tap("ButtonLevel2"); // still locked: the shop's gate again, not the game
			Assert.NotEmpty(Shown("TextQuestion"));
			Assert.Equal("SceneLevels", SceneManager.GetActiveScene().name);
			Tap("ButtonExit"); // the gate left, the levels answer again
			Tap("ButtonLevel1");
			Assert.NotNull(GameObject.Find("PanelModeGame"));
			Tap("ButtonBack");
			ShellTests.RunTo("SceneMain");
			Tap("ButtonCourse2"); // downloaded once: it opens at once
			Assert.Null(GameObject.Find("ButtonAlertOption1"));
		}

		[Fact]
		public void TheSubscriptionPromptClosesOnNoAndLeadsToTheFamilyLoginOnYes()
		{
			Server.AddAccount("sub@test", "pw");
			Server.AddProfile("sub@test", "subkid", "pw", "Kid", 2).Games["Ingles2b"] = new global::Server.GameStars { Level = 2, Stars = { 3 } };
			ShellTests.Boot("subkid", "pw", "SceneMain");
			ShellTests.ToLevels("Ingles", 1);
			Assert.Null(GameObject.Find("ButtonBuy"));
			Tap("ButtonLevel2");
			// Tapping level 2 asks about a subscription; option 2 is No, option 1 is Yes.
			Assert.Equal(T("alertAdviseSubscriptionGameCenterQuestion"), Shown("TextAlertDescription"));
			Assert.Equal(T("buttonNo"), Shown("TextButtonAlertOption2"));
			Assert.True(Named("PanelBackGround").activeSelf);
			Tap("ButtonAlertOption2");
			Run(0.5f);
			Assert.Null(GameObject.Find("PanelAlert(Clone)"));
			// The shared background must go with the alert, or it would stay over the levels.
			Assert.False(MenuAlertsUI.getInstance().gePanelBackGround.activeSelf);
			Assert.Equal("SceneLevels", SceneManager.GetActiveScene().name);
			Tap("ButtonLevel2");
			Tap("ButtonAlertOption1");
			Run(0.5f);
			Assert.Equal("SceneLoginUserManager", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void AnOperatorStoresFamilyIsNotSubscribedByTheStoreStartedOnItsProfiles()
		{
			// With an operator's store, the profiles scene starts its plugin, yet neither the
			// family nor the chosen child comes out subscribed.
			Player.Scenes.Store = "Naranya";
			Server.AddAccount("op@test", "pw");
			Server.AddProfile("op@test", "opkid", "pw", "Kid", 2);
			ShellTests.Boot("op@test", "pw", "SceneManagerProfile");
			Assert.NotNull(GameObject.Find("GECallJavaPluginNaranyaCustomAndroid")); // the operator's store, started by the profiles
			Assert.False(PlayerController.getInstance().dataSystem.userManager.IsSubscription);
			Tap("ListViewProfiles item at (0)");
			ShellTests.RunTo("SceneMain");
			Assert.False(PlayerController.getInstance().dataSystem._enanoActual.Suscription);
		}

		[Fact]
		public void OnlyAPurchaseRecordedByTheTestOpensItsCoursesLevelsAndIsSentToThePlatform()
		{
			Player.Scenes.Build = "GamesPPD";
			// Recorded before the app starts, so the start of ToMain finds the purchase and
			// reports it to /api/inapp.
			Unibill.Unibiller.RecordPurchase("ppd_course2_inapp2");
			ToMain();
			Assert.Contains(Server.Requests, r => r.Path == "/api/inapp" && r.Form["inapp"] == "ppd_course2_inapp2");
			ShellTests.ToLevels("Ingles", 0, 3); // another course: its purchase ends unpaid, it stays for sale
			Tap("ButtonBuy");
			Tap("ButtonBuyCourse");
			Assert.Equal(T("alertBuyPPDMobileError"), Shown("TextAlertDescription"));
			Tap("ButtonAlertClose");
			Tap("ButtonCloseShop");
			Assert.NotNull(GameObject.Find("ButtonBuy"));
			Tap("ButtonBack");
			ShellTests.RunTo("SceneMain");
			ShellTests.ToLevels("Ingles", 1);
			// The bought course shows no buy button.
			Assert.Null(GameObject.Find("ButtonBuy"));
			WinLevel1();
			Tap("ButtonLevel2"); // bought: the level opens
			Assert.NotNull(GameObject.Find("PanelModeGame"));
		}

		[Fact]
		public void WithTheServerDownTheFreemiumStartSaysSoAndItsRetryGoesOnOnceItIsBack()
		{
			Player.Scenes.Build = "Freemium";
			// The server is stopped only after the cover is up, so the load itself succeeds; its
			// port is kept to start it again at the same address.
			Load("SceneLoad");
			RunUntil(() => GameObject.Find("ButtonPortada") != null);
			int port = Server.Port;
			Server.Stop();
			try
			{
				Tap("ButtonPortada");
				RunUntil(() => GameObject.Find("PanelAlert(Clone)") != null);
				Assert.Equal(T("checkInternet"), Shown("TextAlertDescription"));
				Tap("ButtonAlertOption1"); // the retry asks again
				Run(0.5f);
				Assert.Equal(T("checkInternet"), Shown("TextAlertDescription"));
			}
			finally { Server.Start(port); }
			// With the server back, the same retry goes on to the levels.
			Tap("ButtonAlertOption1");
			ShellTests.RunTo("SceneLevels");
			Assert.Equal("SceneLevels", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void APlayedGamesMovesAndResultAreRecordedAndSentToThePlatform()
		{
			// Events are counted before login so only those of this start are searched.
			int events = Server.Events.Count;
			var me = LogIn("mia");
			Assert.Contains(Server.Events.Skip(events), e => e["event"] == "openAppNew" && e["platform"] == SystemConfig.getInstance().GetPlatform());
			AnswerAll(Play("Ingles2b"));
			// The last metric naming Ingles2b is a JSON array whose first element is this play.
			var play = System.Text.Json.JsonDocument.Parse(Server.Metrics.Last(m => m.Contains("Ingles2b"))).RootElement[0];
			Assert.Equal(me.Id, play.GetProperty("enano").GetInt32());
			Assert.Equal("9", play.GetProperty("aciertos").GetString());
			Assert.Equal("3", play.GetProperty("estrellas").GetString());
			var moves = play.GetProperty("jugadas").EnumerateArray().ToList();
			Assert.Equal(10, moves.Count);
			// The first move has one fail and no right answer, from AnswerAll's wrong first touch.
			Assert.Equal(new[] { "1", "0" }, new[] { moves[0].GetProperty("fallos").GetString(), moves[0].GetProperty("acierto").GetString() });
			Assert.All(moves.Skip(1), m => Assert.Equal("1", m.GetProperty("acierto").GetString()));
			// Once sent, the child's local metrics are cleared.
			Assert.Empty(PlayerController.getInstance().dataSystem._enanoActual._metrics);
		}

		[Fact]
		public void AMedalWonInAGameShowsWithItsFireworksUntilAccepted()
		{
			var me = LogIn("leo");
			// Added after login but before the play, so the app learns of the medal through the
			// game it is won in, and marks it achieved on the server.
			me.Medals.Add(new global::Server.Medal { Name = "Científico", GameSlug = "Ingles2b", Achieved = false });
			AnswerAll(Play("Ingles2b"));
			RunUntil(() => GameObject.Find("GEAlertMedal") != null);
			// The fireworks start only after a delay: off at first, on 2.5 s later.
			Assert.False(Named("GEAlertMedal").GetComponent<FireworksController>().enabled);
			Run(2.5f);
			Assert.Equal(T("alertHasObtained") + "Científico", Named("TextTitle").GetComponent<TextMesh>().text);
			Assert.True(Named("GEAlertMedal").GetComponent<FireworksController>().enabled);
			Assert.NotNull(Named("GEAlertMedal").transform.Find("Fireworks"));
			Run(1.5f);
			Tap("ButtonAccept");
			Run(1f);
			Assert.Null(GameObject.Find("GEAlertMedal"));
			Assert.True(Camera.main.transform.position.x > -100); // the camera back from the alert
			Assert.True(me.Medals[0].Achieved);
		}

		/// <summary>A battle of sol's against the child on Ingles2b and its message, as sol's challenge leaves them on the platform.</summary>
		static global::Server.Battle Challenge(global::Server.Profile me)
		{
			// sol is a second profile in the child's own family account; id 900 links the battle
			// to its message.
			var battle = new global::Server.Battle { Id = 900, Master = Server.AddProfile(me.Username + "@shop.test", "sol", "pw"), Rival = me, Slug = "Ingles2b", Level = 1 };
			Server.Battles.Add(battle);
			Server.Messages.Add(new global::Server.Message { Id = 901, To = me.Id, From = "sol", Title = "sol", Type = 2, BattleId = 900, Game = "Ingles2b", Level = 1 });
			return battle;
		}

		[Fact]
		public void TheMainMenuShowsTheChildsMessagesAndTheChildAnswersAnInvitationAndAChallenge()
		{
			global::Server.Message news = null;
			global::Server.Battle battle = null;
			var me = LogIn("ivo", p =>
			{
				news = Server.AddMessage(p.Id, "platform", "Novedades", "Nuevos juegos");
				battle = Challenge(p);
				// Inserted at 1 so the invitation comes before the challenge, which is the order
				// the test answers them in.
				Server.Messages.Insert(1, new global::Server.Message { Id = 902, To = p.Id, From = "sol", Title = "sol", Type = 1 }); // sol's invitation
			});
			// The news turns read on the server once the app has shown it.
			RunUntil(() => news.Read);
			// OrderBy on t != "Novedades" sorts false first, so the news leads and the two sol
			// entries follow in their stable order.
			Assert.Equal(new[] { "Novedades", "sol", "sol" }, UnityEngine.Object.FindObjectsOfType<AlertNotifications>().Select(a => a.innerText.text).OrderBy(t => t != "Novedades"));
			Assert.Equal(T("alertInviteFriendNotification").Replace("$_User", "sol"), Shown("TextAlertDescription"));
			Tap("ButtonAlertOption1");
			RunUntil(() => me.Friends.Count > 0);
			Assert.Equal(T("alertChallengeNotification").Replace("$_User", "sol"), Shown("TextAlertDescription"));
			Tap("ButtonAlertOption2");
			RunUntil(() => battle.Status == 4); // rejected
			Assert.Equal(new[] { "sol" }, me.Friends);
			// The answered invitation and the rejected challenge are gone from the server's list;
			// only the news stays.
			Assert.Equal(new[] { news }, Server.Messages);
		}

		[Fact]
		public void AnAcceptedChallengeNeedsItsGameDownloadedThenItsResultIsSentAndShown()
		{
			global::Server.Battle battle = null;
			LogIn("eli", p => battle = Challenge(p));
			var sol = battle.Master;
			// sol's result is set in advance, 4 right out of 10, hence the 6 fails and score 8
			// shown later.
			battle.Results[sol.Id] = new Dictionary<string, string> { { "score", "8" }, { "totalQuestions", "10" }, { "rightQuestions", "4" }, { "totalTime", "60" }, { "GameTime", "5" } };
			RunUntil(() => GameObject.Find("ButtonAlertOption1") != null);
			Tap("ButtonAlertOption1");
			// A first acceptance stops at the alert asking to download the course.
			Assert.Equal(T("alertCheckAssetsCourse") + "2º Primaria", Shown("TextAlertDescription"));
			Tap("ButtonAlertClose");
			ShellTests.ToLevels("Ingles", 1); // the course downloaded; the levels screen shows the challenge again
			RunUntil(() => GameObject.Find("ButtonAlertOption1") != null);
			Tap("ButtonAlertOption1");
			RunUntil(() => SceneManager.GetActiveScene().name == "Ingles2b");
			Run(0.5f);
			Tap("ButtonPlay");
			Run(1f);
			AnswerAll(UnityEngine.Object.FindObjectOfType<LevelController>());
			// The result panel is waited for by name; its appearance follows the app sending eli's
			// result.
			RunUntil(() => GameObject.Find("PanelAlertResultBattle(Clone)"));
			Assert.Equal(3, battle.Status);
			Assert.Contains(T("labelWinBattle"), Shown("TextBattleResult"));
			// 9 rights and 1 fail are AnswerAll's: one wrong touch, then right answers.
			Assert.Equal(new[] { "eli", "9", "1" }, new[] { Shown("TextUser1Name"), Shown("TextUser1Rights"), Shown("TextUser1Fails") });
			Assert.Equal(new[] { "sol", "4", "6", "8" }, new[] { Shown("TextUser2Name"), Shown("TextUser2Rights"), Shown("TextUser2Fails"), Shown("TextUser2Score") });
			Tap("ButtonBattleClose");
			RunUntil(() => SceneManager.GetActiveScene().name == "SceneMain");
			// Closing the result leaves the child with no current battle.
			Assert.Equal(ObjectBattle.StatusBattle.NoBattle, PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle.statusBattle);
		}
	}
}
