/*
 * Plays scenes frame by frame through the PlayTest helpers (Load, Play, Run, RunUntil, Tap, Do,
 * Named) and checks what the framework shared by every mini-game leaves behind. That means the
 * LevelController's counters and clock, the MenuGames screen state, PlayerPrefs, and the accounts
 * and metrics held by Server. Each test first gets a level from Play, then drives it with taps,
 * keys and Player commands, each followed by a wait, before asserting. Time only moves inside
 * these calls, so the waits set what state the asserts see.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Player;
using Xunit;

namespace Game.Tests
{
	/// <summary>The in-game framework every mini-game runs on: level flow, menus, timer, lives, input, loading.</summary>
	public class FrameworkTests : PlayTest
	{
		/// <summary>A child logged in by a saved session, as the app starts.</summary>
		static void LogIn()
		{
			// The account, profile and session must be saved before SceneLoad loads, so that the
			// start button can lead on to SceneMain without a login screen.
			Server.AddAccount("eva@test", "secret");
			Server.AddProfile("eva@test", "eva", "pw", "Eva", 2);
			PlayerController.getInstance().dataSystem.usernameSession = "eva";
			PlayerController.getInstance().dataSystem.passwordSession = "pw";
			PlayerController.getInstance().SaveGame();
			Load("SceneLoad");
			Run(1f);
			Tap("ButtonPortada");
			RunUntil(() => SceneManager.GetActiveScene().name == "SceneMain");
		}

		/// <summary>
		/// Looked up again on every read, so it still finds the menu after a scene reload.
		/// </summary>
		static MenuGames Menu { get { return Object.FindObjectOfType<MenuGames>(); } }

		/// <summary>Science2a answered as a child: a touch on the right answer (the first of the play in Science2a.txt) or on a wrong one.</summary>
		static void Answer(bool right, string wait = "wait 3.5") { Do(right ? "touch GEAnswer0" : "touch GEAnswer1", wait); }

		[Fact]
		public void ALevelCountsRightsAndFailsAndEndsWithStarsSavedAndMetricsSent()
		{
			LogIn();
			var level = Play("Science2a");
			Assert.Equal(StatusMenuGames.Game, Menu.actualScreen);
			string move = level.getPlayDescription();
			// The description starts with a five-character prefix before the id, which ends at the
			// first '-'. For "Id = 7-…", IndexOf('-') is 6, so Substring(5, 1) gives "7".
			Assert.InRange(int.Parse(move.Substring(5, move.IndexOf('-') - 5)), 1, 10); // a level 1 question of Science2a.txt
			// Only the first answer (i = 0) is wrong, which gives nine rights and one fail.
			for (int i = 0; i < 10; i++) Answer(i > 0);
			Assert.Equal(9, level.totalRights);
			Assert.Equal(1, level.totalFails);
			// Nine rights at a minimum of 2 each would give 18, so a score above that shows the
			// speed bonus was added.
			Assert.True(level.score > 9 * 2); // quick clean answers earn more than the minimum
			Run(3f);
			Assert.Equal(StatusMenuGames.EndGame, Menu.actualScreen);
			Assert.True(Named("Star3").activeSelf);
			Assert.Equal(3, GamesManager.getInstance().myGameSelect.MyListTypeStars[0]);
			// After level 1 is cleared, the selected level moves on to 2, and Play then starts at
			// that level.
			Assert.Equal(2, GamesManager.getInstance().myGameSelect.Configgamelevel);
			Assert.Contains("\"nombre\":\"Science2a\",\"nivel\":2,\"niveles\":[3]", PlayerPrefs.GetString("dataSystem"));
			Assert.Contains(Server.Metrics, m => m.Contains("\"juego\": \"Science2a\"") && m.Contains("\"aciertos\": \"9\""));
			Assert.Equal(3, Server.Accounts.Single(a => a.Email == "eva@test").Profiles[0].Games["Science2a"].Stars[0]);
			Tap("ButtonNext");
			Assert.Equal(StatusMenuGames.StartGame, Menu.actualScreen);
			Tap("ButtonPlay");
			Assert.Equal(2, Object.FindObjectOfType<LevelController>().level);
		}
	
		[Fact]
		public void PauseStopsTheClockResumeGoesOnAndLevelsLeaves()
		{
			var level = Play("Science2a");
			Tap("ButtonPause");
			Assert.Equal(StatusMenuGames.GamePausa, Menu.actualScreen);
			// With timeScale at 0, two seconds of Run must leave timeLeft unchanged.
			Assert.Equal(0, Time.timeScale);
			Assert.NotNull(GameObject.Find("GETouchBlock"));
			float left = level.timeLeft;
			Run(2f);
			Assert.Equal(left, level.timeLeft);
			Tap("ButtonResume");
			Run(1f);
			Assert.Equal(StatusMenuGames.Game, Menu.actualScreen);
			Assert.Null(GameObject.Find("GETouchBlock"));
			// One second of play after resuming should take about one second off the clock; the
			// range allows for frame steps.
			Assert.InRange(left - level.timeLeft, 0.9f, 1.1f);
			Host.Key(KeyCode.Escape);
			Assert.Equal(StatusMenuGames.GamePausa, Menu.actualScreen);
			Tap("ButtonLevels");
			Run(0.1f);
			Assert.Equal("SceneLevels", SceneManager.GetActiveScene().name);
			// Leaving from the pause menu must put timeScale back to 1, or the next scene would
			// stay frozen.
			Assert.Equal(1, Time.timeScale);
		}

		[Fact]
		public void RestartPlaysTheSceneAgain()
		{
			Play("Science2a");
			Tap("ButtonPause");
			Tap("ButtonReset");
			Run(1f);
			Assert.Equal(StatusMenuGames.StartGame, Menu.actualScreen);
			Assert.Null(Object.FindObjectOfType<LevelController>());
			Tap("ButtonPlay");
			Assert.NotNull(Object.FindObjectOfType<LevelController>());
		}

		[Fact]
		public void TimeRunsOutTheBarEmptiesAndTheLevelEndsWithoutStars()
		{
			var level = Play("Science2a");
			Run(29f);
			// After 29 s the progress bar is checked to be near half full, and the next 31 s run
			// past the time limit.
			Assert.InRange(Menu.menuGamesPanelGame.progressBarGame.pBar.size, 0.45f, 0.55f);
			Run(31f);
			Assert.Equal("¡Fin del juego!\nSe acabó el tiempo.", Named("TextFinish").GetComponent<TextMesh>().text);
			Run(2f);
			Assert.Equal(0, level.stars);
			Assert.Equal(StatusMenuGames.EndGame, Menu.actualScreen);
			Assert.DoesNotContain(Named("Stars").transform.Cast<Transform>(), s => s.gameObject.activeSelf);
			Tap("ButtonRetry");
			Tap("ButtonPlay");
			Assert.Equal(1, Object.FindObjectOfType<LevelController>().level);
		}

		[Fact]
		public void EachFailCostsALifeAndNoLivesEndTheLevel()
		{
			var level = Play("Science2a");
			// Three wrong answers use up all three lives, and every life icon is then scaled to
			// zero.
			for (int i = 0; i < 3; i++) Answer(false);
			Assert.True(level.die);
			Assert.All(Menu.menuGamesPanelGame.geLives, l => Assert.Equal(Vector3.zero, l.transform.localScale));
			Assert.Equal("¡Fin del juego!\nTe has quedado sin vidas.", Named("TextFinish").GetComponent<TextMesh>().text);
			Run(2f);
			Assert.Equal(StatusMenuGames.EndGame, Menu.actualScreen);
		}
	
		static int Counter { get { return Menu.menuGamesPanelGame.GetActualTime(); } }

		[Fact]
		public void Level5IsABonusAgainstTheClock()
		{
			var level = Play("Science2a", 5);
			Assert.False(Menu.menuGamesPanelGame.geGroupLives.activeSelf);
			Run(5f);
			float left = level.timeLeft;
			Answer(true, "wait 0"); // adds the next exercise's time: 25 s less 20%
			Assert.InRange(level.timeLeft - left, 19.8f, 20f); // the clock runs on while the finger lifts
			Assert.Equal((int)level.timeLeft, Menu.menuGamesPanelGame.GetActualTime());
			Run(3.5f);
			left = level.timeLeft;
			Answer(false, "wait 0"); // halves the time left
			// The halved time may come out up to 0.2 s lower, because the clock keeps running
			// during the touch.
			Assert.InRange(level.timeLeft, left / 2 - 0.2f, left / 2);
			Run(40f);
			Assert.True(level.finished);
			Run(3f);
			Assert.Equal(StatusMenuGames.EndGame, Menu.actualScreen);
		}
	
		[Fact]
		public void ATouchReachesTheGameThroughKeyListenerOnlyWhilePlaying()
		{
			var level = Play("Matematicas2c");
			// The test waits until a balloon has risen above 20% of the viewport height, so the
			// touch lands on a visible balloon.
			RunUntil(() => Object.FindObjectsOfType<BalloonControllerMatematicas2c>().Any(b => Camera.main.WorldToViewportPoint(b.transform.position).y > 0.2f));
			System.Action touch = () =>
			{
				Vector3 at = Object.FindObjectsOfType<BalloonControllerMatematicas2c>().First(b => Camera.main.WorldToViewportPoint(b.transform.position).y > 0.2f).transform.position;
				// The invariant culture keeps '.' as the decimal mark, so the coordinates parse
				// the same in any locale.
				Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "touch {0},{1}", at.x, at.y), "wait 0.5");
			};
			Tap("ButtonPause");
			touch();
			// A touch while paused must not reach the game, so no exercise is counted.
			Assert.Equal(0, level.exerciseNow);
			Tap("ButtonResume");
			touch();
			Assert.Equal(1, level.exerciseNow);
		}
	
		/// <summary>A finger that rests on its target before it lifts leaves the dragged body there: a pizza let go in the air falls no higher than where it was let go.</summary>
		[Fact]
		public void ADragThatRestsOnItsTargetLetsTheBodyGoThere()
		{
			Play("Matematicas4b");
			RunUntil(() => Object.FindObjectsOfType<PizzaControllerMatematicas4b>().Length > 0);
			Run(1.5f);
			var pizza = Object.FindObjectsOfType<PizzaControllerMatematicas4b>().First();
			// The pizza is named as NAME#i, where i is its index among objects with that name, so
			// the drag reaches this one even when several share the name.
			Do("drag " + pizza.name + "#" + Object.FindObjectsOfType<GameObject>().Where(o => o.name == pizza.name).ToList().IndexOf(pizza.gameObject) + " 0,2 0.3 0.5", "wait 1");
			// A null pizza is also accepted, because the pizza may already be gone; 2.1 leaves a
			// little margin above the release height of 2.
			Assert.True(pizza == null || pizza.transform.position.y <= 2.1f);
		}

		/// <summary>Matematicas2's level 3 robots carry their answers on analog clocks: each clock's hands turned clockwise to its time.</summary>
		[Fact]
		public void TheRobotsClocksShowTheirTimes()
		{
			Play("Matematicas2", 3);
			Run(3f);
			var clocks = Object.FindObjectsOfType<ClockAnalog>();
			Assert.Equal(3, clocks.Length);
			foreach (var clock in clocks)
			{
				int[] time = clock.GetComponent<TextoMatematicas2>().Texto.GetComponent<TextMesh>().text.Split(':').Select(int.Parse).ToArray();
				// The hands turn clockwise, so the z angles go down. For "3:15", the hour hand is
				// at (360 − 90) % 360 = 270 and the minute hand at (360 − 90) % 360 = 270. For
				// "12:00", both are at 0. Angles are compared to one decimal place.
				Assert.Equal((360 - time[0] % 12 * 30) % 360, clock.hour.transform.localEulerAngles.z, 1);
				Assert.Equal((360 - time[1] * 6) % 360, clock.minutes.transform.localEulerAngles.z, 1);
			}
		}

		/// <summary>A Matematicas3b duckling's number is drawn just in front of its duckling, in whichever row it swims.</summary>
		[Fact]
		public void TheDucklingsNumberIsDrawnInFrontOfIt()
		{
			Play("Matematicas3b");
			RunUntil(() => Object.FindObjectsOfType<AnswerControllerMatematicas3b>().Length == 3);
			Run(1f);
			// The number's renderer must sort exactly one order above the duckling's sprite,
			// whatever row it is in.
			Assert.All(Object.FindObjectsOfType<AnswerControllerMatematicas3b>(), d => Assert.Equal(d.GetComponent<SpriteRenderer>().sortingOrder + 1, d.transform.Find("answertext").GetComponent<Renderer>().sortingOrder));
		}
	}
}
