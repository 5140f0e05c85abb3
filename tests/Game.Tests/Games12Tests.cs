using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The maths games of courses 1 to 4: each played at level 1 with its data file, one answer right and one wrong.</summary>
	public class Games12Tests : PlayTest
	{
		// TEMPORARY until fw's PlayTest.Play
		static T Play12<T>(string game, int level) where T : LevelController
		{
			SystemConfig.getInstance().modeCompile = SystemConfig.ModeCompile.GameCenter;
			GamesManager.getInstance().LoadMyListSystemGames();
			GamesManager.getInstance().myGameSelect = GamesManager.getInstance().GetInfoGame(game);
			PlayerController.getInstance().dataSystem._levelActualPlay = level;
			Load(game);
			GameController.getInstance().StartGame();
			GameController.getInstance().menugames.ChangeScreen(StatusMenuGames.Game);
			Run(0.1f);
			return Named("Level").GetComponent<T>();
		}

		// The answer of a question "a + b =" or "a - b =".
		static int Solve(string q)
		{
			string[] p = q.Split(' ');
			return p[1] == "+" ? int.Parse(p[0]) + int.Parse(p[2]) : int.Parse(p[0]) - int.Parse(p[2]);
		}

		[Fact]
		public void Matematicas1cTheTrolleyCatchesTheLabels()
		{
			var lc = Play12<LevelControllerMatematicas1c>("Matematicas1c", 1);
			var trolley = Named("Trolley").transform;
			for (int k = 0; k < 2; k++)
			{
				Run(1f);
				string right = Solve(lc.menuGames.menuGamesPanelGame.GetTextQuestion()).ToString();
				var label = Object.FindObjectsOfType<TextMesh>().First(t => (t.text == right) == (k == 0)).transform.parent;
				trolley.position = new Vector3(label.position.x, trolley.position.y);
				Run(7f);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, lc.GetComponentInChildren<HeartsController>().actualLives);
			Assert.True(lc.score >= 2);
		}
	}
}
