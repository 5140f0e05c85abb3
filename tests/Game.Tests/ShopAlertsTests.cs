using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The shop and its parental gate, alerts, notifications, medals, battles, ranking, metrics and the connection check.</summary>
	public class ShopAlertsTests : PlayTest
	{
		static string Shown(string name) { return Named(name).GetComponent<Text>().text; }
		static string T(string key) { return LTController.getInstance().getText(key); }

		/// <summary>The build the scenes run in, and its texts.</summary>
		static void Build(SystemConfig.ModeCompile mode, SystemConfig.CompilarPlataforma platform)
		{
			SystemConfig.getInstance().modeCompile = mode;
			SystemConfig.getInstance().TipoCompilarPlataforma = platform;
			SystemConfig.getInstance().ModeDeveloper = true; // the http URLs, as the scene table sets for SceneLoad
			LTController.getInstance().ForeceChangeLanguage("es_ES");
			Run(0.1f);
		}

		/// <summary>Taps the gate's keys: the question's words as digits, or each digit one more when wrong.</summary>
		static void AnswerGate(bool right)
		{
			string[] words = { "cero", "uno", "dos", "tres", "cuatro", "cinco", "seis", "siete", "ocho", "nueve" };
			foreach (string w in Shown("TextQuestion").Split(new[] { ", " }, StringSplitOptions.None))
				Tap("ButtonNumber" + (Array.IndexOf(words, w) + (right ? 0 : 1)) % 10);
		}

		[Fact]
		public void TheGateRefusesAWrongAnswerAndABoughtCourseEndsUnpaid()
		{
			Build(SystemConfig.ModeCompile.GamesPPD, SystemConfig.CompilarPlataforma.AppleStore);
			Application.platform = RuntimePlatform.IPhonePlayer;
			try
			{
				GamesManager.getInstance().CourseSelect = 2;
				GamesManager.getInstance().SubjectSelect = 3;
				PlayerController.getInstance().dataSystem._level = 2;
				StoreController.getInstance().InicializeStore();
				Load("SceneShop");
				Tap("ButtonLevel2");
				Assert.True(Named("ButtonLevel1").GetComponent<ButtomControllerGamesSelectLevel>().blockButton);
				AnswerGate(false);
				Assert.Equal(T("alertErrorParentalGate"), Shown("TextAlertDescription"));
				Tap("ButtonAlertClose");
				AnswerGate(true);
				Assert.Equal(T("description_buy_course_ppd") + "2º Primaria", Shown("TextDescriptionCourse"));
				Assert.Contains("Matematicas", Shown("TextDescriptionSubject"));
				Tap("ButtonBuyCourse");
				Assert.Equal(T("alertBuyPPDMobileError"), Shown("TextAlertDescription"));
				Assert.False(StoreController.getInstance().CheckIsPurchasePPD(true));
				Tap("ButtonAlertClose");
				Tap("ButtonCloseShop");
				Run(0.1f);
				Assert.Null(GameObject.Find("PanelAlertShop(Clone)"));
				Assert.True(Named("ButtonBuy").activeSelf);
				Assert.False(Named("ButtonLevel1").GetComponent<ButtomControllerGamesSelectLevel>().blockButton);
				Tap("ButtonLevel2");
				Assert.NotEmpty(Shown("TextQuestion"));
			}
			finally { Application.platform = RuntimePlatform.LinuxPlayer; }
		}
	
		[Fact]
		public void TheSubscriptionPromptClosesOnNoAndLeadsToTheFamilyLoginOnYes()
		{
			Build(SystemConfig.ModeCompile.GameCenter, SystemConfig.CompilarPlataforma.GooglePlay);
			PlayerController.getInstance().dataSystem._level = 2;
			Load("SceneShop");
			Run(0.1f);
			Assert.Null(GameObject.Find("ButtonBuy"));
			Tap("ButtonLevel2");
			Assert.Equal(T("alertAdviseSubscriptionGameCenterQuestion"), Shown("TextAlertDescription"));
			Assert.Equal(T("buttonNo"), Shown("TextButtonAlertOption2"));
			Assert.True(Named("PanelBackGround").activeSelf);
			Tap("ButtonAlertOption2");
			Run(0.5f);
			Assert.Null(GameObject.Find("PanelAlert(Clone)"));
			Assert.False(MenuAlertsUI.getInstance().gePanelBackGround.activeSelf);
			Assert.Equal("SceneShop", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Tap("ButtonLevel2");
			Tap("ButtonAlertOption1");
			Run(0.5f);
			Assert.Equal("SceneLoginUserManager", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}
	
		/// <summary>What the store tells its caller.</summary>
		class StoreProbe : StoreInterface
		{
			public readonly System.Collections.Generic.List<StoreController.statusCodeRequest> Told = new System.Collections.Generic.List<StoreController.statusCodeRequest>();
			public void RequestStoreController(StoreController.operationCodeRequest operation, StoreController.statusCodeRequest statusCode, object resultObject) { Told.Add(statusCode); }
		}

		[Fact]
		public void OperatorStoresAndAnotherAccountsPendingPurchaseNeverSubscribe()
		{
			Application.platform = RuntimePlatform.Android;
			try
			{
				Load("SceneLoad");
				Run(1f);
				Assert.False(PlayerController.getInstance().dataSystem.IsMobileOperatorPendingRegister());
				SystemConfig.getInstance().TipoCompilarPlataforma = SystemConfig.CompilarPlataforma.Naranya;
				StoreController store = StoreController.getInstance();
				store.SavePurchaseItemServer(new ObjectPurchase { Platform = "naranya", Sku = store.itemSubscriptionNaranya, User_email = "other@test", Id_subscription = "sub1" });
				Load("SceneShop");
				store.InicializeStore();
				Run(1f);
				var probe = new StoreProbe();
				store.CheckIsPurchaseSubscription(probe);
				store.PurchaseItem(store.itemSubscriptionNaranya, probe);
				Named("MembershipBridge").GetComponent<MembershipBridge>().getSubStatus();
				Run(1f);
				Assert.Contains(Server.Requests, r => r.Path == "/api/post-subscription-user" && r.Form["id_subscription"] == "sub1");
				Assert.Equal("", PlayerPrefs.GetString("storecontroller_sku"));
				Assert.Empty(probe.Told);
				Assert.Null(MembershipBridge.myStatus);
				Assert.False(PlayerController.getInstance().dataSystem.userManager.IsSubscription);
				Assert.False(PlayerController.getInstance().dataSystem._enanoActual.Suscription);
			}
			finally { Application.platform = RuntimePlatform.LinuxPlayer; }
		}
	
		[Fact]
		public void OnlyAPurchaseRecordedByTheTestUnlocksItsCourseAndIsSentToThePlatform()
		{
			Build(SystemConfig.ModeCompile.GamesPPD, SystemConfig.CompilarPlataforma.GooglePlay);
			GamesManager.getInstance().CourseSelect = 3;
			GamesManager.getInstance().SubjectSelect = 1;
			Unibill.Unibiller.RecordPurchase("ppd_course3_inapp2");
			StoreController store = StoreController.getInstance();
			store.InicializeStore();
			Run(0.5f);
			Assert.True(store.CheckIsPurchasePPD(true));
			Assert.Contains(Server.Requests, r => r.Path == "/api/inapp" && r.Form["inapp"] == "ppd_course3_inapp2");
			var probe = new StoreProbe();
			store.PurchaseItem(store.GetItemPPD(false), probe);
			Assert.Equal(new[] { StoreController.statusCodeRequest.HandleonPurchaseFailed }, probe.Told);
			Assert.False(store.CheckIsPurchasePPD(false));
		}
	
		[Fact]
		public void WithTheServerDownTheConnectionCheckSaysSoAndItsRetryAnswersOnceItIsBack()
		{
			Build(SystemConfig.ModeCompile.GameCenter, SystemConfig.CompilarPlataforma.GooglePlay);
			Load("SceneShop");
			var answers = new System.Collections.Generic.List<bool>();
			InternetController.getInstance().CheckInternet(answers.Add);
			Run(0.2f);
			Assert.Equal(new[] { true }, answers);
			Assert.Contains(Server.Requests, r => r.Host == "google.com");
			int port = Server.Port;
			Server.Stop();
			try
			{
				InternetController.getInstance().CheckInternet(answers.Add);
				Run(0.2f);
				Assert.Equal(T("checkInternet"), Shown("TextAlertDescription"));
				Tap("ButtonAlertOption1");
				Run(0.2f);
				Assert.Equal(T("checkInternet"), Shown("TextAlertDescription"));
				Assert.Single(answers);
			}
			finally { Server.Start(port); }
			Tap("ButtonAlertOption1");
			Run(0.2f);
			Assert.Equal(new[] { true, true }, answers);
			Assert.Null(GameObject.Find("PanelAlert(Clone)"));
		}
	}
}
