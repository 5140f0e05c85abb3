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

		/// <summary>The build the scene runs in, and its texts.</summary>
		static void Build(SystemConfig.ModeCompile mode, SystemConfig.CompilarPlataforma platform)
		{
			SystemConfig.getInstance().modeCompile = mode;
			SystemConfig.getInstance().TipoCompilarPlataforma = platform;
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
				StoreController.getInstance().InicializeStore();
				Load("SceneShop");
				Tap("ButtonBuy");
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
			}
			finally { Application.platform = RuntimePlatform.LinuxPlayer; }
		}
	}
}
