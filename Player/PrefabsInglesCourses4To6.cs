/*
 * Builds the English games of courses 4 to 6 by filling each given root object with components,
 * child objects and blank sprites, then pointing controller fields at those children or at other
 * prefabs loaded by resource path. Each Prefabs_<folder>_<name> method fills one root. The path of
 * every prefab loaded here, such as "Prefabs/Ingles/TextoEfimero" or "Prefabs/Ingles5b/Asteroid",
 * has the same folder and name as one of these methods. WithSprite, SpriteChild, NamedSprites,
 * Floating and Map5 do the shared work. Each builder must add a component before it reads or
 * configures it through Get.
 */
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The prefabs of the English games of courses 4 to 6 (and the pieces they share under Prefabs/Ingles).</summary>
	public static partial class Prefabs
	{
		/// <summary>
		/// Obj makes the child and passes on the components; WithSprite then adds the
		/// SpriteRenderer and hands the child back. Callers can therefore position it or Get from
		/// it in the same expression.
		/// </summary>
		static GameObject SpriteChild(string name, GameObject parent, params object[] components) { return WithSprite(Obj(name, parent, components)); }
		/// <summary>A sprite on the object (blank art of 64 pixels), for what the code sizes or colours.</summary>
		static GameObject WithSprite(GameObject g)
		{
			// Each call makes a new sprite, so no two renderers share one sprite object.
			var s = Sprite.Create(null, new Rect(0, 0, 64, 64), new Vector2(32, 32));
			// The sprite takes the object's name, so SpriteChild("Ovni", root) gives a sprite
			// named Ovni.
			s.name = g.name;
			// Add's result is the object itself, which is why GetComponent can follow it straight
			// away.
			Add(g, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = s;
			// Returning the same object lets calls nest, as in Floating(WithSprite(root)).
			return g;
		}

		// ---- shared ----
		/// <summary>An effect the game itself removes (the framework's effect goes by itself when its particles are done).</summary>
		static void Prefabs_Ingles_Effect(GameObject root) { Add(root, typeof(ParticleSystem)); }
		/// <summary>
		/// Three other builders load this prefab: the hens, the Ingles5c Bolin and the Ingles6b
		/// border.
		/// </summary>
		static void Prefabs_Ingles_TextoEfimero(GameObject root)
		{
			// Add returns the object, and Get then reads the newly added TextoEfimero from it.
			var t = Get<TextoEfimero>(Add(root, typeof(TextoEfimero)));
			t.TextGO = Obj("Text", root, typeof(TextMesh), typeof(MeshRenderer));
			t.Fondo = SpriteChild("Fondo", root);
			// limitsText gets only a MeshRenderer, with no TextMesh.
			t.limitsText = Obj("limitsText", root, typeof(MeshRenderer));
		}

		// ---- Ingles4 ----
		static void Prefabs_Ingles4_GEOvni(GameObject root)
		{
			SpriteChild("Ovni", root);
			// The collider, body and controller go on the root, not on the Ovni sprite child.
			var o = Get<OvniControllerIngles4>(Add(root, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(OvniControllerIngles4)));
			// The body must already exist here. A kinematic body is not moved by gravity or
			// forces.
			Get<Rigidbody2D>(root).isKinematic = true;
			// GELaser holds the child object, not its renderer.
			o.GELaser = SpriteChild("GELaser", root);
		}
		static void Prefabs_Ingles4_GEGroupChikens(GameObject root)
		{
			// Four hens are placed by world position at x = -3 + 2.5i: -3, -0.5, 2 and 4.5, all at
			// y -4. This placement ignores where the root sits.
			for (int i = 0; i < 4; i++)
			{
				var c = SpriteChild("GEChiken" + i, root, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ChikenControllerIngles4));
				c.transform.position = new Vector3(-3 + 2.5f * i, -4, 0);
				// The hens keep dynamic bodies but do not fall.
				Get<Rigidbody2D>(c).gravityScale = 0;
				Obj("GEChikenBody", c, typeof(Animation));
				// All four hens point at the same loaded TextoEfimero prefab.
				Get<ChikenControllerIngles4>(c).TextoEfimeroGO = Resources.Load<GameObject>("Prefabs/Ingles/TextoEfimero");
			}
		}
		/// <summary>
		/// Fondo is a sprite child, and the floating egg's controller keeps it.
		/// </summary>
		static void Prefabs_Ingles4_HuevoFlotante(GameObject root) { Get<HuevoSeleccionadoIngles4>(Add(root, typeof(HuevoSeleccionadoIngles4))).Fondo = SpriteChild("Fondo", root); }
		static void Prefabs_Ingles4_TextOverEgg(GameObject root) { Add(root, typeof(MeshRenderer), typeof(TextMesh), typeof(BigWordControllerIngles4)); }
		static void Prefabs_Ingles4_GEBulletIngles4(GameObject root)
		{
			SpriteChild("Egg", root);
			// The egg body's settings are made after this line, once Add has created the
			// Rigidbody2D.
			Get<BulletIngles4>(Add(root, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(BulletIngles4))).levelControllerIngles4 = None<LevelControllerIngles4>();
			// A light egg that flies straight where the hen shoots it.
			Get<Rigidbody2D>(root).mass = 0.05f; Get<Rigidbody2D>(root).gravityScale = 0;
		}
		static void Prefabs_Ingles4_Arrow(GameObject root)
		{
			// TopArrow sits one unit above BottomArrow, which stays at the root's origin.
			Obj("TopArrow", root).transform.localPosition = new Vector3(0, 1, 0);
			Obj("BottomArrow", root);
		}

		// ---- Ingles4b ----
		static void Prefabs_Ingles4b_Ship(GameObject root)
		{
			SpriteChild("Ship", root);
			Add(root, typeof(ClickShipMoveControllerIngles4b));
			// The ship's only collider is on this head child, 0.4 units above the ship's centre.
			Obj("GEShipHead", root, typeof(BoxCollider2D)).transform.localPosition = new Vector3(0, 0.4f, 0);
		}
		static void Prefabs_Ingles4b_Answer(GameObject root)
		{
			// All six components go in with one call, so the Get calls that follow find each of
			// them.
			Add(root, typeof(MeshRenderer), typeof(TextMesh), typeof(Rigidbody2D), typeof(Reubicador), typeof(AnswerControllerIngles4b), typeof(BubblesIngles4b));
			var a = Get<AnswerControllerIngles4b>(root);
			Obj("Shadow", root, typeof(MeshRenderer));
			a.lvl = None<LevelControllerIngles4b>();
			// Parachutes are parented to the answer itself.
			a.parachutesParent = root.transform;
			// This path matches the Prefabs_Ingles4b_Parachute builder, which gives that prefab
			// only a sprite.
			a.geParachute = Resources.Load<GameObject>("Prefabs/Ingles4b/Parachute");
			a.geWings = Scenes.Asset("Prefabs/Ingles/Effect");
			// A chained assignment gives all three effect fields the same asset, which is also the
			// asset of the bubble below.
			a.geEffectExplosion = a.geEffectExplosionWater = a.geEffectWordInWater = Scenes.Asset("Prefabs/Games/Effect");
			Get<BubblesIngles4b>(root).geBubble = Scenes.Asset("Prefabs/Games/Effect");
		}
		static void Prefabs_Ingles4b_Parachute(GameObject root) { WithSprite(root); }
		static void Prefabs_Ingles4b_Cloud(GameObject root) { WithSprite(root); }

		// ---- Ingles4c ----
		static void Prefabs_Ingles4c_Level(GameObject root) { }
		/// <summary>
		/// Each call returns the root, so GetComponent reaches the body that Add has just added and
		/// makes it kinematic.
		/// </summary>
		static void Prefabs_Ingles4c_Bolin(GameObject root) { Add(WithSprite(root), typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(BolinControllerIngles4c)).GetComponent<Rigidbody2D>().isKinematic = true; }
		static void Prefabs_Ingles4c_InitBurrow(GameObject root) { WithSprite(root); }
		static void Prefabs_Ingles4c_Burrows(GameObject root)
		{
			// Four burrows are placed relative to the root at x = -4.5 + 3i: -4.5, -1.5, 1.5 and
			// 4.5, all at y 1.
			for (int i = 0; i < 4; i++)
			{
				var b = SpriteChild("Burrow" + i, root, typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(BurrowControllerIngles4c));
				Get<Rigidbody2D>(b).isKinematic = true;
				b.transform.localPosition = new Vector3(-4.5f + 3 * i, 1, 0);
				// The field gets the TextMesh component of the TextAnswer child, not the child
				// object.
				Get<BurrowControllerIngles4c>(b).textAnswer = Get<TextMesh>(Obj("TextAnswer", b, typeof(TextMesh)));
			}
		}

		// ---- Ingles5b ----
		static Sprite[] NamedSprites(int n)
		{
			// For n = 2 this gives sprite0 and sprite1. For n = 0 it gives an empty array. A
			// negative n throws when the array is created.
			var s = new Sprite[n];
			for (int i = 0; i < n; i++) { s[i] = Sprite.Create(null, new Rect(0, 0, 64, 64), new Vector2(32, 32)); s[i].name = "sprite" + i; }
			return s;
		}
		/// <summary>A body floating in space (no gravity there).</summary>
		static GameObject Floating(GameObject g) { Add(g, typeof(Rigidbody2D)).GetComponent<Rigidbody2D>().gravityScale = 0; return g; }
		/// <summary>
		/// The level holds only a Background sprite child.
		/// </summary>
		static void Prefabs_Ingles5b_Level(GameObject root) { SpriteChild("Background", root); }
		static void Prefabs_Ingles5b_Planet(GameObject root) { WithSprite(root); }
		static void Prefabs_Ingles5b_SpaceShip(GameObject root)
		{
			// Floating has already added the Rigidbody2D, so the Add that follows leaves it out.
			Floating(WithSprite(root));
			Add(root, typeof(BoxCollider2D), typeof(SpaceShipControllerIngles5b), typeof(SpaceShipDragableIngles5b));
			// As a trigger, the ship reports overlaps instead of bouncing off them.
			Get<BoxCollider2D>(root).isTrigger = true;
			var ship = Get<SpaceShipControllerIngles5b>(root);
			ship.spaceShips = NamedSprites(2);
			ship.explosionParticles = Obj("Explosion", root, typeof(ParticleSystem));
			ship.coolExplossion = Obj("CoolExplosion", root, typeof(ParticleSystem));
			// The Motor particle child is shared by the ship controller and the drag script.
			ship.motorParticles = Get<SpaceShipDragableIngles5b>(root).motorParticles = Obj("Motor", root, typeof(ParticleSystem));
		}
		static void Prefabs_Ingles5b_AsteroidManager(GameObject root)
		{
			var m = Get<AsteroidManagerIngles5b>(Add(root, typeof(AsteroidManagerIngles5b)));
			// The template is loaded by path, and its builder gives it a floating sprite, a circle
			// collider and an asteroid controller.
			m.asteroidTemplate = Resources.Load<GameObject>("Prefabs/Ingles5b/Asteroid");
			// These two sprites are the textures the manager picks asteroid looks from.
			m.asteroidTextures = NamedSprites(2);
		}
		static void Prefabs_Ingles5b_Asteroid(GameObject root) { Add(Floating(WithSprite(root)), typeof(CircleCollider2D), typeof(AsteroidControllerIngles5b)); }
		static void Prefabs_Ingles5b_AnswerManager(GameObject root) { Get<AnswerManagerIngles5b>(Add(root, typeof(AnswerManagerIngles5b))).answerTemplate = Resources.Load<GameObject>("Prefabs/Ingles5b/Answer"); }
		static void Prefabs_Ingles5b_Answer(GameObject root)
		{
			// The answer gets the same body as an asteroid, plus a Board sprite child that carries
			// the Text child.
			Add(Floating(WithSprite(root)), typeof(CircleCollider2D), typeof(AsteroidControllerIngles5b));
			Obj("Text", SpriteChild("Board", root), typeof(TextMesh));
		}

		// ---- Ingles5c ----
		static void Prefabs_Ingles5c_WallIntro(GameObject root) { WithSprite(root); }
		static void Prefabs_Ingles5c_Wall(GameObject root)
		{
			WithSprite(root);
			var windows = Obj("Windows", root);
			// Eight windows sit at x = -4.2 + 1.2i, from -4.2 to 4.2, evenly around the wall's
			// centre.
			for (int i = 0; i < 8; i++) Obj("Window" + i, windows, typeof(Animator)).transform.localPosition = new Vector3(-4.2f + 1.2f * i, 0, 0);
		}
		static void Prefabs_Ingles5c_Hose(GameObject root)
		{
			var hose = Get<HoseController>(Add(root, typeof(HoseController)));
			// The hose and liquid are children of the root, assigned to fields.
			hose.geInstantiatedManguera = Obj("Manguera", root);
			hose.geInstantitedLiquid = Obj("Liquid", root, typeof(ParticleSystem));
			// The splash prefab has a ParticleEmitter and nothing else.
			hose.geEfectoSalpicadura = Resources.Load<GameObject>("Prefabs/Ingles5c/Splash");
		}
		static void Prefabs_Ingles5c_Splash(GameObject root) { Add(root, typeof(ParticleEmitter)); }
		static void Prefabs_Ingles5c_Bolin(GameObject root)
		{
			// Bolin is a child of the root, and WithSprite puts the sprite on that child.
			var bolin = WithSprite(Obj("Bolin", root, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(Animator), typeof(AnswerControllerIngles5c)));
			Get<Rigidbody2D>(bolin).isKinematic = true;
			var answer = Get<AnswerControllerIngles5c>(bolin);
			// This appends one blank sprite to the controller's list instead of replacing the
			// list.
			answer.bolinSprites.Add(NamedSprites(1)[0]);
			answer.GETextoEfimero = Resources.Load<GameObject>("Prefabs/Ingles/TextoEfimero");
			answer.level = None<LevelControllerIngles5c>();
		}
		/// <summary>A fire in a window: its flames grow from nothing.</summary>
		static void Prefabs_Ingles5c_Fire(GameObject root)
		{
			Add(root, typeof(FireControllerIngles5c));
			// Two flame children with Animators start white at alpha 0, so they are invisible.
			for (int i = 0; i < 2; i++) Get<SpriteRenderer>(SpriteChild("Flame" + i, root, typeof(Animator))).color = new Color(1, 1, 1, 0);
		}

		// ---- Ingles6 ----
		static void Prefabs_Ingles6_Snake(GameObject root)
		{
			var snake = Get<ControllerSnakeIngles6>(Add(root, typeof(ControllerSnakeIngles6)));
			// Both the GroupWords and Cube prefabs are loaded by path. GroupWords has an empty
			// builder.
			snake.GroupWordsIngles6 = Resources.Load<GameObject>("Prefabs/Ingles6/GroupWords");
			snake.geAnswerLevel1 = Resources.Load<GameObject>("Prefabs/Ingles6/Cube");
			// This gives three letter sprites, named sprite0 to sprite2.
			snake.letrisSprite = NamedSprites(3);
			snake.EfectoEstrellaPrefab = Scenes.Asset("Prefabs/Ingles/Effect");
		}
		static void Prefabs_Ingles6_GroupWords(GameObject root) { }
		/// <summary>A ball of the snake (the head too): the others pass through it, and it tells the head when touched.</summary>
		static void Prefabs_Ingles6_Cube(GameObject root)
		{
			// Floating supplies the Rigidbody2D that is made kinematic below. Together with the
			// trigger collider, this lets balls overlap without pushing.
			Add(Floating(WithSprite(root)), typeof(CircleCollider2D));
			Get<CircleCollider2D>(root).isTrigger = true;
			Get<Rigidbody2D>(root).isKinematic = true;
			// The Sprite child carries no components.
			Obj("Sprite", root);
		}
		static void Prefabs_Ingles6_Satelite(GameObject root)
		{
			Add(Floating(WithSprite(root)), typeof(CircleCollider2D), typeof(SateliteControllerIngles6));
			Get<SateliteControllerIngles6>(root).lvl = None<LevelControllerIngles6>();
			// The answer's text is on the child named answertext.
			Obj("answertext", root, typeof(TextMesh));
		}
		static void Prefabs_Ingles6_PopupStar(GameObject root) { Get<PopupStarControllerIngles6>(Add(WithSprite(root), typeof(PopupStarControllerIngles6))).Text = Get<TextMesh>(Obj("Text", root, typeof(TextMesh))); }

		// ---- Ingles6b ----
		static void Prefabs_Ingles6b_Level(GameObject root) { Obj("Borders", root); }
		static void Prefabs_Ingles6b_Floor(GameObject root)
		{
			// Four empty landing points sit at x = -6 + 4i: -6, -2, 2 and 6.
			for (int i = 0; i < 4; i++) Obj("LandingPoint" + i, root).transform.localPosition = new Vector3(-6 + 4 * i, 0, 0);
			// The ground the platforms stand on: the ship crashes on it off the platforms.
			var ground = Obj("Ground", root, typeof(BoxCollider2D));
			ground.transform.localPosition = new Vector3(0, -0.5f, 0);
			// The ground is 40 wide and 0.5 tall, centred 0.5 below the floor's origin. Its top
			// edge is therefore at -0.25.
			Get<BoxCollider2D>(ground).size = new Vector2(40, 0.5f);
		}
		static void Prefabs_Ingles6b_LandingPlatform(GameObject root)
		{
			Add(WithSprite(root), typeof(BoxCollider2D));
			Obj("Text", root, typeof(TextMesh));
		}
		static void Prefabs_Ingles6b_Border(GameObject root)
		{
			Add(root, typeof(BoxCollider2D), typeof(BordersIngles6b));
			Get<BoxCollider2D>(root).isTrigger = true;
			// The border loads the same ephemeral text prefab as the hens and Bolin.
			Get<BordersIngles6b>(root).ephemeralText = Resources.Load<GameObject>("Prefabs/Ingles/TextoEfimero");
		}
		static void Prefabs_Ingles6b_SpaceShip(GameObject root)
		{
			// The body is added before the mass is set.
			Add(root, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpaceShipControllerIngles6b));
			// Heavy enough that its motors (forces of thousands) push it gently.
			Get<Rigidbody2D>(root).mass = 5;
			SpriteChild("Ship", root);
			var ship = Get<SpaceShipControllerIngles6b>(root);
			ship.lvlController = None<LevelControllerIngles6b>();
			// The motor is an empty child whose Transform marks the point where thrust applies.
			ship.motorPosition = Obj("Motor", root).transform;
			// Three particle children give one system per side: left, right and bottom.
			ship.leftSystem = Get<ParticleSystem>(Obj("Left", root, typeof(ParticleSystem)));
			ship.rightSystem = Get<ParticleSystem>(Obj("Right", root, typeof(ParticleSystem)));
			ship.bottomSystem = Get<ParticleSystem>(Obj("Bottom", root, typeof(ParticleSystem)));
		}
		static void Prefabs_Ingles6b_GUIController(GameObject root)
		{
			var gui = Get<GUIControllerIngles6b>(Add(root, typeof(GUIControllerIngles6b)));
			// The joystick and the force button share one Control prefab, whose builder is further
			// down.
			gui.geJoystick = gui.geForceButton = Resources.Load<GameObject>("Prefabs/Ingles6b/Control");
			// Three joystick sprites and two button sprites are named from sprite0 upward.
			gui.joystickSprites = NamedSprites(3);
			gui.buttonSprites = NamedSprites(2);
		}
		/// <summary>
		/// The control has a sprite, a box collider to tap and a kinematic body.
		/// </summary>
		static void Prefabs_Ingles6b_Control(GameObject root) { Add(WithSprite(root), typeof(BoxCollider2D), typeof(Rigidbody2D)).GetComponent<Rigidbody2D>().isKinematic = true; }

		// ---- Ingles6c ----
		static void Prefabs_Ingles6c_Level(GameObject root) { }
		static void Prefabs_Ingles6c_Buttons(GameObject root)
		{
			var b = Get<ButtonsControllerIngles6c>(Add(root, typeof(ButtonsControllerIngles6c)));
			// Ingles6c reuses the Ingles6b Control prefab as its button template.
			b.geButtonTemplate = Resources.Load<GameObject>("Prefabs/Ingles6b/Control");
		}
		static void Prefabs_Ingles6c_Tank(GameObject root)
		{
			Floating(WithSprite(root));
			Add(root, typeof(BoxCollider2D), typeof(TankControllerIngles6c));
			// The tank shoots the Ingles6c Bullet prefab, whose builder follows.
			Get<TankControllerIngles6c>(root).geBullet = Resources.Load<GameObject>("Prefabs/Ingles6c/Bullet");
		}
		static void Prefabs_Ingles6c_Bullet(GameObject root)
		{
			Add(Floating(WithSprite(root)), typeof(CircleCollider2D), typeof(BulletControllerIngles6c));
			// The bullet's trigger collider lets it register hits without colliding physically.
			Get<CircleCollider2D>(root).isTrigger = true;
		}
		/// <summary>A balloon (child 0) holding by its rope (child 1) the box (child 2) of a word (the box's child 0).</summary>
		static void Prefabs_Ingles6c_Balloon(GameObject root)
		{
			// The root gets no sprite of its own; its sprites are on the Balloon, Rope and Box
			// children, created in that order.
			Add(Floating(root), typeof(CircleCollider2D), typeof(BalloonControllerIngles6c));
			Get<CircleCollider2D>(root).isTrigger = true;
			var balloon = Get<BalloonControllerIngles6c>(root);
			balloon.strBalloon = Get<SpriteRenderer>(SpriteChild("Balloon", root));
			balloon.geRope = SpriteChild("Rope", root);
			var box = SpriteChild("Box", root, typeof(BoxCollider2D), typeof(BoxAnswerIngles6c));
			balloon.strBox = Get<SpriteRenderer>(box);
			balloon.colliderBox = Get<BoxCollider2D>(box);
			balloon.colliderBox.isTrigger = true;
			// This back-reference means the box and the balloon controller each point at the
			// other.
			Get<BoxAnswerIngles6c>(box).balloonControllerIngles6c = balloon;
			// The word's text has its own trigger box inside the Box.
			balloon.geText = Obj("Text", box, typeof(TextMesh), typeof(BoxCollider2D));
			Get<BoxCollider2D>(balloon.geText).isTrigger = true;
		}
		/// <summary>
		/// The meteorite is a sprite with a circle collider and a kinematic body.
		/// </summary>
		static void Prefabs_Ingles6c_Meteorite(GameObject root) { Add(WithSprite(root), typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(MeteoriteControllerIngles6c)).GetComponent<Rigidbody2D>().isKinematic = true; }

		// ---- Ingles5 ----
		/// <summary>A town map: its background, the airstrip and the cells where the robot can stand, row by row.</summary>
		static void Map5(GameObject root, string background, int rows, int columns)
		{
			// The background child's name comes from the caller: MapA uses "BackGround" and MapB
			// uses "Background".
			SpriteChild(background, root);
			// LandingStrip is placed by world position (4, -8).
			Obj("LandingStrip", root).transform.position = new Vector3(4, -8, 0);
			var cells = Obj("GEListGroupPositionsWalk", root, typeof(GroupListPositionsMapIngles5));
			// Cell k = y * columns + x sits at (1.2x - 4, 3 - 1.2y). For MapA (6 by 7), cell 8 is
			// y 1 and x 1, so it sits at (-2.8, 1.8), and the last cell, 41, sits at (3.2, -3).
			for (int y = 0; y < rows; y++)
				for (int x = 0; x < columns; x++) SpriteChild("Cell" + (y * columns + x), cells).transform.position = new Vector3(1.2f * x - 4, 3 - 1.2f * y, 0);
		}
		static void Prefabs_Ingles5_MapA(GameObject root) { Map5(root, "BackGround", 6, 7); }
		/// <summary>
		/// MapB has 7 rows of 9, which makes 63 cells.
		/// </summary>
		static void Prefabs_Ingles5_MapB(GameObject root) { Map5(root, "Background", 7, 9); }
		/// <summary>The moves panel: a button for each action, named as the action, and the moves count.</summary>
		static void Prefabs_Ingles5_Panel(GameObject root)
		{
			// The panel's root is a Canvas carrying the GUI script.
			var gui = Get<GUIIngles5>(Add(root, typeof(Canvas), typeof(GUIIngles5)));
			gui.levelControllerIngles5 = None<LevelControllerIngles5>();
			// One child is made per name of the actionButton enum, each with an Image and a
			// Button. Adding an enum value therefore adds a button.
			foreach (string action in System.Enum.GetNames(typeof(GUIIngles5.actionButton))) Obj(action, root, typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Button));
			gui.textMoves = Text("TextMoves", root);
		}
		static void Prefabs_Ingles5_Player(GameObject root)
		{
			// The controller is on the GESpritePlayer child, not on the root.
			var bit = Get<PlayerControllerIngles5>(SpriteChild("GESpritePlayer", root, typeof(PlayerControllerIngles5)));
			Sprite[] parts = NamedSprites(4);
			// The four parts get sprite0 to sprite3 in order.
			bit.spritepart1 = parts[0]; bit.spritepart2 = parts[1]; bit.spritepart3 = parts[2]; bit.spritepart4 = parts[3];
		}
		/// <summary>
		/// GEShadow is an empty child.
		/// </summary>
		static void Prefabs_Ingles5_BitHelp(GameObject root) { SpriteChild("GEHelp", root); Obj("GEShadow", root); }
		static void Prefabs_Ingles5_Flecha(GameObject root) { Get<FlechaEdificioIngles5>(Add(root, typeof(FlechaEdificioIngles5))).textName = Get<TextMesh>(Obj("Text", root, typeof(TextMesh))); }
		static void Prefabs_Ingles5_Plane(GameObject root) { WithSprite(root); }
		/// <summary>
		/// The effect carries a sprite, a particle system and a Reubicador on the root.
		/// </summary>
		static void Prefabs_Ingles5_EffectEnterBit(GameObject root) { Add(WithSprite(root), typeof(ParticleSystem), typeof(Reubicador)); }
	}
}
