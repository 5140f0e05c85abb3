using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The English games of courses 1 to 3: each played at level 1, answered right and wrong.</summary>
	public class Games8Tests : PlayTest
	{
		// A finger put down on the object and lifted (KeyListener reads touches).
		static void Touch(GameObject g)
		{
			Vector3 at = Camera.main.WorldToScreenPoint(g.transform.position);
			Input.SetTouches(new UnityEngine.Touch { phase = TouchPhase.Began, position = at });
			Engine.Step();
			Input.SetTouches(new UnityEngine.Touch { phase = TouchPhase.Ended, position = at });
			Engine.Step();
		}
		// A drag whose pull the stand-in's physics does not make: the finger goes down on the object,
		// the object is carried to the point, the finger comes up there.
		static void Drag(GameObject g, Vector3 to)
		{
			Input.SetTouches(new UnityEngine.Touch { phase = TouchPhase.Began, position = Camera.main.WorldToScreenPoint(g.transform.position) });
			Engine.Step();
			g.transform.position = to;
			Input.SetTouches(new UnityEngine.Touch { phase = TouchPhase.Moved, position = Camera.main.WorldToScreenPoint(to) });
			Engine.Step();
			Input.SetTouches(new UnityEngine.Touch { phase = TouchPhase.Ended, position = Camera.main.WorldToScreenPoint(to) });
			Engine.Step();
		}
		static int Lives(LevelController lc) { return lc.GetComponentInChildren<HeartsController>().actualLives; }

		[Fact]
		public void Ingles2aTheRightCloudScoresAndAWrongOneCostsALife()
		{
			var lc = Play("Ingles2a");
			Run(1f);
			Touch(Named("NubeCentro"));
			Run(6f);
			var open = Object.FindObjectsOfType<AnswerControllerIngles2a>().Where(c => c.GetComponent<Collider2D>().enabled).ToList();
			Assert.Equal(3, open.Count);
			Touch(open.First(c => c.answerindex == 0).gameObject);
			Assert.Equal(1, lc.totalRights);
			Assert.True(lc.score >= 2);
			Run(4f);
			Touch(Object.FindObjectsOfType<AnswerControllerIngles2a>().First(c => c.GetComponent<Collider2D>().enabled && c.answerindex != 0).gameObject);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, Lives(lc));
			Assert.Equal(2, lc.exerciseNow);
		}

		[Fact]
		public void Ingles2bThePupilOfTheNumberScoresAndAnotherCostsALife()
		{
			var lc = Play("Ingles2b");
			Run(2f);
			var pupils = Object.FindObjectsOfType<BolinControllerIngles2b>();
			Assert.Equal(9, pupils.Length);
			Touch(pupils.Single(p => p.GetIsCorrect()).gameObject);
			Assert.Equal(1, lc.totalRights);
			Run(4.5f);
			Touch(pupils.First(p => !p.GetIsCorrect()).gameObject);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, Lives(lc));
		}

		[Fact]
		public void Ingles2cDrillingTheRightRockScoresAndAWrongOneCostsALife()
		{
			var lc = Play("Ingles2c");
			var tbm = Object.FindObjectOfType<TBMControllerIngles2c>().gameObject;
			string question = lc.menuGames.menuGamesPanelGame.GetTextQuestion();
			var move = JugadasLevelsGeneral.getInstance().LevelMoves(new[] { 1 }).Single(j => question.EndsWith(j.pregunta));
			var rocks = Object.FindObjectsOfType<RockControllerIngles2c>();
			Assert.Equal(3, rocks.Length);
			Drag(tbm, rocks.Single(r => r.GetComponentInChildren<TextMesh>().text == (string)move.respuestas[0]).transform.position);
			Assert.Equal(1, lc.totalRights);
			Run(4f);
			rocks = Object.FindObjectsOfType<RockControllerIngles2c>().Where(r => r.GetComponent<Collider2D>().enabled).ToArray();
			Assert.Equal(3, rocks.Length);
			question = lc.menuGames.menuGamesPanelGame.GetTextQuestion();
			move = JugadasLevelsGeneral.getInstance().LevelMoves(new[] { 1 }).Single(j => question.EndsWith(j.pregunta));
			Drag(tbm, rocks.First(r => r.GetComponentInChildren<TextMesh>().text != (string)move.respuestas[0]).transform.position);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, Lives(lc));
		}

		[Fact]
		public void Ingles3cTheNamedAnimalInTheVanScoresAndAnotherCostsALife()
		{
			var lc = Play("Ingles3c");
			Run(1.5f);
			var van = Object.FindObjectOfType<VanTriggerIngles3c>().transform.position;
			string question = lc.menuGames.menuGamesPanelGame.GetTextQuestion();
			var move = JugadasLevelsGeneral.getInstance().LevelMoves(new[] { 1 }).Single(j => j.pregunta == question);
			var animals = Object.FindObjectsOfType<AnswerControllerIngles3c>();
			Assert.Equal(3, animals.Length);
			Drag(animals.Single(a => a.answerIndex == move.indicerespuestacorrecta[0]).GetComponentInChildren<DraggableIngles3c>().gameObject, van);
			Assert.Equal(1, lc.totalRights);
			Run(6f);
			question = lc.menuGames.menuGamesPanelGame.GetTextQuestion();
			move = JugadasLevelsGeneral.getInstance().LevelMoves(new[] { 1 }).Single(j => j.pregunta == question);
			animals = Object.FindObjectsOfType<AnswerControllerIngles3c>();
			Drag(animals.First(a => a.answerIndex != move.indicerespuestacorrecta[0]).GetComponentInChildren<DraggableIngles3c>().gameObject, van);
			Assert.Equal(1, lc.failsExercise);
			Assert.Equal(2, Lives(lc));
		}

		[Fact]
		public void Ingles3bAPairScoresAndAWrongPairTurnsBack()
		{
			var lc = Play("Ingles3b");
			Run(3f);
			var cards = Object.FindObjectsOfType<AnswerControllerIngles3b>();
			Assert.Equal(16, cards.Length);
			var word = cards.Where(c => c.cardIngles3b.TypeCard == 0).ToList();
			var day = cards.Where(c => c.cardIngles3b.TypeCard == 1).ToList();
			Touch(word[0].gameObject);
			Run(1.2f);
			Touch(day.Single(c => c.cardIngles3b.GroupCard == word[0].cardIngles3b.GroupCard).gameObject);
			Run(2.5f);
			Assert.Equal(1, lc.totalRights);
			Touch(word[1].gameObject);
			Run(1.2f);
			var other = day.First(c => c.cardIngles3b.GroupCard != word[1].cardIngles3b.GroupCard && c.upCard == false);
			Touch(other.gameObject);
			Run(1.2f);
			Assert.False(word[1].upCard || other.upCard);
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(3, Lives(lc)); // the hearts of this game do not break
		}
	}
}
