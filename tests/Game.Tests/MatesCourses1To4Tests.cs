using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The maths games of courses 1 to 4: each played at level 1 with its data file, one answer right and one wrong.</summary>
	public class MatesCourses1To4Tests : PlayTest
	{
		// The Player's target for that object: NAME#i among the active objects of its name.
		static string At(GameObject g) { return g.name + "#" + Object.FindObjectsOfType<GameObject>().Where(o => o.name == g.name).ToList().IndexOf(g); }
		// The Player's target for a world point: x,y.
		static string At(Vector3 p) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", p.x, p.y); }

		// Whether the camera shows that point.
		static bool Seen(Vector3 p) { Vector3 v = Camera.main.WorldToViewportPoint(p); return v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1; }

		// Runs frame by frame until done (at most a minute of game time), as a child waits for the moment to act.
		static void Until(System.Func<bool> done) { for (int i = 0; i < 1800 && !done(); i++) Run(1 / 30f); }

		// Where the objects will be in that many seconds, from their motion over the next frame.
		static Vector3[] Ahead(Transform[] t, float seconds)
		{
			var now = t.Select(o => o.position).ToArray();
			Run(1 / 30f);
			return t.Select((o, i) => o.position + (o.position - now[i]) * 30 * seconds).ToArray();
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
			// A short touch to one side moves the trolley while it lasts; lifted, the finger leaves it where it is.
			string side = At(trolley.position + Vector3.left * 2);
			Do("drag " + side + " " + side + " 0.1");
			float x = trolley.position.x;
			Do("wait 1");
			Assert.Equal(x, trolley.position.x, 2);
			for (int k = 0; k < 2; k++)
			{
				Run(1f);
				string right = Solve(lc.menuGames.menuGamesPanelGame.GetTextQuestion()).ToString();
				var label = Object.FindObjectsOfType<TextMesh>().First(t => (t.text == right) == (k == 0)).transform.parent;
				// The finger kept on the screen above the label steers the trolley under it and stops it there.
				string above = At(new Vector3(label.position.x, trolley.position.y));
				Do("drag " + above + " " + above + " 1.5", "wait 5.5");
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
				// Fired when the swinging controller's beam is on the robot and its door is open.
				var detector = Object.FindObjectOfType<doorDetectorControllerMates2>();
				Until(() => detector.GetTouchedGE() == robot.gameObject);
				Do("touch TouchZone");
				Assert.True(lc.blockButton);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.GetComponentInChildren<HeartsController>().actualLives);
			Assert.True(lc.score >= 2);
		}

		[Fact]
		public void Matematicas2bTheSnakeEatsTheBubbleItIsSteeredToAndDiesOnAWall()
		{
			var lc = (LevelControllerMatematicas2b)Play("Matematicas2b");
			// First steered between the bubbles' rows into the right wall: the snake dies, its question lost.
			for (int k = 0; k < 3; k++)
			{
				RunUntil(() => Object.FindObjectsOfType<SateliteControllerMatematicas2b>().Length == 3 && lc.GEHeadSnake != null);
				string right = Solve(lc.menuGames.menuGamesPanelGame.GetTextQuestion()).ToString();
				var bubble = Object.FindObjectsOfType<SateliteControllerMatematicas2b>().First(b => (b.GetComponentInChildren<TextMesh>().text == right) == (k == 1));
				Vector3 to = k == 0 ? Camera.main.ViewportToWorldPoint(new Vector3(1, 0.4f, 10)) : bubble.transform.position;
				// The finger kept there until the snake gets there.
				for (int i = 0; i < 10 && lc.exerciseNow == k; i++) Do("hold " + At(to) + " 1");
				Assert.Equal(k + 1, lc.exerciseNow);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(2, lc.totalFails);
			Assert.Equal(1, Object.FindObjectOfType<HeartsController>().actualLives);
		}

		[Fact]
		public void Matematicas2bAtLevel2TheSnakeDiesOnABlock()
		{
			var lc = (LevelControllerMatematicas2b)Play("Matematicas2b", 2);
			RunUntil(() => lc.GEHeadSnake != null);
			Vector3 block = Named("GEBlock2").transform.position, last = block;
			for (int i = 0; i < 50 && lc.exerciseNow == 0; i++)
			{
				last = lc.GEHeadSnake.transform.position;
				Do("hold " + At(block) + " 0.2");
			}
			// It died at the block, in the field's lower half, not on a wall.
			Assert.Equal(1, lc.totalFails);
			Assert.True(Vector3.Distance(last, block) < 1.5f && last.y < 0);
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
				Do("touch " + At(balloon.gameObject));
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
				// The baskets' mouths from the highest; the ball thrown straight up comes down through the first one under it.
				var mouths = Object.FindObjectsOfType<BasketMoveControllerMatematicas3>().OrderByDescending(b => b.transform.position.y).Select(b => b.transform.Find("answerforeground/preCollider")).ToArray();
				int aim = System.Array.FindIndex(mouths, m => (m.parent.parent.Find("answertext1").GetComponent<TextMesh>().text == right) == (k == 0));
				// Thrown to rise half a unit over the mouth (the pull sets the speed, 5 a unit), it is there falling in t seconds.
				Vector3 ball = Named("GEBall(Clone)").transform.position;
				float vy = Mathf.Sqrt(2 * 9.81f * (mouths[aim].position.y + 0.5f - ball.y)), t = 0.15f + (vy + Mathf.Sqrt(9.81f)) / 9.81f;
				Until(() => { var x = Ahead(mouths, t).Select(m => Mathf.Abs(m.x - ball.x)).ToArray(); return x[aim] < 0.2f && x.Take(aim).All(d => d > 1.5f); });
				Do("drag GEBall(Clone) " + At(ball + new Vector3(0, vy / 5)) + " 0.1", "wait 2");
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
				// Pulled back from the stone, away from where the duckling will be when the stone lands.
				Vector3 stone = sling.geStone.transform.position, landing = Ahead(new[] { duck }, 0.3f + sling.timeFlight + 2 / 30f)[0];
				Assert.True(Seen(stone) && Seen(duck.position));
				Do("drag Stone " + At(stone - (landing - stone) / sling.power) + " 0.3");
				Run(1f);
				Assert.Equal(k + 1, lc.exerciseNow);
				Run(2f);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.GetComponentInChildren<HeartsController>().actualLives);
		}

		[Fact]
		public void Matematicas4bThePizzaDraggedToTheRobotIsCheckedTenTimesAfterOneLetGoInTheAir()
		{
			var lc = (LevelControllerMatematicas4b)Play("Matematicas4b");
			// The first pizza is let go in the air: it falls, and its question is skipped.
			for (int k = -1; k < 10; k++)
			{
				// As soon as the robot has come (a second's flight) the pizza is taken to it, before the level's time is up.
				RunUntil(() => Object.FindObjectsOfType<DeliveryBotControllerMatematicas4b>().Any(b => !b.getSomePizza));
				Run(1.1f);
				var bot = Object.FindObjectsOfType<DeliveryBotControllerMatematicas4b>().First(b => !b.getSomePizza);
				var pizza = Object.FindObjectsOfType<PizzaControllerMatematicas4b>().First(p => !p.ItCrashed() && (p.answerText == bot.questionText) != (k == 1));
				Do("drag " + At(pizza.gameObject) + " " + (k < 0 ? "0,2" : At(bot.gameObject)), "wait 0.1");
				Assert.Equal(k + 1, lc.exerciseNow);
			}
			Assert.Equal(9, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.GetComponentInChildren<HeartsController>().actualLives);
		}

		[Fact]
		public void Matematicas4cATapPaintsThePictureTenTimesAndTheEmptyWallNone()
		{
			var lc = (LevelControllerMatematicas4c)Play("Matematicas4c");
			// The wall's middle, before any picture comes along its row, takes no touch.
			Do("touch 0,0");
			Assert.Equal(0, lc.exerciseNow);
			string[] shapes = { "círculo", "cuadrado", "triángulo", "estrella" }, names = { "circulo", "cuadrado", "triangulo", "estrella" };
			var played = new System.Collections.Generic.List<AnswerControllerMatematicas4c>();
			for (int k = 0; k < 10; k++)
			{
				System.Func<AnswerControllerMatematicas4c[]> shown = () => Object.FindObjectsOfType<AnswerControllerMatematicas4c>().Where(p => p.showItem && !played.Contains(p)).ToArray();
				RunUntil(() => shown().Length == 3);
				Run(1f);
				string question = lc.menuGames.menuGamesPanelGame.GetTextQuestion();
				string right = names[System.Array.FindIndex(shapes, question.Contains)];
				var pictures = shown();
				played.AddRange(pictures);
				Do("touch " + At(pictures.First(p => (p.sprRendererFront.sprite.name == right) != (k == 1)).gameObject));
				Assert.Equal(k + 1, lc.exerciseNow);
			}
			Assert.Equal(9, lc.totalRights);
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
				Assert.True(Seen(chip.transform.position));
				// Picked from the blackboard, then let go when the hook carries it over the hole.
				Do("tap " + At(chip.gameObject));
				Until(() => button.interactable && chip.itemisontrigger);
				Do("tap BotonColocar", "wait 1");
				Assert.Equal(k + 1, lc.exerciseNow);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.GetComponentInChildren<HeartsController>().actualLives);
		}

		[Fact]
		public void Matematicas4bThePizzomaticMakesAPizzaOfTheExactAmountsAndBreaksPastOne()
		{
			System.Func<TextMesh, float> kg = t => float.Parse(t.text.Replace(" kg", "").Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
			// The ingredients ride their lanes into the holes: in the first game the child touches away each one that would go past
			// its lane's amount, in the second lets them all in (a game's minute is too short for both pizzas).
			for (int k = 0; k < 2; k++)
			{
				var lc = (LevelControllerMatematicas4b)Play("Matematicas4b", 3);
				var machine = lc.pizzomaticController;
				var sent = new float[3];
				var seen = new System.Collections.Generic.HashSet<IngredientControllerMatematicas4b>();
				Until(() =>
				{
					foreach (var i in Object.FindObjectsOfType<IngredientControllerMatematicas4b>().Where(i => Seen(i.transform.position) && seen.Add(i)))
						if (k == 0 && sent[i.type] + kg(i.GetComponentInChildren<TextMesh>()) > kg(machine.textMeshGoalQuantity[i.type]) + 0.01f) Do("touch " + At(i.gameObject));
						else sent[i.type] += kg(i.GetComponentInChildren<TextMesh>());
					return lc.exerciseNow > 0;
				});
				Assert.Equal(1 - k, lc.totalRights);
				Assert.Equal(k, lc.totalFails);
				if (k == 0)
				{
					Assert.Equal(machine.textMeshGoalQuantity.Select(t => t.text), machine.textMeshCurrentQuantity.Select(t => t.text));
					// The pizza made is whole: it shows its one whole portion.
					Run(0.5f);
					Assert.NotNull(Object.FindObjectOfType<PizzaControllerMatematicas4b>().transform.Find("Portion1(Clone)"));
				}
				else Assert.Contains("¡ERROR!", machine.textMeshCurrentQuantity.Select(t => t.text));
			}
		}
	}
}
