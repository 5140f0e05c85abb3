using System.Linq;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The prefabs of the maths games of courses 1 to 4 and their pieces.</summary>
	public static partial class Prefabs
	{
		// Matematicas1c: a falling answer label, caught by the trolley's trigger.
		static void Mates_Matematicas1c_Label(GameObject root)
		{
			Get<BoxCollider2D>(Add(root, typeof(BoxCollider2D))).isTrigger = true;
			Obj("Text", root, typeof(TextMesh));
		}

		// Matematicas2: a robot carrying an answer (face, label, light), digital or with clock hands.
		static void Mates_Matematicas2_Robot(GameObject root)
		{
			var t = Get<TextoMatematicas2>(Add(root, typeof(Animation), typeof(TextoMatematicas2)));
			Obj("Face", root, typeof(SpriteRenderer));
			t.Texto = Obj("Text", root, typeof(TextMesh));
			Obj("Light", root);
		}
		static void Mates_Matematicas2_RobotAnalog(GameObject root) { Mates_Matematicas2_Robot(root); Add(root, typeof(ClockAnalog)); }

		// Matematicas2: the swinging controller; its detector (child 2) beams up over the robot in front of it.
		static void Mates_Matematicas2_Mando(GameObject root)
		{
			Obj("Tip", root);
			Obj("Touch", root, typeof(touchControllerMatematicas2));
			var d = Obj("Detector", root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(doorDetectorControllerMates2));
			Get<BoxCollider2D>(d).isTrigger = true;
			Get<BoxCollider2D>(d).size = new Vector2(1, 60);
			Get<Rigidbody2D>(d).isKinematic = true;
		}

		// Matematicas2b: the snake, its segments (child 0 the eyes, 1 the body, 2 the border) and an answer bubble.
		static void Mates_Matematicas2b_Snake(GameObject root)
		{
			var snake = Get<ControllerSnakeMatematicas2b>(Add(root, typeof(ControllerSnakeMatematicas2b)));
			snake.letrisSprite = new[] { new Sprite { name = "head" }, new Sprite { name = "body" }, new Sprite { name = "tail" } };
			snake.geAnswerLevel1 = Scenes.Asset("Mates/Matematicas2b/Segment");
		}
		static void Mates_Matematicas2b_Segment(GameObject root)
		{
			Get<Rigidbody2D>(Add(root, typeof(Animator), typeof(CircleCollider2D), typeof(Rigidbody2D))).isKinematic = true;
			Obj("EyesAgudas", root);
			Obj("Body", root, typeof(SpriteRenderer));
			Obj("Border", root, typeof(SpriteRenderer));
		}
		static void Mates_Matematicas2b_Satelite(GameObject root)
		{
			Get<Rigidbody2D>(Add(root, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(SateliteControllerMatematicas2b))).gravityScale = 0;
			Get<Rigidbody2D>(root).isKinematic = true;
			Obj("answertext", root, typeof(TextMesh));
			Obj("Back", root, typeof(SpriteRenderer));
		}

		// Matematicas2c: a rising balloon carrying an answer, the sky's background and clouds, a seagull.
		static void Mates_Matematicas2c_Balloon(GameObject root)
		{
			var b = Get<BalloonControllerMatematicas2c>(Add(root, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(BalloonControllerMatematicas2c)));
			b.textMesh = Get<TextMesh>(Obj("Text", root, typeof(TextMesh), typeof(MeshRenderer)));
			b.geTailBallon = Obj("Tail", root, typeof(Animator));
			b.explosionParticulas = Obj("Explosion", (Transform)null, typeof(ParticleSystem));
		}
		static void Mates_Matematicas2c_Background(GameObject root) { Add(root, typeof(SpriteRenderer)); }
		static void Mates_Matematicas2c_Clouds(GameObject root)
		{
			var c = Get<MovingClouds>(Add(root, typeof(MovingClouds)));
			c.cloud1 = c.cloud2 = c.cloud1Night = c.cloud2Night = Obj("Cloud", (Transform)null, typeof(SpriteRenderer));
		}
		static void Mates_Matematicas2c_Seagull(GameObject root) { Add(root, typeof(SpriteRenderer), typeof(SeagullControllerMatematicas2c)); }

		// Matematicas3: the ball (thrown by a drag, resting until then) and a basket carrying an answer;
		// a ball falling through the basket's mouth (preCollider) scores on its bottom (answerballenter).
		static void Mates_Matematicas3_GEBall(GameObject root)
		{
			var ball = Get<BallControllerMatematicas3>(Add(root, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(TrailRenderer), typeof(BallControllerMatematicas3), typeof(TouchBallControllerMatematicas3)));
			root.transform.localScale = new Vector3(0.12f, 0.12f, 0.12f);
			ball.Estela = Get<TrailRenderer>(root);
			Get<TouchBallControllerMatematicas3>(root).ballControllerMatematicas3 = ball;
		}
		static void Mates_Matematicas3_Respawn(GameObject root) { Add(root, typeof(ParticleSystem)); }
		static void Mates_Matematicas3_Basket(GameObject root)
		{
			var basket = Get<BasketMoveControllerMatematicas3>(Add(root, typeof(TrailRenderer), typeof(BasketMoveControllerMatematicas3)));
			basket.Estela = Get<TrailRenderer>(root);
			Obj("answertext1", root, typeof(TextMesh));
			var enter = Obj("answerballenter", root, typeof(BoxCollider2D), typeof(AnswerControllerMatematicas3));
			Get<BoxCollider2D>(enter).size = new Vector2(8, 1);
			Get<BoxCollider2D>(enter).isTrigger = true;
			Obj("answerbackground", root, typeof(SpriteRenderer));
			var front = basket.SpriteFront = Obj("answerforeground", root, typeof(SpriteRenderer));
			Get<BoxCollider2D>(Obj("collider", front, typeof(BoxCollider2D))).isTrigger = true;
			var mouth = Obj("preCollider", front, typeof(BoxCollider2D));
			mouth.transform.position = new Vector3(0, 6, 0);
			Get<BoxCollider2D>(mouth).size = new Vector2(8, 1);
			Get<BoxCollider2D>(mouth).isTrigger = true;
		}

		// Matematicas3b: the slingshot (its base and the stone in the band take the pull), a duckling
		// carrying an answer, a light of the fair's frame.
		static void Mates_Matematicas3b_SlingShot(GameObject root)
		{
			var sling = Obj("GEBaseSlingShot", root, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(SlingShotControllerMatematicas3b));
			Get<Rigidbody2D>(sling).isKinematic = true;
			var s = Get<SlingShotControllerMatematicas3b>(sling);
			s.geStone = Obj("Stone", sling, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Rigidbody2D));
			Get<Rigidbody2D>(s.geStone).isKinematic = true;
			s.geStone.transform.localPosition = new Vector3(0, 1, 0);
			s.geTarget = Obj("Target", sling, typeof(SpriteRenderer));
		}
		static void Mates_Matematicas3b_Duckling(GameObject root)
		{
			Get<BoxCollider2D>(Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AnswerControllerMatematicas3b))).size = new Vector2(1.5f, 1);
			Obj("GEBase", root, typeof(SpriteRenderer));
			Obj("answertext", root, typeof(TextMesh), typeof(MeshRenderer), typeof(Reubicador));
		}
		static void Mates_Matematicas3b_Light(GameObject root) { Add(root, typeof(SpriteRenderer)); }

		// Matematicas4b: the kitchen (table of pizzas, Pizz'o'matic with its three lanes), a pizza of
		// portions, the delivery and cleaner robots, an ingredient.
		static void Mates_Matematicas4b_Kitchen(GameObject root)
		{
			var table = Obj("Table", root, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(TableControllerMatematicas4b));
			table.transform.position = new Vector3(-3, -1, 0);
			Get<BoxCollider2D>(table).size = new Vector2(5, 2);
			Get<BoxCollider2D>(table).isTrigger = true;
			// Kinematic from the start (its Start makes it so), or the first frame's fall would carry it off slowly.
			Get<Rigidbody2D>(table).isKinematic = true;
			var t = Get<TableControllerMatematicas4b>(table);
			t.positions = Enumerable.Range(0, 4).Select(i => { var p = Obj("Position" + i, table); p.transform.position = new Vector3(-4.5f + i, -1, 0); return p; }).ToArray();
			t.exitPosition = Obj("Exit", table);
			t.exitPosition.transform.position = new Vector3(-8, -1, 0);

			var machine = Get<PizzomaticControllerMatematicas4b>(Obj("Pizzomatic", root, typeof(PizzomaticControllerMatematicas4b)));
			machine.transform.position = new Vector3(0, 10, 0);
			machine.textMeshCurrentQuantity = new TextMesh[3];
			machine.textMeshGoalQuantity = new TextMesh[3];
			machine.foodGenerationPoints = new Transform[3];
			machine.carouselsList = new Transform[3];
			machine.holes = new HoleControllerMatematicas4b[3];
			for (int i = 0; i < 3; i++)
			{
				var monitor = Obj("Monitor" + i, machine.gameObject);
				machine.textMeshCurrentQuantity[i] = Get<TextMesh>(Obj("Current", monitor, typeof(TextMesh)));
				machine.textMeshGoalQuantity[i] = Get<TextMesh>(Obj("Goal", monitor, typeof(TextMesh)));
				machine.foodGenerationPoints[i] = Obj("Generation" + i, machine.gameObject).transform;
				machine.foodGenerationPoints[i].position = new Vector3(-6, 9 + i, 0);
				machine.carouselsList[i] = Obj("Conveyor" + i, machine.gameObject, typeof(ConveyorMatematicas4b)).transform;
				var hole = Obj("Hole" + i, machine.gameObject, typeof(BoxCollider2D), typeof(HoleControllerMatematicas4b));
				hole.transform.position = new Vector3(2, 9 + i, 0);
				Get<BoxCollider2D>(hole).isTrigger = true;
				// Lower than a lane, so an ingredient falls only into the hole of its own lane, not into the one beside it.
				Get<BoxCollider2D>(hole).size = new Vector2(1, 0.5f);
				Get<HoleControllerMatematicas4b>(hole).type = i;
				machine.holes[i] = Get<HoleControllerMatematicas4b>(hole);
			}
			machine.foodTemplates = new[] { "Wheat", "Meat", "Vegetables" }.Select((n, i) => Scenes.Asset("Mates/Matematicas4b/" + n)).ToArray();
			machine.fxError = Obj("FxError", machine.gameObject, typeof(ParticleSystem));
			Obj("Smoke", machine.fxError, typeof(ParticleSystem));
		}
		static void Matematicas4bIngredient(GameObject root, int type)
		{
			Get<IngredientControllerMatematicas4b>(Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(IngredientControllerMatematicas4b))).type = type;
			Get<Rigidbody2D>(root).isKinematic = true;
			Obj("Text", root, typeof(TextMesh));
		}
		static void Mates_Matematicas4b_Wheat(GameObject root) { Matematicas4bIngredient(root, 0); }
		static void Mates_Matematicas4b_Meat(GameObject root) { Matematicas4bIngredient(root, 1); }
		static void Mates_Matematicas4b_Vegetables(GameObject root) { Matematicas4bIngredient(root, 2); }
		static void Mates_Matematicas4b_Pizza(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(CircleCollider2D), typeof(PizzaControllerMatematicas4b), typeof(PizzaDragableMatematicas4b), typeof(Reubicador));
			Get<Rigidbody2D>(root).isKinematic = true;
			Get<PizzaControllerMatematicas4b>(root).pizzaPortions = Enumerable.Range(1, 4).Select(d => Obj("Portion" + d, (Transform)null, typeof(SpriteRenderer))).ToArray();
		}
		static void Mates_Matematicas4b_DeliveryBot(GameObject root)
		{
			Get<BoxCollider2D>(Add(root, typeof(BoxCollider2D), typeof(DeliveryBotControllerMatematicas4b))).isTrigger = true;
			Get<BoxCollider2D>(root).size = new Vector2(1.5f, 1.5f);
			Obj("Text", root, typeof(TextMesh));
			Get<DeliveryBotControllerMatematicas4b>(root).pizzaPosition = Obj("PizzaPosition", root).transform;
		}
		static void Mates_Matematicas4b_CleanerBot(GameObject root) { Add(root, typeof(CleanerBotControllerMatematicas4b)); }

		// Matematicas4c: a picture frame carrying a shape (front, border, back), the paint shot, Bolin.
		static void Mates_Matematicas4c_Picture(GameObject root)
		{
			var a = Get<AnswerControllerMatematicas4c>(Add(root, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AnswerControllerMatematicas4c)));
			Get<Rigidbody2D>(root).gravityScale = 0;
			Get<BoxCollider2D>(root).size = new Vector2(1.5f, 1.5f);
			// Made off the wall, as a picture waits between its trips beyond the screen's edge, until the level sends it along its row.
			root.transform.position = new Vector3(-20, 0, 0);
			a.sprRendererFront = Get<SpriteRenderer>(Obj("Front", root, typeof(SpriteRenderer)));
			a.sprRendererFrontBorder = Get<SpriteRenderer>(Obj("Border", root, typeof(SpriteRenderer)));
			a.sprRendererBack = Get<SpriteRenderer>(Obj("Back", root, typeof(SpriteRenderer)));
			a.myLisPicturesBorders = new System.Collections.Generic.List<Sprite> { new Sprite { name = "red" }, new Sprite { name = "green" }, new Sprite { name = "blue" } };
			a.gePointToEffects = Obj("Effects", root);
		}
		static void Mates_Matematicas4c_Shoot(GameObject root) { Add(root, typeof(SpriteRenderer)); }
		static void Mates_Matematicas4c_Bolin(GameObject root) { Add(root, typeof(SpriteRenderer)); }

		// Mates4: a chip carrying an answer (picked from the blackboard, carried by the machine's hook and
		// let into a hole of the robot's board), the board with its hole, the hook machine and its buttons.
		static void Mates_Mates4_Chip(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(ItemControllerMates4), typeof(AnswerControllerMates4));
			Get<Rigidbody2D>(root).isKinematic = true;
			// Its spring pulls it onto the finger (the engine sets a new joint's distance to the anchors' own, none).
			Get<SpringJoint2D>(root).distance = 0;
			Obj("Text", root, typeof(SpriteRenderer), typeof(TextMesh));
		}
		static void Mates_Mates4_Board(GameObject root)
		{
			Add(root, typeof(Animation), typeof(AddRigidBMates4));
			var hole = Obj("Trigger1", root, typeof(BoxCollider2D), typeof(BoardCablesControllerMates4));
			// Tall enough to take the hook's chip with the ads banner shown or not.
			hole.transform.position = new Vector3(2, 1, 0);
			Get<BoxCollider2D>(hole).isTrigger = true;
			Get<BoxCollider2D>(hole).size = new Vector2(1, 12);
			Obj("Hole", hole, typeof(SpriteRenderer));
			Get<BoardCablesControllerMates4>(hole).LuzEfecto = Get<LuzParpadeanteMates4>(Obj("LuzEfecto", root, typeof(SpriteRenderer), typeof(LuzParpadeanteMates4)));
		}
		static void Mates_Mates4_Hole(GameObject root) { Add(root, typeof(SpriteRenderer)); }
		static void Mates_Mates4_WordPosition(GameObject root) { Add(root, typeof(WordPositionMates4)); }
		static void Mates_Mates4_Machine(GameObject root)
		{
			var m = Get<MaquinaSeleccionMates4>(Add(root, typeof(MaquinaSeleccionMates4)));
			m.movingGancho = Obj("Gancho", root);
			m.movingGancho.transform.localPosition = new Vector3(0, 2, 0);
			m.markerChip = Obj("MarkerChip", m.movingGancho);
			m.electricEffect = Obj("Electric", root);
			m.controlsCanvasPrefab = Scenes.Asset("Mates/Mates4/Controls");
			// The hook starts with no chip.
			m.itemActual = None<ItemControllerMates4>();
		}
		static void Mates_Mates4_Controls(GameObject root)
		{
			Add(root, typeof(Canvas));
			Obj("BotonReset", root, typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Button));
			Obj("BotonColocar", root, typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Button));
		}
	}
}
