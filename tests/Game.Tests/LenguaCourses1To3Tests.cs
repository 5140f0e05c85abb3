using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The Spanish games of courses 1 to 3: each played at level 1, answered right and wrong through its own input.</summary>
	public class LenguaCourses1To3Tests : PlayTest
	{
		static T Controller<T>() where T : LevelController { return Object.FindObjectOfType<T>(); }
		/// <summary>The lives left (Lengua3 makes two heart controllers and takes lives from the second).</summary>
		static int Lives() { return Object.FindObjectsOfType<HeartsController>().Min(h => h.actualLives); }
		static int Correct(LevelController l) { return JugadaOf(l).indicerespuestacorrecta[0]; }
		/// <summary>The level's ExitGame ran to its end: its timer bar is gone.</summary>
		static void Exited(LevelController l) { Assert.DoesNotContain(Object.FindObjectsOfType<ProgressBarTimerGameController>(), b => b.Level == l.gameObject); }
		static JugadaRespuestasGeneral JugadaOf(LevelController l)
		{
			var list = (System.Collections.Generic.List<JugadaRespuestasGeneral>)l.GetType().GetField("actualJugadaRespuestas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(l);
			return list[l.move];
		}

		/// <summary>A world point as the Player's commands take it: x,y.</summary>
		static string At(Vector3 p) { return p.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + p.y.ToString(System.Globalization.CultureInfo.InvariantCulture); }
		static string At(GameObject g) { return At(g.transform.position); }

		[Fact]
		public void Lengua1cTheDucksSwimIntoTheTappedPortal()
		{
			var level = (LevelControllerLengua1c)Play("Lengua1c");
			Do("touch Portal" + Correct(level), "wait 1.5");
			Assert.Equal(1, level.totalRights);
			Assert.True(level.score > 0);
			Run(1.5f);
			Do("touch Portal" + (Correct(level) + 1) % 3, "wait 1.5");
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
			Run(10f);
			int score = level.score;
			Touch(gate((Correct(level) + 1) % 3));
			Run(0.5f);
			Assert.Equal(1, level.totalFails);
			// A slow wrong answer earns nothing.
			Assert.Equal(score, level.score);
			Assert.Equal(2, Lives());
		}

		[Fact]
		public void Lengua1ThePlayerCatchesTheLettersOfTheWordInOrder()
		{
			var level = (LevelsControllerLengua1)Play("Lengua1");
			GameObject player = Named("player2dLengua1(Clone)");
			// A tap on the ground under a bubble high up, with no lower one over the way there: the player walks under it and it falls on him.
			System.Action<System.Func<string, bool>> catchBubble = wanted =>
			{
				BurbujaControllerLengua1 bubble = null;
				for (int i = 0; i < 100 && bubble == null; i++)
				{
					Run(0.2f);
					var all = Object.FindObjectsOfType<BurbujaControllerLengua1>();
					float x = player.transform.position.x;
					bubble = all.FirstOrDefault(b => wanted(b.value) && b.transform.position.y > 2 && all.All(o => o == b || o.transform.position.y > b.transform.position.y
						|| o.transform.position.x < Mathf.Min(x, b.transform.position.x) - 1.2f || o.transform.position.x > Mathf.Max(x, b.transform.position.x) + 1.2f));
				}
				Do("touch " + At(new Vector3(bubble.transform.position.x, -4.5f)));
				for (int i = 0; i < 100 && bubble != null; i++) Run(0.1f);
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

		[Fact]
		public void Lengua1AtLevel5TheTimeOutCountsOneExerciseAndNoPoints()
		{
			var level = (LevelsControllerLengua1)Play("Lengua1", 5);
			RunUntil(() => level.exerciseNow != 0);
			Run(0.2f);
			Assert.Equal(1, level.exerciseNow);
			Assert.Equal(0, level.score);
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
				Do("drag " + At(tire.gameObject) + " " + slot.name + " 1");
				Assert.Equal(slot.gameObject, tire.GEAttachedTrigger);
				for (int i = 0; i < tire.nClicks; i++) Do("touch " + slot.name, "wait 0.2");
			}
			Assert.Equal(1, level.totalRights);
			// 2 a slot, and the flat 2 of an answer slower than the reference time.
			Assert.Equal(2 + 2 * jugada.indicerespuestacorrecta.Count, level.score);
			Run(10.5f);
			var wrong = Object.FindObjectsOfType<TireControllerLengua1b>().First(t => t.answerIDs.All(id => id == -1));
			Do("drag " + At(wrong.gameObject) + " Tire0 1");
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
				Vector3 ball = Object.FindObjectOfType<BallControllerLengua2b>().transform.position;
				Do("drag GEBallLengua2b(Clone) " + At(ball + (answer.position - ball).normalized * 1.5f) + " 0.1", "wait 1");
			};
			shoot(Correct(level));
			Assert.Equal(1, level.totalRights);
			Run(2f);
			shoot((Correct(level) + 1) % 3);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Lives());
		}

		[Fact]
		public void Lengua3TheAsteroidDraggedIntoTheForceFieldIsChecked()
		{
			var level = (Level1Lengua3)Play("Lengua3");
			int id = level.actualJugadaRespuestas[level.i].id;
			// The one label shown reads the kind of words asked.
			var label = Named("MarkerTipoPalabra").GetComponentsInChildren<MeshRenderer>().Single(r => r.enabled).GetComponent<TextMesh>();
			Assert.Equal(new[] { "Sinónimos", "Antónimos", "Polisémicas", "Familia de palabras" }[level.actualJugadaRespuestas[level.i].tipo - 1], label.text);
			Do("drag " + At(Object.FindObjectsOfType<AsteroidLengua3>().First(a => a.AsteroidNumber != id).gameObject) + " CampoDeFuerza 1");
			Assert.Equal(1, level.failsExercise);
			Assert.Equal(2, Lives());
			Run(0.5f);
			Do("drag " + At(Object.FindObjectsOfType<AsteroidLengua3>().First(a => a.AsteroidNumber == id).gameObject) + " CampoDeFuerza 1");
			Assert.Equal(1, level.totalRights);
			Assert.Equal(1, level.totalFails);
			Assert.NotEqual(id, level.actualJugadaRespuestas[level.i].id);
			// The wrong one, pushed away, stays within the screen's edges.
			Run(3f);
			Assert.True(Object.FindObjectsOfType<AsteroidLengua3>().All(a => Mathf.Abs(a.transform.position.x) < 9 && Mathf.Abs(a.transform.position.y) < 5));
			// Two more wrong ones take the last lives and end the level.
			for (int k = 0; k < 2; k++) Do("drag " + At(Object.FindObjectsOfType<AsteroidLengua3>().First(a => a.AsteroidNumber != level.actualJugadaRespuestas[level.i].id).gameObject) + " CampoDeFuerza 1", "wait 0.5");
			Do("wait 4");
			Exited(level);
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
				Do("wait 0.5", "touch 0,3", "wait 3");
				return level.GECurrentFish.GetComponent<FishControllerLengua3b>();
			};
			var first = land(f => f.answerID >= 0);
			Assert.Equal("b g ll", Named("Bucket_0").GetComponentInChildren<TextMesh>().text);
			Do("touch Bucket_" + first.answerID);
			Assert.Equal(5, level.score);
			Run(5f);
			land(f => f.answerID >= 0 && f.answerID != first.answerID);
			Do("touch Bucket_" + (1 - first.answerID));
			Assert.Equal(1, level.totalRights);
			Run(9f);
			var third = land(f => f.answerID >= 0);
			Do("touch Bucket_" + (1 - third.answerID));
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Lives());
		}

		[Fact]
		public void Lengua2aTheWordIsCutAtItsSyllablesAndItsStressPicked()
		{
			var level = (LevelControllerLengua2a)Play("Lengua2a");
			Run(2.5f);
			var game = Object.FindObjectOfType<Game1Lengua2a>();
			foreach (int i in game.ansidx) Do("touch rope[" + i + "]");
			Touch(game.cubes[game.acentuar[0]]);
			Run(0.5f);
			Assert.Equal(1, level.totalRights);
			Run(4f);
			game = Object.FindObjectOfType<Game1Lengua2a>();
			Do("touch rope[" + Enumerable.Range(0, game.tamristra - 1).First(i => !game.ansidx.Contains(i)) + "]");
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Lives());
			// Two more wrong cuts take the last lives and end the level.
			for (int k = 0; k < 2; k++) { Run(6f); game = Object.FindObjectOfType<Game1Lengua2a>(); Do("touch rope[" + Enumerable.Range(0, game.tamristra - 1).First(i => !game.ansidx.Contains(i)) + "]"); }
			Do("wait 8");
			Exited(level);
		}

		[Fact]
		public void Lengua2aLevel2TheFruitThrownToTheHippoOfItsStressIsEaten()
		{
			var level = (LevelControllerLengua2a)Play("Lengua2a", 2);
			Assert.True(level.typeGame2);
			// Each hippo thinks: its small cloud stays on the line from its head to the big one, which drifts to its marker.
			foreach (var thought in Object.FindObjectsOfType<PensamientoHipopotamoLengua2>())
			{
				Vector3 head = thought.CabezaHipo.transform.position, big = thought.NubeGrande.transform.position;
				Assert.True((head + (big - head) * 0.2f - thought.NubeChica.transform.position).magnitude < 0.01f);
				Assert.True((big - head).magnitude > 0.1f);
			}
			// A flick from the bag toward the hippo: the fruit flies on with the finger's last speed.
			System.Action<string> throwAt = hippo =>
			{
				Vector3 from = Named("fruit").transform.position;
				Do("drag fruit " + At(from + (Named(hippo).transform.position - from).normalized * 1.5f) + " 0.2", "wait 1.5");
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
			// Lengua2a's cuts never split ll, rr or ch (si|lla).
			Assert.Equal(0, count("Lengua2a", new[] { 1 }, j => j.respuestas.Skip(1).Any(o => new[] { "ll", "rr", "ch" }.Contains(j.pregunta.Substring(int.Parse(o.ToString()) - 1, 2)))));
		}
	}
}
