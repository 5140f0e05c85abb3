using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// <summary>The in-game framework every mini-game runs on: level flow, menus, timer, lives, input, loading.</summary>
	public class FrameworkTests : PlayTest
	{
		/// <summary>A child logged in by a saved session, as the app starts.</summary>
		static void LogIn()
		{
			Server.AddAccount("eva@test", "secret");
			Server.AddProfile("eva@test", "eva", "pw", "Eva", 2);
			PlayerController.getInstance().dataSystem.usernameSession = "eva";
			PlayerController.getInstance().dataSystem.passwordSession = "pw";
			PlayerController.getInstance().SaveGame();
			Load("SceneLoad");
			Run(1f);
			Tap("ButtonPortada");
			// The user info is parsed on a thread: frames run until it is done (10 s at most).
			for (var t = System.DateTime.Now; SceneManager.GetActiveScene().name != "SceneMain" && System.DateTime.Now - t < System.TimeSpan.FromSeconds(10);) Run(0.1f);
		}

		static MenuGames Menu { get { return Object.FindObjectOfType<MenuGames>(); } }

		[Fact]
		public void ALevelCountsRightsAndFailsAndEndsWithStarsSavedAndMetricsSent()
		{
			LogIn();
			var level = Play("Science2a");
			Assert.Equal(StatusMenuGames.Game, Menu.actualScreen);
			string move = level.getPlayDescription();
			Assert.InRange(int.Parse(move.Substring(5, move.IndexOf('-') - 5)), 1, 10); // a level 1 question of Science2a.txt
			for (int i = 0; i < 10; i++)
			{
				Run(0.5f);
				if (i == 0) level.FailExercise(level.gameObject); else level.RightPosition(level.gameObject);
				Run(3f);
			}
			Assert.Equal(9, level.totalRights);
			Assert.Equal(1, level.totalFails);
			Assert.True(level.score > 9 * 2); // quick clean answers earn more than the minimum
			Run(3f);
			Assert.Equal(StatusMenuGames.EndGame, Menu.actualScreen);
			Assert.True(Named("Star3").activeSelf);
			Assert.Equal(3, GamesManager.getInstance().myGameSelect.MyListTypeStars[0]);
			Assert.Equal(2, GamesManager.getInstance().myGameSelect.Configgamelevel);
			Assert.Contains("\"nombre\":\"Science2a\",\"nivel\":2,\"niveles\":[3]", PlayerPrefs.GetString("dataSystem"));
			Assert.Contains(Server.Metrics, m => m.Contains("\"juego\": \"Science2a\"") && m.Contains("\"aciertos\": \"9\""));
			Assert.Equal(3, Server.Accounts.Single(a => a.Email == "eva@test").Profiles[0].Games["Science2a"].Stars[0]);
		}
	}
}
