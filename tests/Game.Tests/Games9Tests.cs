using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The English games of courses 4 to 6, each played at level 1 with its data file: one right and one wrong answer through the game's own input.</summary>
	public class Games9Tests : PlayTest
	{
		static T Play<T>(string game) where T : LevelController { return (T)Play(game, 1); }

		[Fact]
		public void Ingles4_TheHenShootsThePickedEggAtTheSaucer()
		{
			var lc = Play<LevelControllerIngles4>("Ingles4");
			ShootEgg4(lc, true);
			Assert.Equal(1, lc.totalRights);
			Assert.True(lc.score >= 2);
			Run(2.5f);
			var saucer = Saucer4();
			ShootEgg4(lc, false);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
			Run(1.5f);
			Assert.Same(saucer, Saucer4());
		}

		[Fact]
		public void Ingles4_ALevelOfRightEggsEndsWithThreeStars()
		{
			var lc = Play<LevelControllerIngles4>("Ingles4");
			for (int i = 0; i < 10; i++) { ShootEgg4(lc, true); Run(2.5f); }
			Assert.Equal(10, lc.totalRights);
			Assert.Equal(3, lc.stars);
		}

		// The saucer of this question (a hit one flies off slowly).
		static OvniControllerIngles4 Saucer4() { return Object.FindObjectsOfType<OvniControllerIngles4>().Last(); }

		// Taps an egg (the hen shoots it on release), then puts the egg on the saucer.
		static void ShootEgg4(LevelControllerIngles4 lc, bool right)
		{
			var eggs = Enumerable.Range(0, 4).Select(i => Named("GEAnswer" + i).GetComponent<AnswerControllerIngles4>());
			Tap(eggs.First(e => (e.answerindex == 0) == right).name);
			Named("GEBulletIngles4").transform.position = Saucer4().transform.position;
			Run(0.1f);
		}

		[Fact]
		public void Ingles4b_TheShipCatchesTheFallingWords()
		{
			var lc = Play<LevelControllerIngles4b>("Ingles4b");
			Catch4b(true);
			Assert.Equal(1, lc.totalRights);
			Assert.Contains("<color=lime>", lc.menuGames.menuGamesPanelGame.uiTextQuestion.text);
			Run(2.5f);
			Catch4b(false);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		// As soon as a word of the question now falling (right: the answer) has opened its parachute, it goes into the ship's hold.
		static void Catch4b(bool right)
		{
			System.Func<AnswerControllerIngles4b> falling = () => Object.FindObjectsOfType<AnswerControllerIngles4b>().LastOrDefault(w => w.autoDestroy && w.GetComponent<Collider2D>() != null && (w.answerindex == 0) == right);
			for (int i = 0; i < 100 && falling() == null; i++) Run(0.1f);
			falling().transform.position = Named("GEShipHead").transform.position;
			Run(0.1f);
		}

		[Fact]
		public void Ingles4c_TheAskedBolinGoesIntoTheBurrowOfTheWord()
		{
			var lc = Play<LevelControllerIngles4c>("Ingles4c");
			Run(10f);
			Touch(Bolin4c(lc, true));
			Run(3f);
			Assert.Contains("<color=lime>_</color>", lc.menuGames.menuGamesPanelGame.uiTextQuestion.text);
			Touch(Object.FindObjectsOfType<BurrowControllerIngles4c>().First(b => b.GetAnswerIndex() == 0).gameObject);
			Assert.Equal(1, lc.totalRights);
			Run(3.5f);
			// A new bolin takes the freed place at the end of the row: one bolin a place.
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Object.FindObjectsOfType<BolinControllerIngles4c>().Select(b => b.finalPosition).OrderBy(p => p));
			Touch(Bolin4c(lc, false));
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		// The bolin in the row place the question asks for (or another one).
		static GameObject Bolin4c(LevelController lc, bool right)
		{
			int asked = System.Array.FindIndex(new[] { "First", "Second", "Third", "Fourth", "Fifth" }, o => lc.menuGames.menuGamesPanelGame.uiTextQuestion.text.Contains(">" + o + "<")) + 1;
			return Object.FindObjectsOfType<BolinControllerIngles4c>().First(b => b.finalPosition > 0 && (b.finalPosition == asked) == right).gameObject;
		}

		[Fact]
		public void Ingles5_TheRobotWalksToTheAskedBuilding()
		{
			var lc = Play<LevelControllerIngles5>("Ingles5");
			// From its start cell the robot faces the hospital; the cinema and the library are a few moves away.
			string question = lc.menuGames.menuGamesPanelGame.uiTextQuestion.text;
			string[] route = question.Contains("hospital") ? new string[0]
				: question.Contains("library") ? new[] { "ButtonTurnLeft", "ButtonGoStraightOn", "ButtonTurnRight" }
				: new[] { "ButtonTurnLeft", "ButtonGoStraightOn", "ButtonTurnLeft", "ButtonGoStraightOn", "ButtonGoStraightOn", "ButtonTurnLeft" };
			foreach (string button in route) { Tap(button); Run(1.5f); }
			Tap("ButtonDone");
			Assert.Equal(1, lc.totalRights);
			Run(4f);
			// Turned round at the start cell, it faces the theatre, which no question of level 1 asks for.
			Tap("ButtonTurnLeft");
			Tap("ButtonTurnLeft");
			Tap("ButtonDone");
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		[Fact]
		public void Ingles5b_TheShipFliesIntoTheRightAnswer()
		{
			var lc = Play<LevelControllerIngles5b>("Ingles5b");
			FlyInto5b("Answer_RIGHT");
			Assert.Equal(1, lc.totalRights);
			FlyInto5b("Answer_WRONG");
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		// The ship keeps away from all that drifts about (each frame) until it flies and the answer of the question now floating
		// (the old ones no longer collide) is clear of the asteroids; then it goes onto it, and away again.
		static void FlyInto5b(string answer)
		{
			var ship = Object.FindObjectOfType<SpaceShipControllerIngles5b>();
			System.Func<Collider2D> target = () => Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.enabled && c.name == answer);
			System.Func<bool> clear = () => ship.GetComponent<Collider2D>().enabled && target() != null && Object.FindObjectsOfType<Collider2D>().All(c => !c.enabled || c == target()
				|| !(c.name.StartsWith("Asteroid") || c.name.StartsWith("Answer")) || (c.transform.position - target().transform.position).magnitude > 3);
			for (int i = 0; i < 300 && !clear(); i++) { ship.transform.position = Vector3.up * 100; Run(0.03f); }
			ship.transform.position = target().transform.position;
			Run(0.03f);
			ship.transform.position = Vector3.up * 100;
		}

		[Fact]
		public void Ingles5c_TheHosePutsOutTheFireOfTheRightWord()
		{
			var lc = Play<LevelControllerIngles5c>("Ingles5c");
			Run(4.5f);
			Hose5c(true);
			Assert.Equal(1, lc.totalRights);
			Assert.Contains("<color=lime>", lc.menuGames.menuGamesPanelGame.uiTextQuestion.text);
			Run(4f);
			Hose5c(false);
			Run(2f);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		// The hose held on a bolin of the building (the one of the right word, or another) until its fire is out.
		static void Hose5c(bool right)
		{
			var bolin = Object.FindObjectsOfType<AnswerControllerIngles5c>().Last(b => b.GetComponent<Collider2D>().enabled && (b.answerID == 0) == right);
			Vector2 at = Camera.main.WorldToScreenPoint(bolin.transform.position);
			Input.SetTouches(new Touch { position = at, phase = TouchPhase.Began });
			Run(3f);
			Input.SetTouches(new Touch { position = at, phase = TouchPhase.Ended });
			Run(0.1f);
		}

		[Fact]
		public void Ingles6_TheSnakeEatsTheWordsInOrder()
		{
			var lc = Play<LevelControllerIngles6>("Ingles6");
			Eat6(lc, 1);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(1, lc.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
			Run(2f);
			Eat6(lc, 0);
			Assert.Contains("<color=lime>", lc.menuGames.menuGamesPanelGame.uiTextQuestion.text);
			Assert.Equal(0, lc.totalRights);
			Eat6(lc, 1);
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(2, lc.exerciseNow);
		}

		// The snake goes, all of it, to the satellite of that word, and its head takes it.
		static void Eat6(LevelControllerIngles6 lc, int word)
		{
			Transform head = lc.GEHeadSnake.transform;
			head.parent.position += Object.FindObjectsOfType<SateliteControllerIngles6>().First(x => x.answerindex == word).transform.position - head.position;
			Run(0.1f);
		}

		[Fact]
		public void Ingles6b_TheShipLandsOnTheRightWord()
		{
			var lc = Play<LevelControllerIngles6b>("Ingles6b");
			Run(6f);
			Land6b("LandingPlatform_RIGHT");
			Assert.Equal(1, lc.totalRights);
			Assert.DoesNotContain("_", lc.menuGames.menuGamesPanelGame.uiTextQuestion.text);
			Run(8f);
			Land6b("LandingPlatform_FAIL");
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		// The falling ship comes down on that platform.
		static void Land6b(string platform)
		{
			Object.FindObjectOfType<SpaceShipControllerIngles6b>().transform.position = Named(platform).transform.position;
			Run(0.1f);
		}

		[Fact]
		public void Ingles6c_TheTankShootsTheWordsInOrder()
		{
			var lc = Play<LevelControllerIngles6c>("Ingles6c");
			Run(9f);
			int words = Object.FindObjectsOfType<BalloonControllerIngles6c>().Length;
			for (int word = 0; word < words; word++) Shoot6c(word);
			Assert.Equal(1, lc.totalRights);
			Run(12f);
			Shoot6c(1);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		// The shoot button fires the tank, and its bullet goes into the balloon of that word.
		static void Shoot6c(int word)
		{
			Touch(Named("downButton"));
			Object.FindObjectsOfType<BulletControllerIngles6c>().Last().transform.position = Object.FindObjectsOfType<BalloonControllerIngles6c>().First(b => b.answerIndex == word).transform.position;
			Run(0.1f);
		}
	}
}
