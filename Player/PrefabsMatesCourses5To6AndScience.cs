/*
 * Fills in the prefabs of the Matematicas5 to Matematicas6c games and of the science games. Each
 * method receives a root GameObject, adds components to it with Add, hangs named children under it
 * with Obj, and points the fields of the game's scripts at those children, at loaded sprites and
 * at other prefabs. Some prefabs reach others by Resources.Load paths, so the Matematicas5b ship
 * needs the move controls, shoot button and bullet built further down. SelfMovedBody is shared by
 * most bodies the scripts move themselves, and it needs the Rigidbody2D to be added before it is
 * called.
 */
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The prefabs of the maths games of courses 5 and 6 and of the science games.</summary>
	public static partial class Prefabs
	{
		// Matematicas5: a falling number, the ship with the collider that catches it, a cloud.
		static void Prefabs_Matematicas5_Answer(GameObject root)
		{
			// Kinematic, so gravity and collisions don't move the number. Its collider is a
			// trigger, so the ship's collider reports it rather than bouncing it away.
			Get<Rigidbody2D>(Add(root, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AnswerControllerMatematicas5))).isKinematic = true;
			Get<BoxCollider2D>(root).isTrigger = true;
			Obj("answertextMatematicas5", root, typeof(TextMesh));
		}
		static void Prefabs_Matematicas5_Ship(GameObject root)
		{
			Add(root, typeof(ShipControllerMatematicas5));
			// The catching collider sits on its own child, not on the root, and is a trigger like
			// the answer's.
			Get<BoxCollider2D>(Obj("GEShipCollider", root, typeof(BoxCollider2D))).isTrigger = true;
		}
		static void Prefabs_Matematicas5_Cloud(GameObject root) { Add(root, typeof(SpriteRenderer)); }

		// Matematicas5b: the ship with its motors, move and fire buttons and bullet; the answer enemies,
		// the star, the small enemies with their bullet, and a barrier of three pieces.
		static void Prefabs_Matematicas5b_Ship(GameObject root)
		{
			var ship = Get<ShipControllerMatematicas5b>(Add(root, typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(BoxCollider2D), typeof(ShipControllerMatematicas5b)));
			// Called after Add, because SelfMovedBody reads the Rigidbody2D that Add has just put
			// on the root.
			SelfMovedBody(root, true);
			ship.geCenterShip = Obj("GECenterShip", root);
			ship.geMotorLeft = Obj("GEMotorLeft", root, typeof(ParticleSystem), typeof(ShipMotorControllerMatematicas5b));
			ship.geMotorRight = Obj("GEMotorRight", root, typeof(ParticleSystem), typeof(ShipMotorControllerMatematicas5b));
			// These paths name the prefabs built by Prefabs_Matematicas5b_MoveControls,
			// ShootButton and GEShipBulletMatematicas5b below. Resources.Load gives null if a
			// prefab is missing from a Resources folder under that path.
			ship.geMoveControllerShip = Resources.Load<GameObject>("Prefabs/Matematicas5b/MoveControls");
			ship.geShoot = Resources.Load<GameObject>("Prefabs/Matematicas5b/ShootButton");
			ship.geBullet = Resources.Load<GameObject>("Prefabs/Matematicas5b/GEShipBulletMatematicas5b");
			ship.MaxVelocity = 5;
			ship.Aceleration = 5;
		}
		static void Prefabs_Matematicas5b_MoveControls(GameObject root)
		{
			// Builds two mirrored buttons. The Left one sits at local x 0 and the Right one 1.5 to
			// its right, and conrolLeft is true only for the Left one.
			foreach (string side in new[] { "Left", "Right" })
			{
				var button = Obj("GEShipControl" + side + "Matematicas5b", root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ShipMoveControllerMatematicas5b));
				SelfMovedBody(button, true);
				button.transform.localPosition = new Vector3(side == "Left" ? 0 : 1.5f, 0, 0);
				Get<ShipMoveControllerMatematicas5b>(button).conrolLeft = side == "Left";
			}
		}
		static void Prefabs_Matematicas5b_ShootButton(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ShipShootControllerMatematicas5b));
			SelfMovedBody(root, true);
		}
		/// <summary>
		/// Only the ship's bullet has its gravity turned off. The mini-enemy's bullet keeps the
		/// default gravity scale of 1, so it is pulled down as it flies.
		/// </summary>
		static void Prefabs_Matematicas5b_GEShipBulletMatematicas5b(GameObject root) { Matematicas5bBullet(root); Get<Rigidbody2D>(root).gravityScale = 0; }
		static void Prefabs_Matematicas5b_GEMiniEnemyBulletMatematicas5b(GameObject root) { Matematicas5bBullet(root); }
		static void Matematicas5bBullet(GameObject root)
		{
			Add(root, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(ShipBulletControllerMatematicas5b));
			Get<BoxCollider2D>(root).isTrigger = true;
			Get<BoxCollider2D>(root).size = new Vector2(0.2f, 0.4f);
		}
		static void Prefabs_Matematicas5b_Enemy(GameObject root)
		{
			// The Star is built the same way but gets no answer text.
			Matematicas5bEnemy(root, typeof(EnemyControllerMatematicas5b));
			Obj("answertext", root, typeof(TextMesh));
		}
		static void Prefabs_Matematicas5b_Star(GameObject root) { Matematicas5bEnemy(root, typeof(EnemyControllerMatematicas5b)); }
		static void Prefabs_Matematicas5b_MiniEnemy(GameObject root) { Matematicas5bEnemy(root, typeof(MiniEnemyControllerMatematicas5b)); }
		static void Matematicas5bEnemy(GameObject root, System.Type script)
		{
			var enemy = Get<MiniEnemyControllerMatematicas5b>(Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), script));
			Get<SpriteRenderer>(root).sprite = Resources.Load<Sprite>("Sprites/enemy");
			// One life. sprites[0] is the same enemy sprite the renderer starts with, and
			// sprites[1] is the strong enemy.
			enemy.lifes = 1;
			enemy.sprites = new[] { Resources.Load<Sprite>("Sprites/enemy"), Resources.Load<Sprite>("Sprites/strongEnemy") };
			enemy.geBulletMiniEnemy = Resources.Load<GameObject>("Prefabs/Matematicas5b/GEMiniEnemyBulletMatematicas5b");
		}
		static void Prefabs_Matematicas5b_Block(GameObject root)
		{
			for (int i = 0; i < 3; i++)
			{
				var piece = Obj("Piece" + i, root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(BlockControllerMatematicas5b));
				// The x positions are i*0.5-0.5, so -0.5, 0 and 0.5. Each piece is 0.5 wide, so
				// the three lie edge to edge, 1.5 wide in all and centred on the root.
				piece.transform.localPosition = new Vector3(i * 0.5f - 0.5f, 0, 0);
				Get<BoxCollider2D>(piece).size = new Vector2(0.5f, 0.3f);
			}
		}

		/// <summary>A body the code moves itself, out of gravity's pull.</summary>
		static void SelfMovedBody(GameObject g, bool kinematic)
		{
			// A zero gravity scale matters for the non-kinematic bodies, such as the Matematicas6
			// bullet. A kinematic body isn't pulled by gravity anyway.
			Get<Rigidbody2D>(g).gravityScale = 0;
			Get<Rigidbody2D>(g).isKinematic = kinematic;
		}

		// Matematicas5c: the meadow (its background sprite sets the camera) with six house markers, and a
		// creature in its house with the three objects it may hold and their label.
		static void Prefabs_Matematicas5c_Level(GameObject root)
		{
			Get<SpriteRenderer>(Obj("Fondo", root, typeof(SpriteRenderer))).sprite = Scenes.Background16By9();
			var markers = Obj("MarkersHouses", root);
			// x is i%3*4-4 and y is i/3*2.5+0.5. Markers 0 to 2 sit at x -4, 0, 4 with y 0.5, and
			// markers 3 to 5 sit at the same x with y 3, giving two rows of three.
			for (int i = 0; i < 6; i++) Obj("Marker" + i, markers).transform.position = new Vector3(i % 3 * 4 - 4, i / 3 * 2.5f + 0.5f, 0);
		}
		static void Prefabs_Matematicas5c_Topito(GameObject root)
		{
			var topito = Get<TopitoControllerMatematicas5c>(Add(root, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(TopitoControllerMatematicas5c)));
			SelfMovedBody(root, true);
			Get<BoxCollider2D>(root).size = new Vector2(2, 2);
			// A single sprite, so the list offers no choice.
			topito.spriteList = new[] { Resources.Load<Sprite>("Sprites/topito") };
			topito.content = Obj("content", root);
			// The capacity, weight, distance and text objects all hang under content, while the
			// creature's sprite and house hang on the root.
			topito.capacity = Obj("capacity", topito.content, typeof(SpriteRenderer), typeof(Reubicador));
			topito.weight = Obj("weight", topito.content, typeof(SpriteRenderer), typeof(Reubicador));
			topito.distance = Obj("distance", topito.content, typeof(SpriteRenderer), typeof(Reubicador));
			topito.text = Get<TextMesh>(Obj("text", topito.content, typeof(TextMesh), typeof(MeshRenderer), typeof(Reubicador)));
			topito.sprite = Obj("sprite", root, typeof(SpriteRenderer));
			topito.house = Obj("house", root, typeof(HouseControllerMatematicas5c));
			Get<HouseControllerMatematicas5c>(topito.house).front = Obj("front", topito.house, typeof(SpriteRenderer));
			Get<HouseControllerMatematicas5c>(topito.house).back = Obj("back", topito.house, typeof(SpriteRenderer));
		}

		// Matematicas6: the ship that gravity pulls down, its jump and fire buttons and bullet, a wave
		// that carries the bubbles (a bubble: its value, its power and a second factor), an asteroid.
		static void Prefabs_Matematicas6_NaveMatematicas6(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(NaveControllerMatematicas6));
			// The ship isn't kinematic, so gravity at 0.3 of its usual pull drags it down and
			// forces can push it up.
			Get<Rigidbody2D>(root).gravityScale = 0.3f;
			// As wide as its collider: a shot starts past its nose.
			Get<SpriteRenderer>(root).sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
		}
		static void Prefabs_Matematicas6_JumpButton(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(JumpControllerMatematicas6));
			SelfMovedBody(root, true);
			// The jump force points straight up, 150 in y and nothing in x.
			Get<JumpControllerMatematicas6>(root).jumpForce = new Vector2(0, 150);
			Get<JumpControllerMatematicas6>(root).VariacionFuerza = 1;
		}
		static void Prefabs_Matematicas6_ShootButton(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ShootControllerMatematicas6));
			SelfMovedBody(root, true);
			// Names the prefab built by Prefabs_Matematicas6_BulletMatematicas6.
			Get<ShootControllerMatematicas6>(root).bullet = Resources.Load<GameObject>("Prefabs/Matematicas6/BulletMatematicas6");
		}
		static void Prefabs_Matematicas6_BulletMatematicas6(GameObject root)
		{
			Add(root, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(bulletControllerMatematicas6));
			// A dynamic body, so forces act on it, but with no gravity, so it does not drop along
			// its flight.
			SelfMovedBody(root, false);
			Get<BoxCollider2D>(root).size = new Vector2(0.3f, 0.3f);
			Get<bulletControllerMatematicas6>(root).force = new Vector2(300, 0);
			Get<bulletControllerMatematicas6>(root).damage = 1;
		}
		static void Prefabs_Matematicas6_BlockAnswers(GameObject root)
		{
			// The wave is kinematic and has no collider of its own; the bubbles carry their own
			// triggers.
			Add(root, typeof(Rigidbody2D), typeof(SpeedControllerMatematicas6));
			SelfMovedBody(root, true);
		}
		static void Prefabs_Matematicas6_Bubble(GameObject root)
		{
			var bubble = Get<BubbleControllerMatematicas6>(Add(root, typeof(CircleCollider2D), typeof(BubbleControllerMatematicas6)));
			Get<CircleCollider2D>(root).isTrigger = true;
			GameObject Part(string name, GameObject parent)
			{
				var part = Obj(name, parent, typeof(SpriteRenderer));
				// A blank 200 by 200 texture at the default 100 pixels per unit gives a 2 by 2
				// unit sprite with its pivot at the centre.
				Get<SpriteRenderer>(part).sprite = Sprite.Create(new Texture2D(200, 200), new Rect(0, 0, 200, 200), new Vector2(0.5f, 0.5f));
				return part;
			}
			GameObject Value(string name, GameObject parent) { return Obj(name, parent, typeof(TextMesh), typeof(MeshRenderer)); }
			// A bubble has a main part with its value and a BubblePotencia part with its power.
			// subBubble repeats the same pair (main and BubblePotencia2) and adds an operator
			// object.
			bubble.valueObject = Value("value", Part("main", root));
			// BubblePotencia is assigned inside the argument, so it already holds the new part
			// before Value hangs the power text on it.
			bubble.valueObject2 = Value("power", bubble.BubblePotencia = Part("BubblePotencia", root));
			bubble.subBubble = Obj("subBubble", root);
			bubble.valueSubObject = Value("value", Part("main", bubble.subBubble));
			bubble.valueSubObject2 = Value("power", bubble.BubblePotencia2 = Part("BubblePotencia2", bubble.subBubble));
			bubble.GEOperator = Obj("operator", bubble.subBubble);
		}
		static void Prefabs_Matematicas6_GEAsteroid(GameObject root)
		{
			Add(root, typeof(Rigidbody2D), typeof(SpeedControllerMatematicas6));
			SelfMovedBody(root, true);
			// The outer root is only the kinematic mover. The inner child carries the sprite, the
			// trigger collider and the asteroid script, which reaches back to the root through
			// GEAsteroid.
			var asteroid = Obj("AsteroidMatematicas6", root, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(AsteroidControllerMatematicas6));
			SelfMovedBody(asteroid, true);
			Get<CircleCollider2D>(asteroid).isTrigger = true;
			Get<AsteroidControllerMatematicas6>(asteroid).sprites = new[] { Resources.Load<Sprite>("Sprites/asteroid") };
			Get<AsteroidControllerMatematicas6>(asteroid).GEAsteroid = root;
			Get<AsteroidControllerMatematicas6>(asteroid).lifes = 2;
		}

		// Matematicas6b: the car (body, brake and turn lights), the steering wheel, an answer gate.
		static void Prefabs_Matematicas6b_Car(GameObject root)
		{
			// The car uses 3D physics components, not 2D. 2D and 3D physics never interact, so the
			// goal also uses a 3D BoxCollider for the two to meet.
			var car = Get<CarControllerMatematicas6b>(Add(root, typeof(BoxCollider), typeof(Rigidbody), typeof(Animator), typeof(CarControllerMatematicas6b)));
			Get<Rigidbody>(root).isKinematic = true;
			Get<BoxCollider>(root).size = new Vector3(1, 1.5f, 1);
			car.bodywork = Obj("bodywork", root, typeof(SpriteRenderer));
			car.breakLights = Obj("breakLights", root, typeof(SpriteRenderer));
			car.leftLight = Obj("leftLight", root, typeof(SpriteRenderer));
			car.rightLight = Obj("rightLight", root, typeof(SpriteRenderer));
		}
		static void Prefabs_Matematicas6b_SteeringWheel(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(SteeringWheelMatematicas6b));
			SelfMovedBody(root, true);
		}
		static void Prefabs_Matematicas6b_Goal(GameObject root)
		{
			Add(root, typeof(BoxCollider));
			Get<BoxCollider>(root).isTrigger = true;
			// A trigger 3 wide and 0.5 deep across the road, with its answer text as a child.
			Get<BoxCollider>(root).size = new Vector3(3, 0.5f, 1);
			Obj("text", root, typeof(TextMesh));
		}

		// Matematicas6c: the claw with a figure of 3, 4 or 5 sides hanging from its point by its distance
		// joint (let go, it falls) and its shadow; a container with its lit bulb, its label and the box
		// the figure falls into; a button.
		static void Prefabs_Matematicas6c_Geometric0(GameObject root) { Matematicas6cGeometric(root); }
		/// <summary>
		/// Geometric0, Geometric1 and Geometric2 are built exactly alike.
		/// </summary>
		static void Prefabs_Matematicas6c_Geometric1(GameObject root) { Matematicas6cGeometric(root); }
		static void Prefabs_Matematicas6c_Geometric2(GameObject root) { Matematicas6cGeometric(root); }
		static void Matematicas6cGeometric(GameObject root)
		{
			var claw = Get<GeometricControllerMatematicas6c>(Add(root, typeof(GeometricControllerMatematicas6c)));
			// The point is kinematic, so it stays where the claw puts it. The figure is a dynamic
			// body 1 unit below it.
			var point = Obj("point", root, typeof(Rigidbody2D));
			SelfMovedBody(point, true);
			claw.point = point.transform;
			claw.geFigure = Obj("figure", point, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(DistanceJoint2D), typeof(HingeJoint2D), typeof(Reubicador), typeof(FigureControllerMatematicas6c));
			claw.geFigure.transform.localPosition = new Vector3(0, -1, 0);
			Get<FigureControllerMatematicas6c>(claw.geFigure).distJoin = Get<DistanceJoint2D>(claw.geFigure);
			// The distance joint ties the figure to the point and keeps it hanging there. Without
			// the joint, its default gravity would make it fall.
			Get<DistanceJoint2D>(claw.geFigure).connectedBody = Get<Rigidbody2D>(point);
			claw.geShadow = Obj("shadow", root, typeof(SpriteRenderer));
		}
		static void Prefabs_Matematicas6c_Container(GameObject root)
		{
			// The root's outline collider is a PolygonCollider2D with no points set here.
			var container = Get<ContainerControllerMatematicas6c>(Add(root, typeof(PolygonCollider2D), typeof(ContainerControllerMatematicas6c)));
			container.grStrContainer = Obj("StrContainer", root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Reubicador));
			container.bulb = Obj("bulb", root, typeof(SpriteRenderer));
			container.geText = Obj("text", root, typeof(TextMesh), typeof(MeshRenderer), typeof(BoxCollider2D), typeof(Reubicador));
			// A 2 by 1 box around the label.
			Get<BoxCollider2D>(container.geText).size = new Vector2(2, 1);
			Get<BoxCollider2D>(container.geText).isTrigger = true; // only the size its text is wrapped to
			container.geStrFigure = Obj("figure", root, typeof(SpriteRenderer), typeof(Reubicador));
		}
		static void Prefabs_Matematicas6c_Button(GameObject root)
		{
			// No script is added, only a sprite and a kinematic, gravity-free body with a box
			// collider.
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D));
			SelfMovedBody(root, true);
		}

		// Science1a: the patient (one body, hair, face, trousers and shirt to choose from, and the body
		// parts the questions of each type ask for, hidden until shown), the stethoscope, the X-ray panel.
		static void Prefabs_Science1a_Person(GameObject root)
		{
			var person = Get<PersonControllerScience1a>(Add(root, typeof(PersonControllerScience1a)));
			GameObject SpritePart(string name) { return Obj(name, root, typeof(SpriteRenderer)); }
			person.GEBody = SpritePart("body");
			// The body colour list has one entry, white. The other four fields share one and the
			// same list instance holding black, so a change through any of them shows in all four.
			person.ListColorBody = new System.Collections.Generic.List<Color> { Color.white };
			person.ListColorEyes = person.ListColorHair = person.ListColorTrousers = person.ListColorShirts = new System.Collections.Generic.List<Color> { Color.black };
			// Each choice list holds a single child, so every patient is built with the same hair,
			// tail, trousers, shirt and face.
			person.ListHair = new System.Collections.Generic.List<GameObject> { SpritePart("hair") };
			person.ListTailHair = new System.Collections.Generic.List<GameObject> { SpritePart("tail") };
			person.ListTrousers = new System.Collections.Generic.List<GameObject> { SpritePart("trousers") };
			person.ListShirts = new System.Collections.Generic.List<GameObject> { SpritePart("shirt") };
			person.ListFace = new System.Collections.Generic.List<Face> { new Face { GEHappy = SpritePart("happy"), GEUnhappy = SpritePart("unhappy"), GEBrow = SpritePart("brow"), GEEyes = SpritePart("eyes") } };
			System.Collections.Generic.List<GameObject> Parts(params int[] ids)
			{
				var parts = new System.Collections.Generic.List<GameObject>();
				for (int i = 0; i < ids.Length; i++)
				{
					// Each part is named after its answer id. Parts are laid out 1.2 apart from x
					// -3, so the seven parts of type 1 reach from -3 to 4.2.
					var part = Obj("part" + ids[i], root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AnswerLevelScience1a));
					part.transform.localPosition = new Vector3(i * 1.2f - 3, 0, 0);
					Get<BoxCollider2D>(part).isTrigger = true; // found only by the stethoscope's OverlapPoint
					Get<AnswerLevelScience1a>(part).idAnswer = ids[i];
					// Hidden at build time, so a part appears only once something activates it.
					part.SetActive(false);
					parts.Add(part);
				}
				return parts;
			}
			// The answer ids of each question type. An id appears in one list only, and the four
			// lists hold 7, 5, 4 and 6 parts.
			person.listType1 = Parts(2, 3, 5, 8, 10, 14, 15);
			person.listType2 = Parts(25, 26, 27, 28, 29);
			person.listType3 = Parts(4, 6, 19, 21);
			person.listType4 = Parts(7, 16, 17, 18, 20, 22);
		}
		static void Prefabs_Science1a_Stethoscope(GameObject root)
		{
			// Kinematic and gravity-free, like the other bodies moved by their own scripts, with a
			// circle collider.
			Add(root, typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(CircleCollider2D), typeof(StethoscopeControllerScience1a), typeof(DragableScience1a));
			SelfMovedBody(root, true);
		}
		static void Prefabs_Science1a_PanelXRays(GameObject root)
		{
			// Three blank X-ray slots, all at the panel's origin.
			for (int i = 0; i < 3; i++) Obj("xray" + i, root, typeof(SpriteRenderer));
		}

		// Science1c and Science2a: an answer to touch (a body for the touch to find), its text on it.
		static void Prefabs_Science_Answer(GameObject root)
		{
			// The TextMesh goes on the root itself, so the text sits on the same object as its 3
			// by 1 collider.
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(TextMesh));
			SelfMovedBody(root, true);
			Get<BoxCollider2D>(root).size = new Vector2(3, 1);
		}
	}
}
