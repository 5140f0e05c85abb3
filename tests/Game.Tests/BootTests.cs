using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// <summary>The first scene: the robot's greeting, the boot, and the way on by the saved session.</summary>
	public class BootTests : PlayTest
	{
		/// <summary>
		/// The greeting shows 1.5 s in, and 2 s later the bubble is closed, meaning scaled to a
		/// magnitude under 0.001.
		/// </summary>
		[Fact]
		public void TheRobotGreetsAndItsBubbleCloses()
		{
			Load("SceneLoad");
			Run(1.5f);
			Assert.Equal("¡HOLA!", Named("questiontext").GetComponent<TextMesh>().text);
			Run(2f);
			Assert.True(Named("GESpeak").transform.localScale.magnitude < 1e-3f);
		}

		[Fact]
		public void TheAppBootsAndTheCoverLeadsToLoginWithoutASession()
		{
			Load("SceneLoad");
			RunUntil(() => GameObject.Find("CanvasPortada") != null);
			Assert.Equal("1º Primaria", LTController.getInstance().getText("1primaria"));
			// The boot sends its general analytics before the cover is shown.
			Assert.Contains(Server.Requests, r => r.Path == "/ws/analytics-general");
			Assert.Equal("1", PlayerPrefs.GetString("appVersion"));
			Tap("ButtonPortada");
			Run(1f);
			Assert.Equal("SceneLogin", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void ASavedSessionLogsInAndTheUserInfoIsParsed()
		{
			Server.AddAccount("ana@test", "secret");
			Server.AddProfile("ana@test", "luna", "moon", "Luna", 2);
			PlayerController.getInstance().dataSystem.usernameSession = "luna";
			PlayerController.getInstance().dataSystem.passwordSession = "moon";
			// The session is saved before the scene loads, so the boot finds it on disk and logs
			// in without the login screen.
			PlayerController.getInstance().SaveGame();
			Load("SceneLoad");
			RunUntil(() => GameObject.Find("CanvasPortada") != null);
			Tap("ButtonPortada");
			RunUntil(() => SceneManager.GetActiveScene().name == "SceneMain");
			Assert.Equal("luna", PlayerController.getInstance().dataSystem._enanoActual.Username);
			Assert.Equal(2, PlayerController.getInstance().dataSystem._enanoActual.Course);
			Assert.Equal("SceneMain", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void AWrongPasswordGoesBackToLogin()
		{
			Server.AddAccount("bea@test", "secret");
			Server.AddProfile("bea@test", "sol", "sun");
			PlayerController.getInstance().dataSystem.usernameSession = "sol";
			// A stored session whose password the server refuses sends the child to the login,
			// with _login left false.
			PlayerController.getInstance().dataSystem.passwordSession = "wrong";
			PlayerController.getInstance().SaveGame();
			Load("SceneLoad");
			RunUntil(() => GameObject.Find("CanvasPortada") != null);
			Tap("ButtonPortada");
			RunUntil(() => SceneManager.GetActiveScene().name == "SceneLogin");
			Assert.False(PlayerController.getInstance().dataSystem._login);
			Assert.Equal("SceneLogin", SceneManager.GetActiveScene().name);
		}
	}
}
