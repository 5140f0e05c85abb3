using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The Spanish games of courses 4 to 6: each played at level 1 through the Player's commands, answered right and wrong.</summary>
	public class LenguaCourses4To6Tests : PlayTest
	{
		static JugadaRespuestasGeneral JugadaOf(LevelController l)
		{
			var list = (System.Collections.Generic.List<JugadaRespuestasGeneral>)l.GetType().GetField("actualJugadaRespuestas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(l);
			return list[l.move];
		}
		static int Correct(LevelController l) { return JugadaOf(l).indicerespuestacorrecta[0]; }
		static HeartsController Hearts { get { return Object.FindObjectOfType<HeartsController>(); } }
		static object Private(object o, string field) { return o.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o); }
		/// <summary>A world point as the Player's commands take it.</summary>
		static string At(Vector3 p) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", p.x, p.y); }
		/// <summary>The object as the Player's commands name it: NAME#i, the i-th active object of its name.</summary>
		static string Nth(GameObject g) { return g.name + "#" + Object.FindObjectsOfType<GameObject>().Where(o => o.name == g.name).ToList().IndexOf(g); }
		static void Right(LevelController level) { Assert.Equal(1, level.totalRights); Assert.True(level.score > 0); }
		static void Wrong(LevelController level) { Assert.Equal(1, level.totalFails); Assert.Equal(2, Hearts.actualLives); }

		[Fact]
		public void Lengua4cTheShotBottleWithTheMissingLetterScores()
		{
			var level = (LevelControllerLengua4c)Play("Lengua4c");
			System.Action<bool> shoot = right => Do("touch " + Nth(Object.FindObjectsOfType<BottleControllerLengua4c>().First(b => (b.answerIndex == Correct(level)) == right).gameObject), "wait 0.5");
			Do("wait 1.5");
			Assert.Equal(JugadaOf(level).respuestas.Count, Object.FindObjectsOfType<BottleControllerLengua4c>().Length);
			shoot(true);
			Right(level);
			Do("wait 3");
			shoot(false);
			Wrong(level);
		}

		[Fact]
		public void Lengua4cABottleThrownAfterTheShotTakesNoSecondAnswer()
		{
			var level = (LevelControllerLengua4c)Play("Lengua4c");
			Do("wait 0.1");
			var first = Object.FindObjectsOfType<BottleControllerLengua4c>();
			Do("touch " + Nth(first[0].gameObject), "wait 0.1");
			Do("touch " + Nth(Object.FindObjectsOfType<BottleControllerLengua4c>().First(b => !first.Contains(b)).gameObject), "wait 0.5");
			Assert.Equal(1, level.totalRights + level.totalFails);
		}

		[Fact]
		public void Lengua5bTheFrogRidesTheLogsToTheAnswerItPicks()
		{
			var level = (LevelControllerLengua5b)Play("Lengua5b");
			Transform frog = Object.FindObjectOfType<FrogControllerLengua5b>().transform;
			float bank = frog.position.y;
			// A hop up when a log of the next lane will be under the frog; from the fourth lane on, only towards the answer, onto it from the fifth.
			System.Action<bool> cross = right =>
			{
				float answer = Object.FindObjectsOfType<AnswerControllerLengua5b>().First(a => a.isCorrect == right).transform.position.x;
				System.Func<bool> hop = () =>
				{
					int lane = Mathf.RoundToInt((frog.position.y - bank) / 0.75f);
					float x = frog.position.x, drift = lane % 2 == 0 ? 0.3f : -0.3f;
					return lane == 5 ? Mathf.Abs(x - answer) < 0.6f : (lane < 4 || x < answer - 0.3f)
						&& Object.FindObjectsOfType<GameObject>().Any(o => o.name.StartsWith("Platform" + (lane + 1) + "_") && Mathf.Abs(o.transform.position.x + drift - x) < 0.7f);
				};
				for (int k = level.exerciseNow, hops = 0; level.exerciseNow == k && hops < 12; hops++)
				{
					RunUntil(hop);
					Do("touch upButton", "wait 0.4");
				}
				Do("wait 0.6");
			};
			cross(true);
			Right(level);
			Do("wait 1.5");
			cross(false);
			Wrong(level);
		}

		[Fact]
		public void Lengua5bAHopIntoTheWaterSinksTheFrogAndItComesBackToTheBank()
		{
			Play("Lengua5b");
			Transform frog = Object.FindObjectOfType<FrogControllerLengua5b>().transform;
			float bank = frog.position.y;
			RunUntil(() => !Object.FindObjectsOfType<GameObject>().Any(o => o.name.StartsWith("Platform1_") && Mathf.Abs(o.transform.position.x - frog.position.x) < 1.5f));
			// The second touch comes while the frog hops back onto the bank: it is not taken.
			Do("touch upButton", "wait 0.7", "touch upButton", "wait 1");
			Assert.Equal(2, Hearts.actualLives);
			Assert.Equal(bank, frog.position.y, 2);
		}

		[Fact]
		public void Lengua5cTheSurferShootsTheParachuteOfTheAnswer()
		{
			var level = (LevelControllerLengua5c)Play("Lengua5c");
			Transform surf = GameObject.Find("GESurfLengua5c").transform;
			// Every press shoots along the surfer's line, then sends the surfer to the press's height: a box is aimed at when no box of the other kind lies on the surfer's line or nearer on the box's.
			System.Action<bool> shoot = right =>
			{
				System.Func<Transform, float> off = o => Mathf.Abs(o.position.y - surf.position.y);
				AnswerControllerLengua5c box = null;
				RunUntil(() =>
				{
					var boxes = Object.FindObjectsOfType<AnswerControllerLengua5c>().Where(a => !string.IsNullOrEmpty(a.textMesh.text)).ToArray();
					box = boxes.FirstOrDefault(a => (a.answerIndex == Correct(level)) == right && a.transform.position.x < 6 && a.transform.position.x > -2
						&& boxes.All(o => (o.answerIndex == Correct(level)) == right || off(o.transform) > 1 && (o.transform.position.x > a.transform.position.x + 1 || Mathf.Abs(o.transform.position.y - a.transform.position.y) > 1)));
					return box != null;
				});
				if (off(box.transform) > 0.6f) Do("touch " + At(box.transform.position), "wait 0.5");
				Do("touch " + At(box.transform.position), "wait 1.5");
			};
			shoot(true);
			Right(level);
			Do("wait 1");
			shoot(false);
			Wrong(level);
		}

		[Fact]
		public void Lengua6bAWordDroppedIntoTheCubeOfItsKindScores()
		{
			var level = (LevelControllerLengua6b)Play("Lengua6b");
			// A word's balloons are popped when, blown on while it falls, it will land on the cube given.
			System.Action<bool> sort = right =>
			{
				for (int k = level.exerciseNow, drops = 0; level.exerciseNow == k && drops < 3; drops++)
				{
					AnswerControllerLengua6b word = null;
					RunUntil(() => (word = Object.FindObjectsOfType<AnswerControllerLengua6b>().FirstOrDefault(a => !a.dropped && Object.FindObjectsOfType<CubeControllerLengua6b>().Any(c => (c.cubeindex == a.answerindex) == right
						&& Mathf.Abs(a.transform.position.x + 2.8f * Mathf.Sign(a.GetComponent<Rigidbody2D>().velocity.x) - c.transform.position.x) < 0.15f))) != null);
					Do("touch " + word.name + "/GEParachute0", "touch " + word.name + "/GEParachute1", "wait 2.5");
				}
			};
			sort(true);
			Right(level);
			sort(false);
			Wrong(level);
			// The clouds, stopped between the exercises, blow again in the next one.
			RunUntil(() => Object.FindObjectsOfType<AutoDestroyScreen>().Length == 0);
			Do("wait 7");
			Assert.NotEmpty(Object.FindObjectsOfType<AutoDestroyScreen>());
		}

		[Fact]
		public void Lengua6cTheCanyonShootsTheBoatWithTheAnswer()
		{
			var level = (Level1Lengua6c)Play("Lengua6c");
			// The question asked about the text: its boats and the right one's index.
			System.Func<JugadaRespuestasLengua6c> question = () => ((System.Collections.Generic.List<JugadaRespuestasLengua6c>)Private(level, "jugadasDelTexto"))[(int)Private(level, "randQ")];
			RunUntil(() => Object.FindObjectsOfType<AnswerControllerLengua6c>().Length == 3);
			Assert.Equal(2, question().id);
			Do("touch Boat" + question().indicerespuestacorrecta, "wait 1");
			Right(level);
			RunUntil(() => Object.FindObjectsOfType<AnswerControllerLengua6c>().Length == 3);
			Do("touch Boat" + (question().indicerespuestacorrecta + 1) % 3, "wait 1");
			Wrong(level);
		}

		[Fact]
		public void Lengua4aTheWaterHitsTheBoxWithTheAnswer()
		{
			var level = (Level1Lengua4a)Play("Lengua4a");
			System.Func<JugadaRespuestasLengua4a> question = () => ((System.Collections.Generic.List<JugadaRespuestasLengua4a>)Private(level, "jugadasDelTexto"))[(int)Private(level, "randQ")];
			RunUntil(() => Object.FindObjectsOfType<MovingBoxLengua4a>().Length == 2);
			Do("touch AnswerBox" + question().indicerespuestacorrecta, "wait 0.5");
			Right(level);
			RunUntil(() => Object.FindObjectsOfType<MovingBoxLengua4a>().Length == 2);
			Do("touch AnswerBox" + (1 - question().indicerespuestacorrecta), "wait 0.5");
			Wrong(level);
		}

		[Fact]
		public void Lengua6TheTongueCatchesTheChainOfTheKindAsked()
		{
			var level = (Level1Lengua6)Play("Lengua6");
			// A touch stops the swinging tongue; its tip, moving in and out with the bulgo's breath, catches what it meets in the next half second.
			// It is launched when a bug of the kind wanted will meet the tip then, and no other bug comes near it.
			System.Action<bool> lick = right =>
			{
				System.Func<BadHitControllerLengua6, bool> wanted = b => (b.GetComponent<AnswerControllerLengua6>() != null && b.GetComponent<AnswerControllerLengua6>().answerindex == b.jugadaCorrecta) == right;
				var last = new System.Collections.Generic.Dictionary<BadHitControllerLengua6, Vector3>();
				Vector3 lastTip = Vector3.zero;
				System.Func<bool> near = () =>
				{
					Vector3 tip = level.bulgoTongue.transform.GetChild(0).position, radial = (tip - level.bulgoTongue.transform.position).normalized;
					radial *= Vector3.Dot(tip - lastTip, radial) * 30;
					var bugs = Object.FindObjectsOfType<BadHitControllerLengua6>().Where(b => b.bonusType == 0 && last.ContainsKey(b)).ToList();
					System.Func<BadHitControllerLengua6, float, float> gap = (b, t) => Vector2.Distance(b.transform.position + (b.transform.position - last[b]) * 30 * t, tip + radial * t);
					bool go = level.bulgoTongue.activeSelf && !level.SoltandoLengua && bugs.Any(b => wanted(b) && gap(b, 0) > 1 && Enumerable.Range(1, 10).Any(i => gap(b, i * 0.05f) < 0.6f))
						&& bugs.All(b => wanted(b) || Enumerable.Range(0, 11).All(i => gap(b, i * 0.05f) > 1.5f));
					last = Object.FindObjectsOfType<BadHitControllerLengua6>().ToDictionary(b => b, b => b.transform.position);
					lastTip = tip;
					return go;
				};
				for (int frames = 0; frames < 1800 && !level.good && !level.bad; frames++)
					Do(near() ? "touch 0,0" : "wait 0.03");
				Do("wait 0.5");
			};
			lick(true);
			Right(level);
			Assert.Equal("Good", level.AnimacionLengua.name);
			Do("wait 2.5");
			lick(false);
			Wrong(level);
		}

		[Fact]
		public void Lengua5TheCaterpillarOfTheKindAskedGoesToTheDoorOfItsClass()
		{
			var level = (LevelControllerLengua5)Play("Lengua5");
			// The caterpillar whose word is of the kind asked, pressed and drawn into the door given, under the others.
			System.Action<bool> answer = right =>
			{
				HeadFollowLineControllerLengua5 head = null;
				RunUntil(() => (head = Object.FindObjectsOfType<HeadFollowLineControllerLengua5>().FirstOrDefault(h => h.canTouch && h.answerindex == JugadaOf(level).tipo && h.transform.position.x < 3)) != null);
				Vector3 door = Object.FindObjectsOfType<DoorControllerLengua5>().First(d => (d.doorAnswer == Correct(level)) == right).transform.position;
				Do("drag " + Nth(head.gameObject) + " " + At(door + Vector3.down) + " 1", "wait 3");
			};
			answer(true);
			Right(level);
			answer(false);
			Wrong(level);
		}
	}
}
