using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The maths games of courses 5 and 6 and the science games: each played at level 1, answered once right and once wrong.</summary>
	public class MatesCourses5To6AndScienceTests : PlayTest
	{
		[Fact]
		public void Matematicas5TheShipCatchesTheSumOnceRightAndOnceWrong()
		{
			var level = (LevelControllerMatematicas5)Play("Matematicas5");
			float shipY = Named("GEShipCollider").transform.position.y;
			// A finger held where the lowest falling number of that kind will come down (the ship flies there), until one is caught.
			void Catch(int index)
			{
				int answered = level.totalRights + level.totalFails;
				for (int i = 0; i < 60 && level.totalRights + level.totalFails == answered; i++)
				{
					var drop = Object.FindObjectsOfType<AnswerControllerMatematicas5>().Where(a => a.answerindex == index && !a.GetComponent<Rigidbody2D>().isKinematic).OrderBy(a => a.transform.position.y).FirstOrDefault();
					if (drop == null) { Do("wait 0.5"); continue; }
					Vector2 v = drop.GetComponent<Rigidbody2D>().velocity;
					float x = drop.transform.position.x + v.x * (drop.transform.position.y - shipY) / Mathf.Max(1, -v.y);
					Do(System.FormattableString.Invariant($"hold {x},-3.5 0.5"));
				}
			}
			Catch(1);
			Assert.Equal(1, level.totalRights);
			Assert.Equal(1, level.exerciseNow);
			Do("wait 3.5");
			Catch(0);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, level.exerciseNow);
			Assert.True(level.score >= 2);
			// The numbers that fell past the ship went back up from the ground.
			Assert.All(Object.FindObjectsOfType<AnswerControllerMatematicas5>(), a => Assert.True(a.transform.position.y > -4));
		}

		[Fact]
		public void Matematicas5bTheShipShootsTheRightNumberThenAWrongOne()
		{
			var level = (LevelControllerMatematicas5b)Play("Matematicas5b");
			var ship = Named("Ship(Clone)").GetComponent<Rigidbody2D>();
			// Once the enemy with the answer stands in its place, the ship goes under it (a push on a move button, a glide, the same push back) and fires until a number is hit.
			void Shoot(bool right)
			{
				var enemy = Object.FindObjectsOfType<EnemyControllerMatematicas5b>().First(e => (e.answerindex == 0) == right).transform;
				for (float x = 99; x != enemy.position.x || Mathf.Abs(x) > 6; Do("wait 0.5")) x = enemy.position.x;
				float dx = enemy.position.x - ship.position.x;
				Do("hold GEShipControl" + (dx > 0 ? "Right" : "Left") + "Matematicas5b 0.2");
				Do(System.FormattableString.Invariant($"wait {Mathf.Abs(dx / ship.velocity.x) - 0.2f}"), "hold GEShipControl" + (dx > 0 ? "Left" : "Right") + "Matematicas5b 0.2");
				int answered = level.totalRights + level.totalFails;
				for (int i = 0; i < 20 && level.totalRights + level.totalFails == answered; i++) Do("hold ShootButton 1");
			}
			Shoot(true);
			Assert.Equal(1, level.totalRights);
			Assert.Contains("<color=lime>", level.menuGames.menuGamesPanelGame.GetTextQuestion());
			Do("wait 3");
			Shoot(false);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, level.exerciseNow);
			Assert.True(level.score >= 2);
		}

		[Fact]
		public void Matematicas5bABarrierPieceFadesUnderFireAndBreaksAtTheThirdHit()
		{
			Play("Matematicas5b");
			// The ship waits under the middle of the centre barrier; a shot, then two more (one each half second).
			var piece = Object.FindObjectsOfType<BlockControllerMatematicas5b>().OrderBy(p => p.transform.position.sqrMagnitude).First();
			Do("hold ShootButton 0.1", "wait 0.3");
			Assert.Equal(0.6f, piece.GetComponent<SpriteRenderer>().color.a, 3);
			Do("hold ShootButton 1.1", "wait 0.3");
			Assert.True(piece == null);
		}

		[Fact]
		public void Matematicas5cTheChildTapsTheCreatureWithTheAskedMeasureThenAnother()
		{
			var level = (LevelControllerMatematicas5c)Play("Matematicas5c");
			Assert.StartsWith("Toca", level.menuGames.menuGamesPanelGame.GetTextQuestion()); // the question alone, with no example line above it
			// The asked measure ends the question ("Toca el peso: 2 kg"); the tap counts while its holder is out.
			void TapOut(bool right)
			{
				string asked = level.menuGames.menuGamesPanelGame.GetTextQuestion().Split(':').Last().Trim();
				for (int i = 0; i < 90; i++, Run(1 / 30f))
				{
					var out_ = Object.FindObjectsOfType<TopitoControllerMatematicas5c>().FirstOrDefault(t => !t.isReady() && t.sprite.transform.localScale.x > 0.5f
						&& (t.text.text.Replace("\n", "").Replace(" ", "") == asked.Replace(" ", "")) == right);
					if (out_ != null) { Do(System.FormattableString.Invariant($"touch {out_.transform.position.x},{out_.transform.position.y}")); return; }
				}
				Assert.Fail("no creature came out with the answer");
			}
			TapOut(true);
			Assert.Equal(1, level.totalRights);
			Run(3.5f);
			TapOut(false);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, level.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		[Fact]
		public void Matematicas6TheShipFliesIntoTheRightPowerThenAWrongOne()
		{
			var level = (LevelControllerMatematicas6)Play("Matematicas6");
			var ship = level.geShipInstantiated.transform;
			// The jump button held in short pushes keeps the ship at the bubble's height (gravity takes it down between them) until the wave reaches it.
			void FlyInto(bool right)
			{
				var bubble = Object.FindObjectsOfType<BubbleControllerMatematicas6>().First(b => (b.index == 0) == right).transform;
				int answered = level.totalRights + level.totalFails;
				for (int i = 0; i < 300 && level.totalRights + level.totalFails == answered; i++)
					Do(ship.position.y < bubble.position.y - 0.3f ? "hold JumpButton(Clone) 0.1" : "wait 0.1");
			}
			// From the bottom, where gravity has taken it, the ship still jumps.
			Do("wait 5");
			float bottom = ship.position.y;
			Do("hold JumpButton(Clone) 0.1");
			Assert.True(ship.position.y > bottom);
			FlyInto(true);
			Assert.Equal(1, level.totalRights);
			Do("wait 2.5");
			FlyInto(false);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, level.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		[Fact]
		public void Matematicas6AWaveLetPassComesAgain()
		{
			var level = (LevelControllerMatematicas6)Play("Matematicas6");
			var wave = Object.FindObjectOfType<BubbleControllerMatematicas6>().transform.parent.gameObject;
			// The ship falls below the wave, which crosses the screen in 12 s at the most.
			Do("wait 13");
			Assert.True(wave == null);
			Assert.Equal(0, level.exerciseNow);
			Assert.Contains(Object.FindObjectsOfType<BubbleControllerMatematicas6>(), b => Camera.main.WorldToViewportPoint(b.transform.position).x is float x && x > 0 && x < 1.1f);
		}

		[Fact]
		public void Matematicas6bTheWheelSteersTheCarThroughTheRightGateThenAWrongOne()
		{
			var level = (LevelControllerMatematicas6b)Play("Matematicas6b");
			var car = Object.FindObjectOfType<CarControllerMatematicas6b>().transform;
			var wheel = Named("SteeringWheel(Clone)");
			// The wheel dragged sideways in short turns towards the gate's lane; then the gate comes down onto the car and the next row sets off.
			void DriveThrough(string gate)
			{
				float x = Named(gate).transform.position.x;
				for (int i = 0; i < 60 && Mathf.Abs(car.position.x - x) > 0.3f; i++)
					Do(System.FormattableString.Invariant($"drag SteeringWheel(Clone) {wheel.transform.position.x + (x > car.position.x ? 2 : -2)},{wheel.transform.position.y} 0.2"));
				Assert.InRange(car.position.x, x - 0.5f, x + 0.5f);
				int exercise = level.exerciseNow;
				for (int i = 0; i < 80 && level.exerciseNow == exercise; i++) Do("wait 0.1");
				Do("wait 2");
			}
			DriveThrough("Goal_RIGHT");
			Assert.Equal(1, level.totalRights);
			DriveThrough("Goal_FAIL");
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, level.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		[Fact]
		public void Matematicas6cTheClawDropsTheFigureIntoTheLitContainerWithItsSidesThenAnother()
		{
			var level = (LevelControllerMatematicas6c)Play("Matematicas6c");
			// The claw moves right while its button is held.
			var figure = Object.FindObjectOfType<FigureControllerMatematicas6c>();
			float x = figure.transform.position.x;
			Do("hold rightButton 0.3");
			Assert.True(figure.transform.position.x > x);
			// Over the container's column, the figure is let go as that container lights up, and falls into it.
			void DropInto(bool right)
			{
				Do("wait 4");
				string correct = level.getPlayDescription().Split(new[] { "indicerespuestacorrecta = { " }, 0)[1].Split('-')[0];
				var container = Object.FindObjectsOfType<ContainerControllerMatematicas6c>().First(c => c.name.EndsWith(correct) == right);
				float dx = container.transform.position.x - Object.FindObjectOfType<FigureControllerMatematicas6c>().transform.position.x;
				Do(System.FormattableString.Invariant($"hold {(dx > 0 ? "right" : "left")}Button {Mathf.Abs(dx) / 2}"));
				var lit = container.grStrContainer.GetComponent<BoxCollider2D>();
				for (int i = 0; i < 100 && lit.enabled; i++) Do("wait 0.1");
				for (int i = 0; i < 100 && !lit.enabled; i++) Do("wait 0.1");
				Do("touch downButton", "wait 2");
			}
			DropInto(true);
			Assert.Equal(1, level.totalRights);
			// The containers of the answered question leave, and those of the next come.
			Do("wait 2");
			DropInto(false);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, level.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		[Fact]
		public void Matematicas6cAFigureDroppedBesideTheContainersIsAFail()
		{
			var level = (LevelControllerMatematicas6c)Play("Matematicas6c");
			Do("touch downButton", "wait 2.5");
			Assert.Equal(1, level.totalFails);
			Assert.Equal(1, level.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
			Assert.Null(Object.FindObjectOfType<FigureControllerMatematicas6c>());
		}

		[Fact]
		public void Science1aTheStethoscopeGoesOnTheAskedPartThenOnAnother()
		{
			var level = (LevelControllerScience1a)Play("Science1a");
			var asked = (System.Collections.Generic.List<JugadaRespuestasGeneral>)typeof(LevelControllerScience1a)
				.GetField("actualJugadaRespuestas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(level);
			// The stethoscope dragged onto a shown part, right or not; the next patient's parts show 7.5 s later and the stethoscope is home at 9.5 s (a slow drag, as the stethoscope trails the finger).
			string Listen(bool right)
			{
				var part = Object.FindObjectsOfType<AnswerLevelScience1a>().First(p => (p.idAnswer == (int)asked[level.move].respuestas[0]) == right);
				Do("drag Stethoscope(Clone) " + part.name + " 3");
				return part.name;
			}
			Do("wait 2.5");
			string answered = Listen(true);
			// A second drop on the answered patient, still lit while it stands happy, goes back: no second answer.
			Do("drag Stethoscope(Clone) " + answered + " 0.5 0.3");
			Assert.Equal(1, level.totalRights);
			Assert.Equal(1, level.exerciseNow);
			Do("wait 9.2");
			Listen(false);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, level.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		/// <summary>A science quiz answered by a touch on an answer (GEAnswer + its index in the play; 0 is the right one).</summary>
		static void AnswerQuiz(LevelController level, bool right, int rights, int fails)
		{
			Do(right ? "touch GEAnswer0" : "touch GEAnswer1", "touch GEAnswer0", "wait 3.5");
			Assert.Equal(rights, level.totalRights);
			Assert.Equal(fails, level.totalFails);
			Assert.Equal(rights + fails, level.exerciseNow);
		}

		[Fact]
		public void Science1cTakesATouchOnTheRightWordThenOnTheOtherAtTheNextLevel()
		{
			// Each level of Science1c has one play; its first right index (0, "will") is the right answer.
			var first = Play("Science1c");
			AnswerQuiz(first, true, 1, 0);
			// Once answered, its one play is asked again.
			AnswerQuiz(first, true, 2, 0);
			AnswerQuiz(Play("Science1c", 2), false, 0, 1);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		[Fact]
		public void Science2aShowsItsQuestionAndTakesARightAndAWrongTouchToTheEndOfTheLevel()
		{
			var level = Play("Science2a");
			Assert.StartsWith("¿", level.menuGames.menuGamesPanelGame.GetTextQuestion());
			AnswerQuiz(level, true, 1, 0);
			AnswerQuiz(level, false, 1, 1);
			for (int i = 2; i < 10; i++) AnswerQuiz(level, true, i, 1);
			Do("wait 3");
			Assert.Equal(StatusMenuGames.EndGame, Object.FindObjectOfType<MenuGames>().actualScreen);
			Assert.Equal(3, level.stars);
		}
	}
}
