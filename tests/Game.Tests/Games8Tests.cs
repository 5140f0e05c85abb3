using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The English games of courses 1 to 3: each played at level 1, answered right and wrong.</summary>
	public class Games8Tests : PlayTest
	{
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
		// Frames run until nothing but g is under its point (what moves might cover it); the point.
		static Vector2 Alone(GameObject g, System.Func<bool> ready = null)
		{
			for (int i = 0; i < 300; i++)
			{
				Engine.Step();
				Rigidbody2D body = g.GetComponent<Rigidbody2D>();
				Vector2 next = (Vector2)g.transform.position + body.velocity * Engine.FrameTime;
				if ((ready == null || ready()) && Physics2D.OverlapPointAll(next).All(c => c.attachedRigidbody == body)) return next;
			}
			return g.transform.position;
		}
		// A finger swiped over a flying object (KeyListener's move event), where it is in the next frame
		// and no other object is.
		static void Swipe(GameObject g)
		{
			Vector2 next = Alone(g, () => g.GetComponent<ItemControllerIngles3>().startAnimation);
			Input.SetTouches(new UnityEngine.Touch { phase = TouchPhase.Moved, position = Camera.main.WorldToScreenPoint(next) });
			Engine.Step();
			Input.SetTouches(new UnityEngine.Touch { phase = TouchPhase.Ended, position = Camera.main.WorldToScreenPoint(next) });
			Engine.Step();
		}
		static GameObject Word(int index)
		{
			return Object.FindObjectsOfType<AnswerControllerIngles3>().First(a => a.name.StartsWith("food") && a.answerindex == index).gameObject;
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

		[Fact]
		public void Ingles3TheWordsSlicedInOrderScoreAndAWrongOneCostsALife()
		{
			var lc = Play("Ingles3");
			string question = lc.menuGames.menuGamesPanelGame.GetTextQuestion();
			var move = JugadasLevelsGeneral.getInstance().LevelMoves(new[] { 1 }).Single(j => question.EndsWith(j.pregunta));
			for (int i = 0; i < move.respuestas.Count; i++)
				Swipe(Word(i));
			Assert.Equal(1, lc.totalRights);
			Run(2f);
			Swipe(Word(1));
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, Lives(lc));
		}

		[Fact]
		public void Ingles1aThePeopleAskedForBoardInOrderAndAnotherCostsALife()
		{
			var lc = Play("Ingles1a");
			Run(5f);
			var move = Move1a(lc);
			foreach (int right in move.indicerespuestacorrecta)
			{
				var person = Object.FindObjectsOfType<AnswerControllerIngles1a>().Single(a => a.answerindex == right && a.isFreeMoving).gameObject;
				Alone(person);
				Touch(person);
			}
			Assert.Equal(1, lc.totalRights);
			Run(8f);
			move = Move1a(lc);
			var wrong = Object.FindObjectsOfType<AnswerControllerIngles1a>().First(a => !move.indicerespuestacorrecta.Contains(a.answerindex) && a.isFreeMoving).gameObject;
			Alone(wrong);
			Touch(wrong);
			Assert.Equal(1, lc.failsExercise);
			Assert.Equal(2, Lives(lc));
		}
		// The question played, by the id the level describes it with.
		static JugadaRespuestasGeneral Move1a(LevelController lc)
		{
			int id = int.Parse(lc.getPlayDescription().Split('-')[0].Replace("Id = ", ""));
			return JugadasLevelsGeneral.getInstance().LevelMoves(new[] { lc.level }).Single(j => j.id == id);
		}

		[Fact]
		public void Ingles3cAtLevel3TheVanLeavesOnlyWithBothAnimals()
		{
			var lc = Play("Ingles3c", 3);
			Run(1.5f);
			var van = Object.FindObjectOfType<VanTriggerIngles3c>().transform.position;
			string question = lc.menuGames.menuGamesPanelGame.GetTextQuestion();
			var move = JugadasLevelsGeneral.getInstance().LevelMoves(new[] { 3 }).Single(j => j.pregunta == question);
			var animals = Object.FindObjectsOfType<AnswerControllerIngles3c>();
			Drag(animals.Single(a => a.answerIndex == move.indicerespuestacorrecta[0]).GetComponentInChildren<DraggableIngles3c>().gameObject, van);
			Assert.Equal(0, lc.totalRights);
			Drag(animals.Single(a => a.answerIndex == move.indicerespuestacorrecta[1]).GetComponentInChildren<DraggableIngles3c>().gameObject, van);
			Assert.Equal(1, lc.totalRights);
		}

		[Fact]
		public void Ingles1aAtLevel1ThePeopleMustBoardInTheOrderAsked()
		{
			var lc = Play("Ingles1a");
			Run(5f);
			var move = Move1a(lc);
			while (move.indicerespuestacorrecta.Count < 2)
			{
				var person = Object.FindObjectsOfType<AnswerControllerIngles1a>().Single(a => a.answerindex == move.indicerespuestacorrecta[0] && a.isFreeMoving).gameObject;
				Alone(person);
				Touch(person);
				Run(8f);
				move = Move1a(lc);
			}
			var second = Object.FindObjectsOfType<AnswerControllerIngles1a>().Single(a => a.answerindex == move.indicerespuestacorrecta[1] && a.isFreeMoving).gameObject;
			Alone(second);
			Touch(second);
			Assert.Equal(1, lc.failsExercise);
		}

		[Fact]
		public void Ingles2TheBonusVoiceSaysTheWordItsClipIsNamedAfter()
		{
			var voice = new GameObject("voice").AddComponent<AudioSource>().gameObject.AddComponent<AudiosBonusIngles2>();
			voice.audiosLetras = new[] { new AudioClip { name = "Tom" }, new AudioClip { name = "Anna" } };
			voice.startAudioLetra(" ANNA ");
			Assert.Equal("Anna", voice.GetComponent<AudioSource>().clip.name);
			voice.startAudioLetra("PETER");
			Assert.Equal("Anna", voice.GetComponent<AudioSource>().clip.name);
		}

		[Fact]
		public void Ingles1cTheVanShakesDownToItsDepthAndBack()
		{
			var van = new GameObject("van").AddComponent<ShakeVanIngles1c>();
			van.moveY = -1;
			van.vel = 0.5f;
			Run(0.55f);
			Assert.InRange(van.transform.localPosition.y, -1.001f, -0.85f);
			Run(0.5f);
			Assert.InRange(van.transform.localPosition.y, -0.15f, 0.001f);
		}
	}
}
