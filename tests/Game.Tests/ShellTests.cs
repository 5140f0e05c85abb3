using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The app's own screens: login, sign-up, profiles, language, main menu, game download and the levels screen.</summary>
	public class ShellTests : PlayTest
	{
		static string Scene { get { return SceneManager.GetActiveScene().name; } }
		static string Alert { get { return Named("TextAlertDescription").GetComponent<Text>().text; } }
		static string Lt(string key) { return LTController.getInstance().getText(key); }
		/// <summary>The app boots and its cover leads to the login, with no saved session.</summary>
		static void Boot()
		{
			Load("SceneLoad");
			Run(1f);
			Tap("ButtonPortada");
			Run(0.5f);
		}

		[Fact]
		public void TheUserManagerTypesOnTheKeyboardAndReachesItsProfiles()
		{
			Server.AddAccount("ana@test", "pw1");
			Server.AddProfile("ana@test", "luna", "moon", "Luna", 2);
			Boot();
			Tap("UIInputFieldAliasChild");
			foreach (string key in "a n a @ t e s t ENTERSpecial p w 1 ENTERSpecial".Split(' ')) Tap(key);
			Run(1.5f);
			Assert.Equal("SceneManagerProfile", Scene);
			Assert.True(PlayerController.getInstance().dataSystem.loginUserManager);
			Assert.Equal("ana@test", PlayerController.getInstance().dataSystem.usernameSession);
			Assert.Equal("Luna", Named("ListViewProfiles item at (0)").GetComponentInChildren<Text>().text);
		}

		[Fact]
		public void AWrongPasswordShowsTheErrorAndAnEmptyFieldIsNotSent()
		{
			Server.AddAccount("ana@test", "pw1");
			Boot();
			Type("UIInputFieldAliasChild", "ana@test");
			Tap("ButtonLogin");
			Assert.Equal(Lt("alertFillFields"), Alert);
			Assert.DoesNotContain(Server.Requests, r => r.Path == "/oauth/v2/token");
			Tap("ButtonAlertClose");
			Type("UIInputFieldPasswordChild", "nope");
			Tap("ButtonLogin");
			Run(1f);
			Assert.Equal(Lt("alertErrorLogin"), Alert);
			Assert.Equal("SceneLogin", Scene);
		}
	}
}
