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
			Assert.Equal(0, Time.timeScale);
			Assert.NotNull(GameObject.Find("GETouchBlock"));
			float left = level.timeLeft;
			Run(2f);
			Assert.Equal(left, level.timeLeft);
			Tap("ButtonResume");
			Run(1f);
			Assert.Equal(StatusMenuGames.Game, Menu.actualScreen);
			Assert.Null(GameObject.Find("GETouchBlock"));
			Assert.InRange(left - level.timeLeft, 0.9f, 1.1f);
			Host.Key(KeyCode.Escape);
			Assert.Equal(StatusMenuGames.GamePausa, Menu.actualScreen);
			Tap("ButtonLevels");
			Run(0.1f);
			Assert.Equal("SceneLevels", SceneManager.GetActiveScene().name);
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
		public void TimeRunsOutTheBarEmptiesAndTheHintShowsBeforeTheEnd()
		{
			var level = Play("Science2a");
			var hint = Object.FindObjectOfType<MenuSolutionsController>();
			hint.showSolutionsLevel1 = true;
			hint.messagelevel1 = "Mira las alas";
			hint.helpImagelevel1 = null; // a text hint
			Run(29f);
			Assert.InRange(Menu.menuGamesPanelGame.progressBarGame.pBar.size, 0.45f, 0.55f);
			Run(31f);
			Assert.Equal("¡Fin del juego!\nSe acabó el tiempo.", Named("TextFinish").GetComponent<TextMesh>().text);
			Run(2f);
			Assert.Equal(0, level.stars);
			Assert.Equal(StatusMenuGames.Solutions, Menu.actualScreen);
			Assert.Equal("Mira las alas", Named("TextDescriptionSolutions").GetComponent<UnityEngine.UI.Text>().text);
			Tap("ButtonCloseSolutions");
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
			for (int i = 0; i < 3; i++)
			{
				level.FailExercise(level.gameObject);
				Run(3.5f);
			}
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
			level.RightPosition(level.gameObject); // adds the next exercise's time: 25 s less 20%
			Assert.Equal(left + 20, level.timeLeft, 2);
			Assert.Equal((int)level.timeLeft, Menu.menuGamesPanelGame.GetActualTime());
			Run(3.5f);
			left = level.timeLeft;
			level.FailExercise(level.gameObject); // halves the time left
			Assert.Equal(left / 2, level.timeLeft, 2);
			Run(40f);
			Assert.True(level.finished);
			Run(3f);
			Assert.Equal(StatusMenuGames.EndGame, Menu.actualScreen);
		}
	
		[Fact]
		public void ATouchReachesTheGameThroughKeyListenerOnlyWhilePlaying()
		{
			var level = Play("Matematicas2c");
			RunUntil(() => Object.FindObjectsOfType<BalloonControllerMatematicas2c>().Any(b => Camera.main.WorldToViewportPoint(b.transform.position).y > 0.2f));
			System.Action touch = () =>
			{
				Vector3 at = Object.FindObjectsOfType<BalloonControllerMatematicas2c>().First(b => Camera.main.WorldToViewportPoint(b.transform.position).y > 0.2f).transform.position;
				Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "touch {0},{1}", at.x, at.y), "wait 0.5");
			};
			Tap("ButtonPause");
			touch();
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
			Do("drag " + pizza.name + "#" + Object.FindObjectsOfType<GameObject>().Where(o => o.name == pizza.name).ToList().IndexOf(pizza.gameObject) + " 0,2 0.3 0.5", "wait 1");
			Assert.True(pizza == null || pizza.transform.position.y <= 2.1f);
		}

		[Fact]
		public void ALoadHeldBackWaitsUntilTheSceneIsActivated()
		{
			Load("SceneLoad");
			SceneLoadController.getInstance().StartLoading("SceneLevels", false);
			Run(1f);
			Assert.Equal("SceneLoad", SceneManager.GetActiveScene().name);
			SceneLoadController.getInstance().ActivateScene();
			Run(0.1f);
			Assert.Equal("SceneLevels", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void TheSceneMusicPlaysOnTheBackgroundSound()
		{
			Load("SceneLoad");
			var music = new GameObject("SceneLoadMusic").AddComponent<SceneLoadMusic>();
			music.MusicaLogin = new AudioClip { name = "login" };
			Run(0.1f);
			var background = Named("SoundManagerBackGround").GetComponent<AudioSource>();
			Assert.True(background.isPlaying);
			Assert.Same(music.MusicaLogin, background.clip);
		}
	
		[Fact]
		public void TheHelpHandPlaysItsGesturesInTurn()
		{
			var hand = new GameObject("Hand", typeof(SpriteRenderer));
			var bubble = new GameObject("Bubble");
			bubble.transform.SetParent(hand.transform);
			new GameObject("Text", typeof(TextMesh)).transform.SetParent(bubble.transform);
			new GameObject("DownParticle").transform.SetParent(hand.transform);
			var help = hand.AddComponent<HelpSystem>();
			help.downSprite = new Sprite { name = "down" };
			help.AddAction(new HelpSystemAction(HelpSystemAction.Gesture.DOWN, new Vector3(1, 0, 0), "Toca aquí", 1f));
			help.AddAction(new HelpSystemAction(HelpSystemAction.Gesture.DRAG, new Vector3(1, 0, 0), new Vector3(3, 2, 0), 1f));
			Assert.Equal(2f, help.PlayAnimation());
			Run(0.1f);
			Assert.Same(help.downSprite, hand.GetComponent<SpriteRenderer>().sprite);
			Assert.Equal("Toca aquí", bubble.GetComponentInChildren<TextMesh>().text);
			Run(2f);
			Assert.Equal(new Vector3(3, 2, 0), hand.transform.position);
			Assert.True(Named("DownParticle").activeSelf);
		}

		[Fact]
		public void HelpersKeepTheirRules()
		{
			// Reubicador: a sprite goes in front of its parent and follows it; or behind it.
			var parent = new GameObject("Parent", typeof(SpriteRenderer));
			var child = new GameObject("Child", typeof(SpriteRenderer));
			child.transform.SetParent(parent.transform);
			child.AddComponent<Reubicador>();
			parent.GetComponent<SpriteRenderer>().sortingOrder = 10;
			Run(0.1f);
			Assert.Equal(11, child.GetComponent<SpriteRenderer>().sortingOrder);
			parent.GetComponent<SpriteRenderer>().sortingOrder = 20;
			child.GetComponent<Reubicador>().forceBehindFather = true;
			Run(0.1f);
			Assert.Equal(19, child.GetComponent<SpriteRenderer>().sortingOrder);

			// ClockAnalogRobotito: 15:20 puts the hour hand at 3 and the minute hand at 4 (clockwise).
			var clock = new GameObject("Clock").AddComponent<ClockAnalogRobotito>();
			clock.hour = new GameObject("Hour");
			clock.minutes = new GameObject("Minutes");
			clock.UpdateClockAnalog("15:20");
			Assert.Equal(270f, clock.hour.transform.localEulerAngles.z, 1);
			Assert.Equal(240f, clock.minutes.transform.localEulerAngles.z, 1);

			// UtilsCustom: wrapping, distinct draws outside the forbidden numbers, colouring a part.
			var utils = UtilsCustom.getInstance();
			Assert.Equal("one two\nthree", utils.ResolveTextSize("one two three", 10));
			int[] drawn = utils.GetUniqueRandomInt(3, 0, 4, new System.Collections.Generic.List<int> { 1 });
			Assert.Equal(new[] { 0, 2, 3 }, drawn.OrderBy(n => n));
			Assert.Null(utils.GetUniqueRandomInt(4, 0, 4, new System.Collections.Generic.List<int> { 1 }));
			Assert.Equal("ab<color=red>cd</color>e", utils.ChangeTextPartialColor("abcde", "red", 2, 2));
		}
	}
}
