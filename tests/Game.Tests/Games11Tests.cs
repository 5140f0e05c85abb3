using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The Spanish games of courses 4 to 6: each played at level 1, answered right and wrong through its own input.</summary>
	public class Games11Tests : PlayTest
	{
		static JugadaRespuestasGeneral JugadaOf(LevelController l)
		{
			var list = (System.Collections.Generic.List<JugadaRespuestasGeneral>)l.GetType().GetField("actualJugadaRespuestas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(l);
			return list[l.move];
		}
		static int Correct(LevelController l) { return JugadaOf(l).indicerespuestacorrecta[0]; }
		static HeartsController Hearts { get { return Object.FindObjectOfType<HeartsController>(); } }

		[Fact]
		public void Lengua4cTheShotBottleWithTheMissingLetterScores()
		{
			var level = (LevelControllerLengua4c)Play("Lengua4c");
			Run(1.5f);
			var bottles = Object.FindObjectsOfType<BottleControllerLengua4c>();
			Assert.Equal(JugadaOf(level).respuestas.Count, bottles.Length);
			Host.Touch(bottles.First(b => b.answerIndex == Correct(level)).gameObject);
			Run(0.5f);
			Assert.Equal(1, level.totalRights);
			Assert.True(level.score > 0);
			Run(4f);
			bottles = Object.FindObjectsOfType<BottleControllerLengua4c>();
			Host.Touch(bottles.First(b => b.answerIndex != Correct(level)).gameObject);
			Run(0.5f);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Hearts.actualLives);
		}

		[Fact]
		public void Lengua5bTheFrogRidesTheLogsToTheAnswerItPicks()
		{
			var level = (LevelControllerLengua5b)Play("Lengua5b");
			GameObject frog = Object.FindObjectOfType<FrogControllerLengua5b>().gameObject;
			// Up the five lanes, each time with a log of the lane brought under the frog, then onto the answer given.
			System.Action<int> cross = answer =>
			{
				for (int lane = 1; lane <= 6; lane++)
				{
					GameObject under = lane < 6 ? Named("Platform" + lane + "_0") : Named("Answer" + answer);
					under.transform.position = new Vector3(frog.transform.position.x, under.transform.position.y, under.transform.position.z);
					Host.Touch(Named("upButton"));
					Run(0.4f);
				}
			};
			cross(Correct(level));
			Assert.Equal(1, level.totalRights);
			Assert.True(level.score > 0);
			Run(1.5f);
			cross((Correct(level) + 1) % 3);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Hearts.actualLives);
			// A hop into the water, with no log under the frog, sinks it: another life.
			Run(1.5f);
			Named("Platform1_0").transform.position += Vector3.right * 5;
			Named("Platform1_1").transform.position += Vector3.right * 5;
			Host.Touch(Named("upButton"));
			Run(0.4f);
			Assert.Equal(1, Hearts.actualLives);
		}

		/// <summary>A finger at a world point for a frame, in the phase given (a press is Began then Ended).</summary>
		static void Finger(Vector3 world, params TouchPhase[] phases)
		{
			foreach (TouchPhase phase in phases)
			{
				Input.SetTouches(new Touch { phase = phase, position = Camera.main.WorldToScreenPoint(world) });
				Engine.Step();
			}
			Input.SetTouches();
		}

		[Fact]
		public void Lengua5cTheSurferShootsTheParachuteOfTheAnswer()
		{
			var level = (LevelControllerLengua5c)Play("Lengua5c");
			// A drag steers the surfer to the height of the box, when no other box flies nearer on that line; a press there shoots.
			System.Action<System.Func<AnswerControllerLengua5c, bool>> shoot = wanted =>
			{
				System.Func<AnswerControllerLengua5c, bool> clear = box => Object.FindObjectsOfType<AnswerControllerLengua5c>().All(o => o == box || o.transform.position.x > box.transform.position.x + 1 || Mathf.Abs(o.transform.position.y - box.transform.position.y) > 1.6f);
				AnswerControllerLengua5c target = null;
				RunUntil(() => (target = Object.FindObjectsOfType<AnswerControllerLengua5c>().FirstOrDefault(a => wanted(a) && !string.IsNullOrEmpty(a.textMesh.text) && a.transform.position.x < 7 && clear(a))) != null);
				Finger(target.transform.position, TouchPhase.Moved);
				Run(0.5f);
				Finger(target.transform.position, TouchPhase.Began, TouchPhase.Ended);
				Run(1.5f);
			};
			shoot(a => a.answerIndex == Correct(level));
			Assert.Equal(1, level.totalRights);
			Assert.True(level.score > 0);
			Run(1f);
			shoot(a => a.answerIndex != Correct(level));
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Hearts.actualLives);
		}

		[Fact]
		public void Lengua6bAWordDroppedIntoTheCubeOfItsKindScores()
		{
			var level = (LevelControllerLengua6b)Play("Lengua6b");
			Run(4f);
			// Each word is blown over the cube given, then its balloons are popped.
			System.Action<AnswerControllerLengua6b, CubeControllerLengua6b> drop = (word, cube) =>
			{
				word.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				word.transform.position = cube.transform.position + Vector3.up * 3;
				foreach (string balloon in new[] { "GEParachute0", "GEParachute1" }) Host.Touch(word.transform.Find(balloon).gameObject);
				Run(3f);
			};
			var cubes = Object.FindObjectsOfType<CubeControllerLengua6b>();
			foreach (var word in Object.FindObjectsOfType<AnswerControllerLengua6b>())
				drop(word, cubes.First(c => c.cubeindex == word.answerindex));
			Assert.Equal(1, level.totalRights);
			Assert.True(level.score > 0);
			Run(4f);
			cubes = Object.FindObjectsOfType<CubeControllerLengua6b>();
			var first = Object.FindObjectsOfType<AnswerControllerLengua6b>()[0];
			drop(first, cubes.First(c => c.cubeindex != first.answerindex));
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Hearts.actualLives);
			Assert.Empty(Object.FindObjectsOfType<AnswerControllerLengua6b>());
		}

		static object Private(object o, string field) { return o.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o); }

		[Fact]
		public void Lengua6cTheCanyonShootsTheBoatWithTheAnswer()
		{
			var level = (Level1Lengua6c)Play("Lengua6c");
			// The question asked about the text: its boats and the right one's index.
			System.Func<JugadaRespuestasLengua6c> question = () => ((System.Collections.Generic.List<JugadaRespuestasLengua6c>)Private(level, "jugadasDelTexto"))[(int)Private(level, "randQ")];
			RunUntil(() => Object.FindObjectsOfType<AnswerControllerLengua6c>().Length == 3);
			Assert.Equal(2, question().id);
			Host.Touch(Object.FindObjectsOfType<AnswerControllerLengua6c>().First(b => b.answerindex == question().indicerespuestacorrecta).gameObject);
			Run(1f);
			Assert.Equal(1, level.totalRights);
			Assert.True(level.score > 0);
			RunUntil(() => Object.FindObjectsOfType<AnswerControllerLengua6c>().Length == 3);
			Host.Touch(Object.FindObjectsOfType<AnswerControllerLengua6c>().First(b => b.answerindex != question().indicerespuestacorrecta).gameObject);
			Run(1f);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Hearts.actualLives);
		}

		[Fact]
		public void Lengua4aTheWaterHitsTheBoxWithTheAnswer()
		{
			var level = (Level1Lengua4a)Play("Lengua4a");
			System.Func<JugadaRespuestasLengua4a> question = () => ((System.Collections.Generic.List<JugadaRespuestasLengua4a>)Private(level, "jugadasDelTexto"))[(int)Private(level, "randQ")];
			System.Func<bool, GameObject> box = right => Object.FindObjectsOfType<AnswerControllerLengua4a>().First(b => (b.answerindex == question().indicerespuestacorrecta) == right).gameObject;
			RunUntil(() => Object.FindObjectsOfType<MovingBoxLengua4a>().Length == 2);
			Host.Touch(box(true));
			Run(0.5f);
			Assert.Equal(1, level.totalRights);
			Assert.True(level.score > 0);
			RunUntil(() => Object.FindObjectsOfType<MovingBoxLengua4a>().Length == 2);
			Host.Touch(box(false));
			Run(0.5f);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Hearts.actualLives);
		}

		[Fact]
		public void Lengua6TheTongueCatchesTheChainOfTheKindAsked()
		{
			var level = (Level1Lengua6)Play("Lengua6");
			// A tap launches the tongue; the bug given flies into it.
			System.Action<System.Func<BadHitControllerLengua6, bool>> lick = wanted =>
			{
				RunUntil(() => level.bulgoTongue != null && level.bulgoTongue.activeSelf && !level.SoltandoLengua && Object.FindObjectsOfType<BadHitControllerLengua6>().Any(wanted));
				Vector2 at = Camera.main.WorldToScreenPoint(Vector3.zero);
				Input.SetTouches(new Touch { phase = TouchPhase.Began, position = at });
				Input.SetMouse(0, true, at);
				Engine.Step();
				Input.SetMouse(0, false, at);
				Input.SetTouches();
				Assert.True(level.SoltandoLengua);
				Object.FindObjectsOfType<BadHitControllerLengua6>().First(wanted).transform.position = Named("TongueSprite").transform.position;
				Engine.Step();
				Run(0.5f);
			};
			lick(b => b.GetComponent<AnswerControllerLengua6>() != null && b.GetComponent<AnswerControllerLengua6>().answerindex == b.jugadaCorrecta);
			Assert.Equal(1, level.totalRights);
			Assert.True(level.score > 0);
			Run(2.5f);
			lick(b => b.name.StartsWith("Picus"));
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Hearts.actualLives);
		}

		[Fact]
		public void Lengua5TheCaterpillarOfTheKindAskedGoesToTheDoorOfItsClass()
		{
			var level = (LevelControllerLengua5)Play("Lengua5");
			// A caterpillar in, whose word is (or is not) of the kind asked.
			System.Func<bool, HeadFollowLineControllerLengua5> caterpillar = right =>
			{
				HeadFollowLineControllerLengua5 head = null;
				RunUntil(() => (head = Object.FindObjectsOfType<HeadFollowLineControllerLengua5>().FirstOrDefault(h => h.canTouch && (h.answerindex == JugadaOf(level).tipo) == right && h.transform.position.x < 7)) != null);
				return head;
			};
			// A finger presses the right caterpillar's head and draws its way under the doors and up into the door given.
			System.Action<System.Func<DoorControllerLengua5, bool>> answer = wantedDoor =>
			{
				var head = caterpillar(true);
				Vector3 door = Object.FindObjectsOfType<DoorControllerLengua5>().First(wantedDoor).transform.position, from = head.transform.position, under = new Vector3(door.x, from.y, 0);
				Vector2 at = Camera.main.WorldToScreenPoint(from);
				Input.SetTouches(new Touch { phase = TouchPhase.Began, position = at });
				Input.SetMouse(0, true, at);
				Engine.Step();
				Input.SetTouches();
				Engine.Step();
				foreach (var leg in new[] { new[] { from, under }, new[] { under, door + Vector3.up } })
					for (int k = 1; k <= 10; k++)
					{
						Input.SetMouse(0, true, at = Camera.main.WorldToScreenPoint(Vector3.Lerp(leg[0], leg[1], k / 10f)));
						Engine.Step();
					}
				Input.SetMouse(0, false, at);
				Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = at });
				Engine.Step();
				Input.SetTouches();
				Run(3f);
			};
			answer(d => d.doorAnswer == Correct(level));
			Assert.Equal(1, level.totalRights);
			Assert.True(level.score > 0);
			answer(d => d.doorAnswer != Correct(level));
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Hearts.actualLives);
			// A caterpillar of another kind picked costs a life too, the exercise going on.
			Host.Touch(caterpillar(false).gameObject);
			Assert.Equal(1, Hearts.actualLives);
			Assert.Equal(1, level.totalFails);
		}
	}
}
