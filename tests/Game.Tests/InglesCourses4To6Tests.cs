using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The English games of courses 4 to 6, each played at level 1 with its data file: one right and one wrong answer through the Player's commands.</summary>
	public class InglesCourses4To6Tests : PlayTest
	{
		static T Play<T>(string game) where T : LevelController { return (T)Play(game, 1); }
		/// <summary>A world point as the Player takes it (x,y).</summary>
		static string At(Vector3 p) { return System.FormattableString.Invariant($"{p.x:0.##},{p.y:0.##}"); }
		static string At(Component c) { return At(c.transform.position); }
		static int Lives() { return Object.FindObjectOfType<HeartsController>().actualLives; }
		/// <summary>Gives the commands again (at most n times) until the level has taken an answer.</summary>
		static void Until(LevelController lc, int n, System.Func<string> command)
		{
			int answers = lc.totalRights + lc.totalFails;
			for (int i = 0; i < n && lc.totalRights + lc.totalFails == answers; i++) Do(command());
		}

		[Fact]
		public void Ingles4_TheHenShootsThePickedEggAtTheSaucer()
		{
			var lc = Play<LevelControllerIngles4>("Ingles4");
			ShootEgg4(true);
			Assert.Equal(1, lc.totalRights);
			Assert.True(lc.score >= 2);
			Do("wait 2.5");
			ShootEgg4(false);
			Do("wait 0.5");
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Lives());
		}

		// The egg pressed and pulled back from the hen, away from the saucer: the hen shoots it the other way on release.
		static void ShootEgg4(bool right)
		{
			var egg = Object.FindObjectsOfType<AnswerControllerIngles4>().First(e => e.GetComponent<Collider2D>().enabled && (e.answerindex == 0) == right);
			Vector3 hen = Named("GEHen").transform.position, saucer = Object.FindObjectsOfType<OvniControllerIngles4>().Last().transform.position;
			Do("drag " + egg.name + " " + At(hen - 0.3f * (saucer - hen)) + " 1", "wait 1.5");
		}

		[Fact]
		public void Ingles4b_TheShipCatchesTheFallingWords()
		{
			var lc = Play<LevelControllerIngles4b>("Ingles4b");
			Catch4b(lc, true);
			Assert.Equal(1, lc.totalRights);
			Assert.Contains("<color=lime>", lc.menuGames.menuGamesPanelGame.uiTextQuestion.text);
			Do("wait 2.5");
			Catch4b(lc, false);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Lives());
		}

		// The finger held on the sea under a falling word of the question (the answer, or another) until the ship catches one.
		static void Catch4b(LevelController lc, bool right)
		{
			Until(lc, 60, () =>
			{
				var word = Object.FindObjectsOfType<AnswerControllerIngles4b>().LastOrDefault(w => w.autoDestroy && w.GetComponent<Collider2D>() != null && (w.answerindex == 0) == right);
				return word == null ? "wait 0.5" : "hold " + At(new Vector3(word.transform.position.x, -2.5f)) + " 0.5";
			});
		}

		[Fact]
		public void Ingles4c_TheAskedBolinGoesIntoTheBurrowOfTheWord()
		{
			var lc = Play<LevelControllerIngles4c>("Ingles4c");
			Do("wait 10");
			Do("touch " + At(Bolin4c(lc, true)), "wait 3");
			Assert.Contains("<color=lime>_</color>", lc.menuGames.menuGamesPanelGame.uiTextQuestion.text);
			Do("touch " + At(Object.FindObjectsOfType<BurrowControllerIngles4c>().First(b => b.GetAnswerIndex() == 0)));
			Assert.Equal(1, lc.totalRights);
			Do("wait 3.5");
			// A new bolin takes the freed place at the end of the row: one bolin a place.
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Object.FindObjectsOfType<BolinControllerIngles4c>().Select(b => b.finalPosition).OrderBy(p => p));
			Do("touch " + At(Bolin4c(lc, false)));
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Lives());
		}

		// The bolin in the row place the question asks for (or another one).
		static BolinControllerIngles4c Bolin4c(LevelController lc, bool right)
		{
			int asked = System.Array.FindIndex(new[] { "First", "Second", "Third", "Fourth", "Fifth" }, o => lc.menuGames.menuGamesPanelGame.uiTextQuestion.text.Contains(">" + o + "<")) + 1;
			return Object.FindObjectsOfType<BolinControllerIngles4c>().First(b => b.finalPosition > 0 && (b.finalPosition == asked) == right);
		}

		[Fact]
		public void Ingles5_TheRobotWalksToTheAskedBuilding()
		{
			var lc = Play<LevelControllerIngles5>("Ingles5");
			// From its start cell the robot faces the hospital; the library and the cinema are the fewest moves away.
			string question = lc.menuGames.menuGamesPanelGame.uiTextQuestion.text;
			string[] route = question.Contains("hospital") ? new string[0]
				: question.Contains("library") ? new[] { "ButtonTurnLeft", "ButtonGoStraightOn", "ButtonTurnRight" }
				: new[] { "ButtonTurnLeft", "ButtonGoStraightOn", "ButtonTurnLeft", "ButtonGoToTheCorner", "ButtonTurnLeft" };
			foreach (string button in route) Do("tap " + button, "wait 1.5");
			Do("tap ButtonDone");
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(2, lc.scalefactorBonus);
			Do("wait 4");
			// Turned round at the start cell, it faces the theatre, which no question of level 1 asks for.
			Do("tap ButtonTurnLeft", "tap ButtonTurnLeft", "tap ButtonDone");
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Lives());
		}

		[Fact]
		public void Ingles5b_TheShipFliesIntoTheRightAnswer()
		{
			var lc = Play<LevelControllerIngles5b>("Ingles5b");
			FlyInto5b(lc, "Answer_RIGHT");
			Assert.Equal(1, lc.totalRights);
			FlyInto5b(lc, "Answer_WRONG");
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Lives());
		}

		// Once the ship can fly, it is dragged onto the floating answer.
		static void FlyInto5b(LevelController lc, string answer)
		{
			var ship = Object.FindObjectOfType<SpaceShipControllerIngles5b>();
			Until(lc, 40, () =>
			{
				var target = Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.enabled && c.name == answer);
				return target == null || !ship.GetComponent<Collider2D>().enabled ? "wait 0.5" : "drag " + At(ship) + " " + At(target) + " 1";
			});
		}

		[Fact]
		public void Ingles5c_TheHosePutsOutTheFireOfTheRightWord()
		{
			var lc = Play<LevelControllerIngles5c>("Ingles5c");
			Do("wait 4.5");
			Hose5c(true);
			Assert.Equal(1, lc.totalRights);
			Assert.Contains("<color=lime>", lc.menuGames.menuGamesPanelGame.uiTextQuestion.text);
			Do("wait 4");
			Hose5c(false);
			Do("wait 2");
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Lives());
		}

		// The hose held on a bolin of the building (the one of the right word, or another) until its fire is out.
		static void Hose5c(bool right)
		{
			var bolin = Object.FindObjectsOfType<AnswerControllerIngles5c>().Last(b => b.GetComponent<Collider2D>().enabled && (b.answerID == 0) == right);
			Do("hold " + At(bolin) + " 3", "wait 0.1");
		}

		[Fact]
		public void Ingles6_TheSnakeEatsTheWordsInOrder()
		{
			var lc = Play<LevelControllerIngles6>("Ingles6");
			Eat6(lc, 1);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(1, lc.exerciseNow);
			Assert.Equal(2, Lives());
			Do("wait 2");
			Eat6(lc, 0);
			Assert.Contains("<color=lime>", lc.menuGames.menuGamesPanelGame.uiTextQuestion.text);
			Assert.Equal(0, lc.totalRights);
			Eat6(lc, 1);
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(2, lc.exerciseNow);
		}

		[Fact]
		public void Ingles6_AWordOfTheTopRowIsEaten()
		{
			var lc = Play<LevelControllerIngles6>("Ingles6");
			float top = lc.itemsPositions.Max(p => p.transform.position.y);
			bool onTop = false;
			// Sentences eaten in order until one had a word on the top row; between them the head kept off the walls.
			for (int rights = 1; rights <= 5 && !onTop; rights++)
			{
				onTop = Object.FindObjectsOfType<SateliteControllerIngles6>().Any(x => x.answerindex >= 0 && x.transform.position.y > top - 0.3f);
				Eat6(lc, 0);
				Eat6(lc, 1);
				Assert.Equal(rights, lc.totalRights);
				for (int i = 0; i < 30 && !Object.FindObjectsOfType<SateliteControllerIngles6>().Any(x => x.answerindex >= 0); i++) Do("hold 0,-0.5 0.3");
			}
			Assert.True(onTop);
		}

		// The finger held on the satellite of that word: the snake's head turns and goes to it, and takes it (a satellite
		// behind the head is reached by a wide turn, first aside, so that the head does not bite the tail).
		static void Eat6(LevelControllerIngles6 lc, int word)
		{
			var satellite = Object.FindObjectsOfType<SateliteControllerIngles6>().First(x => x.answerindex == word);
			Transform head = lc.GEHeadSnake.transform;
			Vector3 to = satellite.transform.position - head.position;
			if (Vector3.Dot(head.right, to) < 0) Do("hold " + At(head.position + Vector3.up * Mathf.Sign(to.y) * 3) + " 2");
			for (int i = 0; i < 60 && satellite != null; i++) Do("hold " + At(satellite) + " 0.3");
		}

		[Fact]
		public void Ingles6b_TheShipLandsOnTheRightWord()
		{
			var lc = Play<LevelControllerIngles6b>("Ingles6b");
			var ship = Object.FindObjectOfType<SpaceShipControllerIngles6b>();
			while (!ship.playing) Do("wait 0.2");
			// A finger on the sky, off the controls, does not steer the ship.
			Do("drag 0,0 4,0 0.3 0.2");
			Assert.Equal(0f, ship.GetComponent<Rigidbody2D>().velocity.x);
			Land6b(lc, "LandingPlatform_RIGHT");
			Assert.Equal(1, lc.totalRights);
			// The ship and the platforms lie in the camera's view.
			var seen = Object.FindObjectsOfType<Collider2D>().Where(c => c.name.StartsWith("LandingPlatform") || c.GetComponent<SpaceShipControllerIngles6b>() != null).ToList();
			Assert.Equal(4, seen.Count);
			Assert.All(seen, c => Assert.True(new Rect(0, 0, 1, 1).Contains(Camera.main.WorldToViewportPoint(c.transform.position)), c.name));
			Assert.DoesNotContain("_", lc.menuGames.menuGamesPanelGame.uiTextQuestion.text);
			Land6b(lc, "LandingPlatform_FAIL");
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Lives());
		}

		[Fact]
		public void Ingles6bAtTheBonusLevelATimeOutFailsTheQuestionOnce()
		{
			var lc = (LevelControllerIngles6b)Play("Ingles6b", 5);
			// Left alone, the ship crashes and comes back until the question's time runs out.
			Do("wait 28");
			Assert.Equal(1, lc.totalFails);
			Do("wait 6");
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(1, lc.exerciseNow);
		}

		// Once the ship falls, the joystick's left or right side is held a moment at a time to bring it over that platform
		// (the force button, when it falls fast while still high).
		static void Land6b(LevelController lc, string platform)
		{
			var ship = Object.FindObjectOfType<SpaceShipControllerIngles6b>();
			Until(lc, 200, () =>
			{
				var target = GameObject.Find(platform);
				if (!ship.playing || target == null) return "wait 0.2";
				if (ship.GetComponent<Rigidbody2D>().velocity.y < -2 && ship.transform.position.y > target.transform.position.y + 2) return "hold Control(Clone)#1 0.1";
				Vector3 joystick = Named("Control(Clone)").transform.position;
				float ahead = target.transform.position.x - ship.transform.position.x - ship.GetComponent<Rigidbody2D>().velocity.x * 0.5f;
				return Mathf.Abs(ahead) < 0.2f ? "wait 0.1" : "hold " + At(joystick + Vector3.right * Mathf.Sign(ahead) * 0.3f) + " 0.1";
			});
		}

		[Fact]
		public void Ingles6c_TheTankShootsTheWordsInOrder()
		{
			var lc = Play<LevelControllerIngles6c>("Ingles6c");
			Do("wait 9");
			int words = Object.FindObjectsOfType<BalloonControllerIngles6c>().Length;
			for (int word = 0; word < words; word++) Shoot6c(lc, word);
			Assert.Equal(1, lc.totalRights);
			Do("wait 12");
			Shoot6c(lc, 1);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, Lives());
		}

		// The tank driven under the balloon of that word with its buttons, then the shoot button, until the balloon is hit.
		static void Shoot6c(LevelController lc, int word)
		{
			var balloon = Object.FindObjectsOfType<BalloonControllerIngles6c>().First(b => b.answerIndex == word);
			var tank = Object.FindObjectOfType<TankControllerIngles6c>();
			for (int i = 0; i < 100 && balloon != null && balloon.GetComponent<Collider2D>() != null && balloon.GetComponent<Collider2D>().enabled; i++)
			{
				float dx = balloon.transform.position.x - tank.transform.position.x;
				Do(Mathf.Abs(dx) < 0.3f ? "touch downButton" : "hold " + (dx < 0 ? "leftButton" : "rightButton") + " 0.1", "wait 0.1");
			}
		}
	}
}
