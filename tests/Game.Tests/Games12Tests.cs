using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The maths games of courses 1 to 4: each played at level 1 with its data file, one answer right and one wrong.</summary>
	public class Games12Tests : PlayTest
	{
		// A finger on the screen at that world point for a frame, then lifted.
		static void Touch(Vector3 world)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(world);
			Input.SetTouches(new Touch { phase = TouchPhase.Began, position = p });
			Engine.Step();
			Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = p });
			Engine.Step();
		}

		// A finger pressed at one world point, moved to another, held there some frames and lifted; the body
		// it drags on a spring joint (which the engine does not simulate) is held at the finger.
		static void Drag(Vector3 from, Vector3 to, int hold = 1, GameObject body = null)
		{
			Input.SetTouches(new Touch { phase = TouchPhase.Began, position = Camera.main.WorldToScreenPoint(from) });
			Engine.Step();
			for (int i = 0; i < hold; i++)
			{
				if (body != null) body.transform.position = to;
				Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = Camera.main.WorldToScreenPoint(to) });
				Engine.Step();
			}
			Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = Camera.main.WorldToScreenPoint(to) });
			Engine.Step();
		}

		// The answer of a question "a + b =" or "a - b =".
		static int Solve(string q)
		{
			string[] p = q.Split(' ');
			return p[1] == "+" ? int.Parse(p[0]) + int.Parse(p[2]) : int.Parse(p[0]) - int.Parse(p[2]);
		}

		[Fact]
		public void Matematicas1cTheTrolleyCatchesTheLabels()
		{
			var lc = (LevelControllerMatematicas1c)Play("Matematicas1c");
			var trolley = Named("Trolley").transform;
			for (int k = 0; k < 2; k++)
			{
				Run(1f);
				string right = Solve(lc.menuGames.menuGamesPanelGame.GetTextQuestion()).ToString();
				var label = Object.FindObjectsOfType<TextMesh>().First(t => (t.text == right) == (k == 0)).transform.parent;
				trolley.position = new Vector3(label.position.x, trolley.position.y);
				Run(7f);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, lc.GetComponentInChildren<HeartsController>().actualLives);
			Assert.True(lc.score >= 2);
		}

		[Fact]
		public void Matematicas2TheControllerFiresAtTheRobotInFrontOfAnOpenDoor()
		{
			var lc = (LevelAnswersControllerMatematicas2)Play("Matematicas2");
			Run(3f);
			var robots = Object.FindObjectsOfType<NuevoRobotMatematicas2>().ToList();
			for (int k = 0; k < 2; k++)
			{
				RunUntil(() => !lc.blockButton);
				// The data file gives the first answer as the right one.
				var robot = robots.First(r => (r.answerindex == 0) == (k == 0));
				RunUntil(() => !robot.GEDoor.GetComponent<StatusDoor>().ClosedDoor);
				var mando = Named("Mando(Clone)");
				LeanTween.cancel(mando);
				mando.transform.position = new Vector3(robot.transform.position.x, mando.transform.position.y);
				Run(0.1f);
				Touch(Named("TouchZone").transform.position);
				Assert.True(lc.blockButton);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.GetComponentInChildren<HeartsController>().actualLives);
			Assert.True(lc.score >= 2);
		}

		[Fact]
		public void Matematicas2bTheSnakeEatsTheBubbleItIsSteeredTo()
		{
			var lc = (LevelControllerMatematicas2b)Play("Matematicas2b");
			for (int k = 0; k < 2; k++)
			{
				RunUntil(() => Object.FindObjectsOfType<SateliteControllerMatematicas2b>().Length == 3 && lc.GEHeadSnake != null);
				string right = Solve(lc.menuGames.menuGamesPanelGame.GetTextQuestion()).ToString();
				var bubble = Object.FindObjectsOfType<SateliteControllerMatematicas2b>().First(b => (b.GetComponentInChildren<TextMesh>().text == right) == (k == 0));
				Input.SetMouse(0, true, Camera.main.WorldToScreenPoint(bubble.transform.position));
				RunUntil(() => lc.exerciseNow > k);
				Input.SetMouse(0, false, Input.mousePosition);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		[Fact]
		public void Matematicas2cATapPopsTheBalloon()
		{
			var lc = (LevelControllerMatematicas2c)Play("Matematicas2c");
			for (int k = 0; k < 2; k++)
			{
				RunUntil(() => Object.FindObjectsOfType<BalloonControllerMatematicas2c>().Length >= 3);
				string right = Solve(lc.menuGames.menuGamesPanelGame.GetTextQuestion()).ToString();
				var balloon = Object.FindObjectsOfType<BalloonControllerMatematicas2c>().First(b => (b.textMesh.text == right) == (k == 0));
				RunUntil(() => Camera.main.WorldToViewportPoint(balloon.transform.position).y > 0.2f);
				Touch(balloon.transform.position);
				Run(0.5f);
				Assert.Equal(k + 1, lc.exerciseNow);
				RunUntil(() => Object.FindObjectsOfType<BalloonControllerMatematicas2c>().Length == 0);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.GetComponentInChildren<HeartsController>().actualLives);
		}

		[Fact]
		public void Matematicas3TheBallScoresInTheBasketItFallsInto()
		{
			var lc = (LevelAnswersControllerMatematicas3Lv1)Play("Matematicas3");
			for (int k = 0; k < 2; k++)
			{
				RunUntil(() => !lc.blockButton && Object.FindObjectsOfType<BasketMoveControllerMatematicas3>().Length == 3);
				Run(2f);
				string right = Solve(lc.menuGames.menuGamesPanelGame.GetTextQuestion()).ToString();
				var basket = Object.FindObjectsOfType<BasketMoveControllerMatematicas3>().First(b => (b.transform.Find("answertext1").GetComponent<TextMesh>().text == right) == (k == 0));
				// The ball comes down through the basket's mouth, as after a throw.
				var ball = Named("GEBall(Clone)").GetComponent<Rigidbody2D>();
				ball.isKinematic = false;
				ball.transform.position = basket.transform.Find("answerforeground/preCollider").position + new Vector3(0, 0.1f);
				ball.velocity = new Vector2(0, -6);
				Run(0.3f);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.failsExercise);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		[Fact]
		public void Matematicas3bTheStoneHitsTheDucklingItIsShotAt()
		{
			var lc = (LevelControllerMatematicas3b)Play("Matematicas3b");
			var sling = Object.FindObjectOfType<SlingShotControllerMatematicas3b>();
			for (int k = 0; k < 2; k++)
			{
				RunUntil(() => Object.FindObjectsOfType<AnswerControllerMatematicas3b>().Length == 3);
				Run(2f);
				string right = Solve(lc.menuGames.menuGamesPanelGame.GetTextQuestion()).ToString();
				var duck = Object.FindObjectsOfType<AnswerControllerMatematicas3b>().First(d => (d.GetComponentInChildren<TextMesh>().text == right) == (k == 0)).transform;
				// Aimed where the duckling will be when the stone lands.
				Vector3 at = duck.position;
				Run(1 / 30f);
				Vector3 landing = duck.position + (duck.position - at) * 30 * (sling.timeFlight + 2 / 30f);
				Vector3 stone = sling.geStone.transform.position;
				Drag(stone, stone - (landing - stone) / sling.power);
				Run(1f);
				Assert.Equal(k + 1, lc.exerciseNow);
				Run(2f);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.GetComponentInChildren<HeartsController>().actualLives);
		}

		[Fact]
		public void Matematicas4bThePizzaDraggedToTheRobotIsChecked()
		{
			var lc = (LevelControllerMatematicas4b)Play("Matematicas4b");
			for (int k = 0; k < 2; k++)
			{
				RunUntil(() => Object.FindObjectsOfType<DeliveryBotControllerMatematicas4b>().Any(b => !b.getSomePizza));
				Run(1.5f);
				var bot = Object.FindObjectsOfType<DeliveryBotControllerMatematicas4b>().First(b => !b.getSomePizza);
				var pizza = Object.FindObjectsOfType<PizzaControllerMatematicas4b>().First(p => !p.ItCrashed() && (p.answerText == bot.questionText) == (k == 0));
				Drag(pizza.transform.position, bot.transform.position, 2, pizza.gameObject);
				Assert.Equal(k + 1, lc.exerciseNow);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.GetComponentInChildren<HeartsController>().actualLives);
		}

		[Fact]
		public void Matematicas4cATapPaintsThePicture()
		{
			var lc = (LevelControllerMatematicas4c)Play("Matematicas4c");
			string[] shapes = { "círculo", "cuadrado", "triángulo", "estrella" }, names = { "circulo", "cuadrado", "triangulo", "estrella" };
			var played = new System.Collections.Generic.List<AnswerControllerMatematicas4c>();
			for (int k = 0; k < 2; k++)
			{
				System.Func<AnswerControllerMatematicas4c[]> shown = () => Object.FindObjectsOfType<AnswerControllerMatematicas4c>().Where(p => p.showItem && !played.Contains(p)).ToArray();
				RunUntil(() => shown().Length == 3);
				Run(1f);
				string question = lc.menuGames.menuGamesPanelGame.GetTextQuestion();
				string right = names[System.Array.FindIndex(shapes, question.Contains)];
				var pictures = shown();
				played.AddRange(pictures);
				Touch(pictures.First(p => (p.sprRendererFront.sprite.name == right) == (k == 0)).transform.position);
				Assert.Equal(k + 1, lc.exerciseNow);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.GetComponentInChildren<HeartsController>().actualLives);
		}

		[Fact]
		public void Mates4TheHookDropsTheChosenChipIntoTheBoard()
		{
			var lc = (Level1Mates4)Play("Mates4");
			var button = Object.FindObjectsOfType<UnityEngine.UI.Button>().First(b => b.name == "BotonColocar");
			for (int k = 0; k < 2; k++)
			{
				RunUntil(() => lc.cantouch && GameObject.Find("Board") != null && Object.FindObjectsOfType<ItemControllerMates4>().Length == 3);
				Run(1f);
				string right = Solve(lc.menuGames.menuGamesPanelGame.GetTextQuestion()).ToString();
				var chip = Object.FindObjectsOfType<ItemControllerMates4>().First(c => (c.GetComponentInChildren<TextMesh>().text == right) == (k == 0));
				Player.Host.Tap(chip.gameObject);
				RunUntil(() => button.interactable && chip.itemisontrigger);
				Tap("BotonColocar");
				Run(1f);
				Assert.Equal(k + 1, lc.exerciseNow);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.GetComponentInChildren<HeartsController>().actualLives);
		}

		[Fact]
		public void Matematicas4bThePizzomaticMakesAPizzaOfTheExactAmountsAndBreaksPastOne()
		{
			var lc = (LevelControllerMatematicas4b)Play("Matematicas4b", 3);
			var machine = lc.pizzomaticController;
			System.Func<float[]> goals = () => lc.actualJugadaRespuestas[lc.move].pregunta.Split('_').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			Run(3f);
			// As the holes of the three lanes take ingredients of their own kind.
			for (int lane = 0; lane < 2; lane++) machine.AddIngredientValue(lane, goals()[lane], machine.holes[lane].gameObject);
			Assert.Equal(0, lc.exerciseNow);
			machine.AddIngredientValue(2, goals()[2], machine.holes[2].gameObject);
			Assert.Equal(1, lc.totalRights);
			Run(6f);
			machine.AddIngredientValue(1, goals()[1] + 0.1f, machine.holes[1].gameObject);
			Assert.Equal("¡ERROR!", machine.textMeshCurrentQuantity[1].text);
			Assert.Equal(1, lc.totalFails);
			// A pizza shows its portions of the fraction, a whole one all of them.
			Assert.Equal(new[] { 3, 4, 1 }, new[] { PizzaControllerMatematicas4b.CalculateFixedNumerator(3, 4), PizzaControllerMatematicas4b.CalculateFixedNumerator(4, 4), PizzaControllerMatematicas4b.CalculateFixedNumerator(5, 4) });
		}

		[Fact]
		public void APieceCountsOnlyWhenItsRuleAllows()
		{
			// Matematicas2 (Mates2's detector): a robot in front of the controller counts only while its door is open.
			Play("Matematicas2");
			Run(3f);
			var detector = Object.FindObjectOfType<doorDetectorControllerMates2>();
			var robot = Named("RobotCentro");
			detector.touchedGE = robot;
			robot.GetComponent<NuevoRobotMatematicas2>().GEDoor.GetComponent<StatusDoor>().ClosedDoor = true;
			Assert.Null(detector.GetTouchedGE());
			robot.GetComponent<NuevoRobotMatematicas2>().GEDoor.GetComponent<StatusDoor>().ClosedDoor = false;
			Assert.Same(robot, detector.GetTouchedGE());

			// Matematicas3b: past the easiest difficulty the landing mark helps only from the second miss in a row.
			GamesManager.getInstance().GetInfoGame("Matematicas3b").ConfiggameDifficulty = 0.5f;
			Play("Matematicas3b");
			var sling = Object.FindObjectOfType<SlingShotControllerMatematicas3b>();
			Vector3 stone = Camera.main.WorldToScreenPoint(sling.geStone.transform.position);
			for (int misses = 1; misses <= 2; misses++)
			{
				sling.failShoot = misses;
				Input.SetTouches(new Touch { phase = TouchPhase.Began, position = stone });
				Engine.Step();
				Assert.Equal(misses == 2, sling.geTarget.activeSelf);
				Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = stone });
				Run(1f);
			}
		}
	}
}
