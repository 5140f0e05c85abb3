using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The English games of courses 1 to 3: each played at level 1, answered right and wrong.</summary>
	public class InglesCourses1To3Tests : PlayTest
	{
		// How the Player names g: NAME#i, the i-th active object of its name.
		static string Nth(GameObject g)
		{
			return g.name + "#" + Object.FindObjectsOfType<GameObject>().Where(o => o.name == g.name).ToList().IndexOf(g);
		}
		// Frames run until ready and nothing but g is under its point (what moves might cover it).
		static void Alone(GameObject g, System.Func<bool> ready = null)
		{
			for (int i = 0; i < 300; i++)
			{
				Run(Engine.FrameTime);
				Rigidbody2D body = g.GetComponent<Rigidbody2D>();
				if ((ready == null || ready()) && Physics2D.OverlapPointAll(g.transform.position).All(c => c.attachedRigidbody == body)) return;
			}
		}
		// A slice: a short swipe along a flying word (where it goes in 0.1 s), once it is high on the screen and alone.
		static void Slice(int index)
		{
			GameObject food = Object.FindObjectsOfType<AnswerControllerIngles3>().First(a => a.name.StartsWith("food") && a.answerindex == index).gameObject;
			Alone(food, () => food.GetComponent<ItemControllerIngles3>().startAnimation && food.transform.position.y > -2);
			Vector2 to = (Vector2)food.transform.position + food.GetComponent<Rigidbody2D>().velocity * 0.1f;
			Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1},{2} 0.1", food.name, to.x, to.y));
		}
		static int Lives(LevelController lc) { return lc.GetComponentInChildren<HeartsController>().actualLives; }

		[Fact]
		public void Ingles2aTheRightCloudScoresAndAWrongOneCostsALife()
		{
			var lc = Play("Ingles2a");
			Do("wait 1", "touch NubeCentro", "wait 6");
			var open = Object.FindObjectsOfType<AnswerControllerIngles2a>().Where(c => c.GetComponent<Collider2D>().enabled).ToList();
			Assert.Equal(3, open.Count);
			Do("touch " + open.First(c => c.answerindex == 0).name);
			Assert.Equal(1, lc.totalRights);
			Assert.True(lc.score >= 2);
			Do("wait 4");
			// The second question's words show at full size too (a close had left the pieces at 0).
			Assert.Contains(Object.FindObjectsOfType<AnswerControllerIngles2a>(), c => c.GetComponent<Collider2D>().enabled && c.transform.Find("Grande").localScale == Vector3.one);
			Do("touch " + Object.FindObjectsOfType<AnswerControllerIngles2a>().First(c => c.GetComponent<Collider2D>().enabled && c.answerindex != 0).name);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, Lives(lc));
			Assert.Equal(2, lc.exerciseNow);
		}

		[Fact]
		public void Ingles2bThePupilOfTheNumberScoresAndAnotherCostsALife()
		{
			var lc = Play("Ingles2b");
			Do("wait 2");
			var pupils = Object.FindObjectsOfType<BolinControllerIngles2b>();
			Assert.Equal(9, pupils.Length);
			Do("touch " + Nth(pupils.Single(p => p.GetIsCorrect()).gameObject));
			Assert.Equal(1, lc.totalRights);
			Do("wait 4.5");
			Do("touch " + Nth(pupils.Last(p => !p.GetIsCorrect()).gameObject));
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, Lives(lc));
		}

		[Fact]
		public void Ingles2bLevel2PlaysWhileThePupilsChangeSeats()
		{
			var lc = Play("Ingles2b", 2);
			Do("wait 8");
			var right = Object.FindObjectsOfType<BolinControllerIngles2b>().Single(p => p.GetIsAnswering() && p.GetIsCorrect());
			Alone(right.gameObject, () => right.GetComponent<Collider2D>().enabled);
			Do("touch " + Nth(right.gameObject));
			Assert.Equal(1, lc.totalRights);
		}

		[Fact]
		public void Ingles2cDrillingTheRightRockScoresAndAWrongOneCostsALife()
		{
			var lc = Play("Ingles2c");
			Do("wait 0.5");
			Do("drag TBM(Clone) " + Nth(Rock2c(lc, true)) + " 2");
			Assert.Equal(1, lc.totalRights);
			Do("wait 4");
			Do("drag TBM(Clone) " + Nth(Rock2c(lc, false)) + " 2");
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, Lives(lc));
		}
		// A rock of the question asked holding the right answer, or a wrong one.
		static GameObject Rock2c(LevelController lc, bool right)
		{
			string question = lc.menuGames.menuGamesPanelGame.GetTextQuestion();
			var move = JugadasLevelsGeneral.getInstance().LevelMoves(new[] { 1 }).Single(j => question.EndsWith(j.pregunta));
			var rocks = Object.FindObjectsOfType<RockControllerIngles2c>().Where(r => r.GetComponent<Collider2D>().enabled).ToArray();
			Assert.Equal(3, rocks.Length);
			return rocks.First(r => (r.GetComponentInChildren<TextMesh>().text == (string)move.respuestas[move.indicerespuestacorrecta[0]]) == right).gameObject;
		}

		[Fact]
		public void Ingles3cTheNamedAnimalInTheVanScoresAndAnotherCostsALife()
		{
			var lc = Play("Ingles3c");
			Do("wait 1.5");
			Do("drag " + Animal3c(lc, 0, true) + " VanTrigger 1");
			Assert.Equal(1, lc.totalRights);
			Do("wait 6");
			// Let go with the finger at rest, it goes back to its mark and costs one life only.
			Do("drag " + Animal3c(lc, 0, false) + " VanTrigger 0.6 0.4", "wait 5");
			Assert.Equal(1, lc.failsExercise);
			Assert.Equal(2, Lives(lc));
		}
		// The body of the n-th right animal of the question asked, or of a wrong one, as the Player names it.
		static string Animal3c(LevelController lc, int n, bool right)
		{
			string question = lc.menuGames.menuGamesPanelGame.GetTextQuestion();
			var move = JugadasLevelsGeneral.getInstance().LevelMoves(new[] { lc.level }).Single(j => j.pregunta == question);
			var animals = Object.FindObjectsOfType<AnswerControllerIngles3c>().Where(a => a.transform.parent.name.StartsWith("Mark"));
			return Nth(animals.First(a => right ? a.answerIndex == move.indicerespuestacorrecta[n] : !move.indicerespuestacorrecta.Contains(a.answerIndex)).GetComponentInChildren<DraggableIngles3c>().gameObject);
		}

		[Fact]
		public void Ingles3cAtLevel3TheVanLeavesOnlyWithBothAnimals()
		{
			var lc = Play("Ingles3c", 3);
			Do("wait 1.5");
			Do("drag " + Animal3c(lc, 0, true) + " VanTrigger 1");
			Assert.Equal(0, lc.totalRights);
			Do("drag " + Animal3c(lc, 1, true) + " VanTrigger 1");
			Assert.Equal(1, lc.totalRights);
		}

		[Fact]
		public void Ingles3bAPairScoresAndAWrongPairTurnsBack()
		{
			var lc = Play("Ingles3b");
			Do("wait 3");
			var cards = Object.FindObjectsOfType<AnswerControllerIngles3b>();
			Assert.Equal(16, cards.Length);
			var word = cards.Where(c => c.cardIngles3b.TypeCard == 0).ToList();
			var day = cards.Where(c => c.cardIngles3b.TypeCard == 1).ToList();
			Do("touch " + Nth(word[1].gameObject), "wait 1.2", "touch " + Nth(day.Single(c => c.cardIngles3b.GroupCard == word[1].cardIngles3b.GroupCard).gameObject), "wait 2.5");
			Assert.Equal(1, lc.totalRights);
			var other = day.Last(c => c.cardIngles3b.GroupCard != word[2].cardIngles3b.GroupCard && c.upCard == false);
			Do("touch " + Nth(word[2].gameObject), "wait 1.2", "touch " + Nth(other.gameObject), "wait 1.2");
			Assert.False(word[2].upCard || other.upCard);
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(3, Lives(lc)); // the hearts of this game do not break
		}

		[Fact]
		public void Ingles3bAtLevel3ThreeCardGroupsFillTheBoardAndAGroupScores()
		{
			var lc = Play("Ingles3b", 3);
			Do("wait 3");
			var cards = Object.FindObjectsOfType<AnswerControllerIngles3b>();
			Assert.Equal(15, cards.Length); // five groups of three on the 4x4 board
			var word = cards.First(c => c.cardIngles3b.TypeCard == 0);
			foreach (var card in cards.Where(c => c.cardIngles3b.GroupCard == word.cardIngles3b.GroupCard).OrderBy(c => c.cardIngles3b.TypeCard))
				Do("touch " + Nth(card.gameObject), "wait 1.2");
			Do("wait 1.5");
			Assert.Equal(1, lc.totalRights);
		}

		[Fact]
		public void Ingles3TheWordsSlicedInOrderScoreAndAWrongOneCostsALife()
		{
			var lc = Play("Ingles3");
			string question = lc.menuGames.menuGamesPanelGame.GetTextQuestion();
			var move = JugadasLevelsGeneral.getInstance().LevelMoves(new[] { 1 }).Single(j => question.EndsWith(j.pregunta));
			for (int i = 0; i < move.respuestas.Count; i++)
				Slice(i);
			Assert.Equal(1, lc.totalRights);
			Do("wait 2");
			Slice(1);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, Lives(lc));
		}

		[Fact]
		public void Ingles1aThePeopleAskedForBoardInOrderAndAnotherCostsALife()
		{
			var lc = Play("Ingles1a");
			Do("wait 5");
			foreach (int right in Move1a(lc).indicerespuestacorrecta)
				Board(a => a == right);
			Assert.Equal(1, lc.totalRights);
			Do("wait 12");
			var move = Move1a(lc);
			Board(a => !move.indicerespuestacorrecta.Contains(a));
			Assert.Equal(1, lc.failsExercise);
			Assert.Equal(2, Lives(lc));
		}
		// The question played, by the id the level describes it with.
		static JugadaRespuestasGeneral Move1a(LevelController lc)
		{
			int id = int.Parse(lc.getPlayDescription().Split('-')[0].Replace("Id = ", ""));
			return JugadasLevelsGeneral.getInstance().LevelMoves(new[] { lc.level }).Single(j => j.id == id);
		}
		// A touch on a person of this question (the last come) holding that answer, once no one else walks over them.
		static void Board(System.Func<int, bool> answer)
		{
			var person = Object.FindObjectsOfType<AnswerControllerIngles1a>().Last(a => answer(a.answerindex) && a.isFreeMoving).gameObject;
			Alone(person);
			Do("touch " + Nth(person));
		}

		[Fact]
		public void Ingles1aAtLevel1ThePeopleMustBoardInTheOrderAsked()
		{
			var lc = Play("Ingles1a");
			Do("wait 5");
			while (Move1a(lc).indicerespuestacorrecta.Count < 2)
			{
				Board(a => a == Move1a(lc).indicerespuestacorrecta[0]);
				Do("wait 8");
			}
			Board(a => a == Move1a(lc).indicerespuestacorrecta[1]);
			Assert.Equal(1, lc.failsExercise);
		}
	}
}
