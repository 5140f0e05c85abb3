using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The Spanish games of courses 1 to 3: each played at level 1, answered right and wrong through its own input.</summary>
	public class Games10Tests : PlayTest
	{
		static T Controller<T>() where T : LevelController { return Object.FindObjectOfType<T>(); }
		/// <summary>The lives left (Lengua3 makes two heart controllers and takes lives from the second).</summary>
		static int Lives() { return Object.FindObjectsOfType<HeartsController>().Min(h => h.actualLives); }
		static int Correct(LevelController l) { return JugadaOf(l).indicerespuestacorrecta[0]; }
		static JugadaRespuestasGeneral JugadaOf(LevelController l)
		{
			var list = (System.Collections.Generic.List<JugadaRespuestasGeneral>)l.GetType().GetField("actualJugadaRespuestas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(l);
			return list[l.move];
		}

		/// <summary>A finger (and the mouse with it) at a world point for a frame, in the phase given.</summary>
		static void Finger(Vector3 world, TouchPhase phase)
		{
			Vector3 screen = Camera.main.WorldToScreenPoint(world);
			Input.SetMouse(0, phase != TouchPhase.Ended, screen);
			Input.SetTouches(new Touch { position = screen, phase = phase });
			Engine.Step();
		}
		/// <summary>A tap with the finger on an object.</summary>
		static void Touch(string name) { Touch(Named(name)); }
		static void Touch(GameObject g) { Vector3 at = g.transform.position; Finger(at, TouchPhase.Began); Finger(at, TouchPhase.Ended); }

		[Fact]
		public void Lengua1cTheDucksSwimIntoTheTappedPortal()
		{
			var level = (LevelControllerLengua1c)Play("Lengua1c");
			Touch("Portal" + Correct(level));
			Run(1.5f);
			Assert.Equal(1, level.totalRights);
			Assert.True(level.score > 0);
			Run(1.5f);
			Touch("Portal" + (Correct(level) + 1) % 3);
			Run(1.5f);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Lives());
			// Ducks left to swim fall down the waterfall: a fail.
			Run(22f);
			Assert.Equal(2, level.totalFails);
			Assert.Equal(3, level.exerciseNow);
		}

		[Fact]
		public void Lengua3cTheRightShipFliesUpAndAWrongOneExplodes()
		{
			var level = (LevelControllerLengua3c)Play("Lengua3c");
			Run(2f);
			System.Func<int, GameObject> gate = i => Object.FindObjectsOfType<AnswerControllerLengua3c>().First(a => a.answerIndex == i).gameObject;
			Touch(gate(Correct(level)));
			Run(6f);
			Assert.Equal(1, level.totalRights);
			Run(4f);
			Touch(gate((Correct(level) + 1) % 3));
			Run(0.5f);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Lives());
		}

		[Fact]
		public void Lengua1ThePlayerCatchesTheLettersOfTheWordInOrder()
		{
			var level = (LevelsControllerLengua1)Play("Lengua1");
			GameObject player = Named("player2dLengua1(Clone)");
			System.Action<System.Func<string, bool>> catchBubble = wanted =>
			{
				BurbujaControllerLengua1 bubble = null;
				for (int i = 0; i < 100 && bubble == null; i++) { Run(0.2f); var all = Object.FindObjectsOfType<BurbujaControllerLengua1>(); bubble = all.FirstOrDefault(b => wanted(b.value) && all.All(o => o == b || (o.transform.position - b.transform.position).magnitude > 1.5f)); }
				player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				player.transform.position = bubble.transform.position;
				Engine.Step();
				// Out of the way of the other bubbles till the next catch.
				player.transform.position = new Vector3(30, 0, 0);
			};
			string word = JugadaOf(level).pregunta;
			for (int i = 0; i < word.Length; i++)
				catchBubble(v => v == JugadaOf(level).respuestas[JugadaOf(level).indicerespuestacorrecta[level.wordPos]].ToString());
			Assert.Equal(1, level.totalRights);
			Assert.NotEqual(word, JugadaOf(level).pregunta);
			catchBubble(v => !JugadaOf(level).pregunta.Contains(v));
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Lives());
			Assert.True(player.GetComponent<PlayerControlLengua1>().falling);
		}

		/// <summary>Drags a body on its spring by the finger, from where it is (falling or not) to a point.</summary>
		static void Drag(GameObject body, Vector3 to)
		{
			Rigidbody2D rb = body.GetComponent<Rigidbody2D>();
			Vector3 from = body.transform.position + (Vector3)((rb.velocity + Physics2D.gravity * rb.gravityScale * Time.fixedDeltaTime) * Time.fixedDeltaTime);
			// The finger goes on the body's side away from the nearest other body, so that one is not the touched.
			Rigidbody2D other = Object.FindObjectsOfType<Rigidbody2D>().Where(o => o != rb).OrderBy(o => (o.transform.position - body.transform.position).magnitude).FirstOrDefault();
			if (other != null) from += (body.transform.position - other.transform.position).normalized * 0.4f * body.transform.lossyScale.x;
			Finger(from, TouchPhase.Began);
			SpringJoint2D spring = body.GetComponent<SpringJoint2D>();
			for (int i = 1; i <= 10; i++)
			{
				Vector3 at = Vector3.Lerp(from, to, i / 10f);
				// The spring holds the body at the finger (the engine does not simulate joints).
				if (spring.enabled) { body.transform.position = at; rb.velocity = Vector2.zero; }
				Finger(at, TouchPhase.Moved);
			}
			Finger(to, TouchPhase.Ended);
		}

		[Fact]
		public void Lengua1bTyresDraggedOntoTheCarAreHammeredHome()
		{
			var level = (LevelControllerLengua1b)Play("Lengua1b");
			Run(2.5f);
			var jugada = JugadaOf(level);
			foreach (var slot in Object.FindObjectsOfType<TirePositionLengua1b>())
			{
				var tire = Object.FindObjectsOfType<TireControllerLengua1b>().First(t => t.GEAttachedTrigger == null && t.answerIDs.Contains(jugada.indicerespuestacorrecta[slot.answerID]));
				Drag(tire.gameObject, slot.transform.position);
				Assert.Equal(slot.gameObject, tire.GEAttachedTrigger);
				for (int i = 0; i < tire.nClicks; i++) { Touch(tire.gameObject); Run(0.2f); }
			}
			Assert.Equal(1, level.totalRights);
			// 2 a slot, and the flat 2 of an answer slower than the reference time.
			Assert.Equal(2 + 2 * jugada.indicerespuestacorrecta.Count, level.score);
			Run(10.5f);
			var wrong = Object.FindObjectsOfType<TireControllerLengua1b>().First(t => t.answerIDs.All(id => id == -1));
			Drag(wrong.gameObject, Object.FindObjectOfType<TirePositionLengua1b>().transform.position);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Lives());
		}

		[Fact]
		public void Lengua2bTheBallShotAtAnAnswerPastTheKeeperIsChecked()
		{
			var level = (LevelAnswersControllerLengua2b)Play("Lengua2b");
			System.Action<int> shoot = i =>
			{
				Transform answer = Named("Answer" + i).transform, keeper = Named("GEGoalKeeperLengua2b(Clone)").transform;
				for (int k = 0; k < 100 && Mathf.Abs(keeper.position.x - answer.position.x) < 5; k++) Run(0.1f);
				Vector3 ball = Object.FindObjectOfType<BallControllerLengua2b>().transform.position, aim = ball + (answer.position - ball).normalized * 1.5f;
				Finger(ball, TouchPhase.Began);
				Finger(aim, TouchPhase.Moved);
				Finger(aim, TouchPhase.Ended);
				Run(1f);
			};
			shoot(Correct(level));
			Assert.Equal(1, level.totalRights);
			Run(1f);
			shoot((Correct(level) + 1) % 3);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Lives());
		}

		[Fact]
		public void Lengua3TheAsteroidDraggedIntoTheForceFieldIsChecked()
		{
			var level = (Level1Lengua3)Play("Lengua3");
			Vector3 field = Named("CampoDeFuerza").transform.position;
			int id = level.actualJugadaRespuestas[level.i].id;
			Drag(Object.FindObjectsOfType<AsteroidLengua3>().First(a => a.AsteroidNumber != id).gameObject, field);
			Assert.Equal(1, level.failsExercise);
			Assert.Equal(2, Lives());
			Run(0.5f);
			Drag(Object.FindObjectsOfType<AsteroidLengua3>().First(a => a.AsteroidNumber == id).gameObject, field);
			Assert.Equal(1, level.totalRights);
			Assert.Equal(1, level.totalFails);
			Assert.NotEqual(id, level.actualJugadaRespuestas[level.i].id);
		}

		[Fact]
		public void Lengua3bTheHookedFishGoesInItsBucket()
		{
			var level = (LevelControllerLengua3b)Play("Lengua3b");
			System.Func<System.Func<FishControllerLengua3b, bool>, FishControllerLengua3b> land = wanted =>
			{
				FishControllerLengua3b fish = null;
				for (int i = 0; i < 100 && fish == null; i++) { Run(0.2f); var all = Object.FindObjectsOfType<FishControllerLengua3b>(); fish = all.FirstOrDefault(f => wanted(f) && Mathf.Abs(f.transform.position.x) < 5 && all.All(o => o == f || Mathf.Abs(o.transform.position.x - f.transform.position.x) > 0.6f || Mathf.Abs(o.transform.position.y - f.transform.position.y) > 0.5f)); }
				Touch(fish.gameObject);
				Run(0.5f);
				Finger(new Vector3(0, 3, 0), TouchPhase.Began);
				Finger(new Vector3(0, 3, 0), TouchPhase.Ended);
				Run(3f);
				return level.GECurrentFish.GetComponent<FishControllerLengua3b>();
			};
			var first = land(f => f.answerID >= 0);
			Touch("Bucket_" + first.answerID);
			Assert.Equal(5, level.score);
			Run(5f);
			land(f => f.answerID >= 0 && f.answerID != first.answerID);
			Touch("Bucket_" + (1 - first.answerID));
			Assert.Equal(1, level.totalRights);
			Run(9f);
			var third = land(f => f.answerID >= 0);
			Touch("Bucket_" + (1 - third.answerID));
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Lives());
		}

		[Fact]
		public void Lengua2aTheWordIsCutAtItsSyllablesAndItsStressPicked()
		{
			var level = (LevelControllerLengua2a)Play("Lengua2a");
			Run(2.5f);
			var game = Object.FindObjectOfType<Game1Lengua2a>();
			foreach (int i in game.ansidx) Touch("rope[" + i + "]");
			Touch(game.cubes[game.acentuar[0]]);
			Run(0.5f);
			Assert.Equal(1, level.totalRights);
			Run(4f);
			game = Object.FindObjectOfType<Game1Lengua2a>();
			Touch("rope[" + Enumerable.Range(0, game.tamristra - 1).First(i => !game.ansidx.Contains(i)) + "]");
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Lives());
		}

		[Fact]
		public void Lengua2aLevel2TheFruitThrownToTheHippoOfItsStressIsEaten()
		{
			var level = (LevelControllerLengua2a)Play("Lengua2a", 2);
			Assert.True(level.typeGame2);
			System.Action<string> throwAt = hippo =>
			{
				GameObject fruit = Named("fruit");
				Vector3 from = fruit.transform.position, to = Named(hippo).transform.position;
				Input.SetMouse(0, true, Camera.main.WorldToScreenPoint(from));
				fruit.SendMessage("OnMouseDown");
				for (int i = 1; i <= 6; i++)
				{
					Vector3 at = Vector3.Lerp(from, to, i * 0.1f);
					Input.SetMouse(0, i < 6, Camera.main.WorldToScreenPoint(at));
					fruit.SendMessage("OnMouseDrag");
					// The spring holds the fruit at the finger (the engine does not simulate joints); the release
					// comes in the frame after its pull, before the fruit's Update.
					fruit.GetComponent<Rigidbody2D>().MovePosition(at);
					if (i == 6) fruit.SendMessage("OnMouseUp");
					Engine.Step();
				}
				Run(1.5f);
			};
			throwAt("h" + Object.FindObjectOfType<Throw>().typeQuestion);
			Assert.Equal(1, level.totalRights);
			Run(1f);
			throwAt("h" + (Object.FindObjectOfType<Throw>().typeQuestion % 3 + 1));
			Run(1f);
			Assert.Equal(1, level.totalFails);
		}

		/// <summary>Games that drop each played question need a level's worth in their data: Lengua1 one more (its first
		/// draw is never played) and a spare, Lengua3 more than its asteroids (doubled on level 4), Lengua2a a level of each mode.</summary>
		[Fact]
		public void EachLevelHasTheQuestionsItsGameUses()
		{
			GamesManager.getInstance().LoadMyListSystemGames();
			System.Func<string, int[], System.Func<JugadaRespuestasGeneral, bool>, int> count = (game, levels, kept) =>
			{
				JugadasLevelsGeneral.getInstance().ResetJugadasLevel();
				GamesManager.getInstance().myGameSelect = GamesManager.getInstance().GetInfoGame(game);
				return JugadasLevelsGeneral.getInstance().LevelMoves(levels).Count(kept);
			};
			for (int n = 1; n <= 4; n++)
			{
				Assert.True(count("Lengua1", new[] { n }, j => true) >= 12);
				Assert.True(count("Lengua1b", new[] { n }, j => j.respuestas.Count < 8) >= 10);
				Assert.True(count("Lengua3b", new[] { n }, j => j.pregunta.Split(' ').Length <= 12) >= 10);
			}
			Assert.True(count("Lengua3", new[] { 1 }, j => true) > 10);
			Assert.True(count("Lengua3", new[] { 3, 4 }, j => true) > 2 * 5);
			Assert.True(count("Lengua2a", new[] { 1 }, j => j.tipo == 2 || j.tipo == 3) >= 10);
			Assert.True(count("Lengua2a", new[] { 1 }, j => j.tipo != 4) >= 10);
		}

		/// <summary>Lengua2's thought: the small clouds sit on the line from the head to the big one, which drifts to its
		/// marker but is kept on screen.</summary>
		[Fact]
		public void Lengua2TheThoughtCloudsFollowTheHeadAndStayOnScreen()
		{
			Player.Kit.MainCamera();
			System.Func<string, float, GameObject> cloud = (name, x) =>
			{
				var g = new GameObject(name);
				g.AddComponent<Animation>();
				g.AddComponent<SpriteRenderer>().sprite = Player.Prefabs.Art(name, 1, 1);
				g.transform.position = new Vector3(x, 2, 0);
				return g;
			};
			var thought = new GameObject("Pensamiento").AddComponent<PensamientoHipopotamoLengua2>();
			thought.CabezaHipo = new GameObject("Cabeza");
			thought.MarcadorNube = new GameObject("Marcador");
			thought.MarcadorNube.transform.position = new Vector3(20, 2, 0);
			thought.NubeGrande = cloud("NubeGrande", 8.7f);
			thought.NubeMedia = cloud("NubeMedia", 0);
			thought.NubeChica = cloud("NubeChica", 0);
			thought.Init();
			Run(3f);
			Vector3 big = thought.NubeGrande.transform.position;
			Assert.True((big * 0.2f - thought.NubeChica.transform.position).magnitude < 0.01f);
			Assert.True(thought.NubeGrande.GetComponent<Renderer>().bounds.max.x <= Camera.main.ViewportToWorldPoint(Vector3.one).x + 0.01f);
		}
	}
}
