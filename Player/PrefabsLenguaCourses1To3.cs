using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The assets of the Spanish games of courses 1 to 3.</summary>
	public static partial class Prefabs
	{
		/// <summary>Art of w x h units (blank art is 0.64 units square).</summary>
		public static Sprite Art(string name, float w, float h) { return new Sprite { name = name, rect = new Rect(0, 0, w * 100, h * 100) }; }

		/// <summary>An unregistered asset (a prefab field's value) with the components given.</summary>
		static GameObject Asset(string name, params object[] components) { return Obj(name, (Transform)null, components); }

		static GameObject Effect() { return (GameObject)Resources.Load("Prefabs/Games/Effect"); }

		/// <summary>The line of ducks: head, body parts and tail, each a collider that meets the waterfall.</summary>
		static void Prefabs_Lengua1c_GEDuckLengua1c(GameObject root)
		{
			var duck = Get<DuckControllerLengua1c>(Add(root, typeof(DuckControllerLengua1c)));
			duck.geHead = Asset("DuckMom", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(DuckDeadControllerLengua1c));
			duck.geBody = Asset("DuckBody", typeof(SpriteRenderer), typeof(Reubicador), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(DuckDeadControllerLengua1c));
			duck.geTail = Asset("LastDuck", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(DuckDeadControllerLengua1c));
			foreach (GameObject part in new[] { duck.geHead, duck.geBody, duck.geTail })
			{
				Get<Rigidbody2D>(part).gravityScale = 0;
				Get<DuckDeadControllerLengua1c>(part).DuckFallEffect = Effect();
			}
		}

		/// <summary>A whirl portal: the answer's text over a tappable collider.</summary>
		static void Prefabs_Lengua1c_GEPortalLengua1c(GameObject root)
		{
			Get<Rigidbody2D>(Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AnswerControllerLengua1c))).isKinematic = true;
			Obj("answertext", root, typeof(TextMesh));
		}

		/// <summary>A gate: its answer's text, its doors and the ship it raises.</summary>
		static void Prefabs_Lengua3c_GEAnswerLengua3c(GameObject root)
		{
			var gate = Get<AnswerControllerLengua3c>(Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(AnswerControllerLengua3c), typeof(Animator)));
			Get<Rigidbody2D>(root).isKinematic = true;
			gate.animatorGates = Get<Animator>(root);
			gate.textMesh = Get<TextMesh>(Obj("answertext", root, typeof(TextMesh)));
			var ship = Asset("GEShipLengua3c", typeof(SpriteRenderer), typeof(ShipControllerLengua3c));
			Get<Rigidbody2D>(ship).isKinematic = true;
			Get<ShipControllerLengua3c>(ship).geEffect = Obj("Fire", ship);
			Get<ShipControllerLengua3c>(ship).geEffectExplosion = Effect();
			Get<ShipControllerLengua3c>(ship).myListShipsSprites.Add(Art("Ship", 0.64f, 0.64f));
			gate.geShip = ship;
		}

		/// <summary>An enemy crossing the sky; level 3 takes its third look.</summary>
		static void Prefabs_Lengua3c_GEEnemyLengua3c(GameObject root)
		{
			var enemy = Get<EnemyControllerLengua3c>(Add(root, typeof(SpriteRenderer), typeof(EnemyControllerLengua3c)));
			Get<Rigidbody2D>(root).isKinematic = true;
			enemy.geEffect = enemy.geEffectSmoke = enemy.geEffectExplosion = Effect();
			for (int i = 0; i < 3; i++) enemy.myListEnemiesSprites.Add(Art("Enemy" + i, 0.64f, 0.64f));
		}

		/// <summary>The flying player of Lengua1: its body catches the bubbles it touches.</summary>
		static void Prefabs_Lengua1_player2dLengua1(GameObject root) { Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(PlayerControlLengua1)); }

		/// <summary>The bubble spawner and its bubble: a letter on a falling trigger.</summary>
		static void Prefabs_Lengua1_SpawnBurbujas(GameObject root)
		{
			var bubble = Asset("Burbuja", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(BurbujaControllerLengua1));
			Get<CircleCollider2D>(bubble).isTrigger = true;
			Obj("answertext", bubble, typeof(TextMesh));
			var b = Get<BurbujaControllerLengua1>(bubble);
			b.velocity = 0.1f;
			b.destroyBallParticlesAir = b.destroyBallParticlesGround = Effect();
			Get<BackgroundPropSpawnerLengua1>(Add(root, typeof(BackgroundPropSpawnerLengua1))).burbuja = bubble;
		}
		static void Prefabs_Lengua1_SpawnEnemies(GameObject root) { }
		static void Prefabs_Lengua1_WallController(GameObject root)
		{
			Add(root, typeof(WallControllerLengua1));
			Get<BoxCollider2D>(Obj("WallLeft", root, typeof(BoxCollider2D))).transform.position = new Vector3(-9.5f, 0, 0);
			Get<BoxCollider2D>(Obj("WallRight", root, typeof(BoxCollider2D))).transform.position = new Vector3(9.5f, 0, 0);
		}

		/// <summary>A word tyre: dragged on its spring, its inner collider meets a wheel slot.</summary>
		static void Prefabs_Lengua1b_GETireLengua1b(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(SpringJoint2D), typeof(DragableLengua1B), typeof(TireControllerLengua1b));
			Obj("answertext", root, typeof(TextMesh));
			var inner = Obj("innerTireCollider", root, typeof(CircleCollider2D));
			Get<CircleCollider2D>(inner).isTrigger = true;
			Get<TireControllerLengua1b>(root).innerTrigger = inner;
			Get<TireControllerLengua1b>(root).GEAttachedTrigger = None<GameObject>();
		}

		/// <summary>A wall beside the screen, that keeps the tyres on it.</summary>
		static void Prefabs_Lengua1b_SideCollider(GameObject root) { Get<BoxCollider2D>(Add(root, typeof(BoxCollider2D))).size = new Vector2(1, 30); }

		/// <summary>The cars of 2, 3 and 4 wheel slots, one a correct answer each.</summary>
		static void Car(GameObject root, int slots)
		{
			Add(root, typeof(SpriteRenderer));
			for (int i = 0; i < slots; i++)
			{
				var slot = Obj("Tire" + i, root, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(TirePositionLengua1b));
				slot.transform.localPosition = new Vector3((i - (slots - 1) / 2f) * 2f, -0.5f, 0);
				Get<BoxCollider2D>(slot).isTrigger = true;
				Get<Rigidbody2D>(slot).isKinematic = true;
				Get<TirePositionLengua1b>(slot).answerID = i;
				Get<TirePositionLengua1b>(slot).GEAttachedTire = None<GameObject>();
			}
		}
		static void Prefabs_Lengua1b_GECar2Lengua1b(GameObject root) { Car(root, 2); }
		static void Prefabs_Lengua1b_GECar3Lengua1b(GameObject root) { Car(root, 3); }
		static void Prefabs_Lengua1b_GECar4Lengua1b(GameObject root) { Car(root, 4); }

		/// <summary>The ball seen from behind (no gravity until it goes wide), its glow, trail, shadow and aiming arrow.</summary>
		static void Prefabs_Lengua2b_GEBallLengua2b(GameObject root)
		{
			var ball = Get<BallControllerLengua2b>(Add(root, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(TrailRenderer), typeof(BallControllerLengua2b)));
			root.transform.localScale = new Vector3(0.2552424f, 0.2552424f, 0.2552424f);
			Get<Rigidbody2D>(root).isKinematic = true;
			Get<Rigidbody2D>(root).gravityScale = 0;
			ball.Brillo = Obj("Brillo", root, typeof(SpriteRenderer));
			ball.Estela = Get<TrailRenderer>(root);
			ball.GEShadow = Asset("Shadow", typeof(SpriteRenderer), typeof(ShadowMovementLengua2b));
			ball.geArrow = Asset("Arrow", typeof(SpriteRenderer));
			Obj("Top", ball.geArrow).transform.localPosition = Vector3.up;
			Obj("Bottom", ball.geArrow);
			ball.geEffectExplosion = Effect();
		}

		static void Prefabs_Lengua2b_GEGoalKeeperLengua2b(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animator));
			Get<BoxCollider2D>(root).size = new Vector2(1, 2);
		}

		/// <summary>An answer hanging in the goal: its text over the area the ball must reach.</summary>
		static void Prefabs_Lengua2b_GEAnswerLengua2b(GameObject root)
		{
			var area = Get<BoxCollider2D>(Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D)));
			area.size = new Vector2(1.5f, 1.5f);
			area.isTrigger = true;
			Obj("answertext", root, typeof(TextMesh));
		}

		/// <summary>The lower zone: the force field, the word-type labels (polysemic, family, antonym, synonym) and the question's word.</summary>
		static void Prefabs_Lengua3_ZonaBaja(GameObject root)
		{
			var field = Obj("CampoDeFuerza", root, typeof(BoxCollider2D), typeof(ForceFieldTrigger));
			field.transform.localPosition = new Vector3(0, 1.5f, 0);
			Get<BoxCollider2D>(field).size = new Vector2(6, 1);
			Get<BoxCollider2D>(field).isTrigger = true;
			var types = Obj("MarkerTipoPalabra", root);
			foreach (string[] type in new[] { new[] { "Polisemicas", "Polisémicas" }, new[] { "Familia", "Familia de palabras" }, new[] { "Antonimos", "Antónimos" }, new[] { "Sinonimos", "Sinónimos" } })
				Get<TextMesh>(Obj(type[0], types, typeof(MeshRenderer), typeof(TextMesh))).text = type[1];
			Obj("answertext", Obj("MarkerPalabra", root), typeof(TextMesh));
		}

		/// <summary>A word asteroid: its text first, its glow, dragged on its spring.</summary>
		static void Prefabs_Lengua3_AsteroidLengua3(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(AsteroidLengua3), typeof(DragableLengua3), typeof(AnswerControllerLengua3));
			Obj("answertext", root, typeof(TextMesh));
			Obj("Resplandor", root, typeof(SpriteRenderer));
			Get<Rigidbody2D>(root).mass = 10;
			// Space slows them: the first batch's short fall (src/Level1Lengua3.cs:283) ends in a float above the force field.
			Get<Rigidbody2D>(root).drag = 2;
			Get<AsteroidLengua3>(root).forceMin = 0.5f;
			Get<AsteroidLengua3>(root).forceMax = 1;
		}

		static void Prefabs_Lengua3b_GELevelLengua3b(GameObject root) { }

		/// <summary>A fish: its bubbles first, its word, and the big word shown while the hook hovers it.</summary>
		static void Prefabs_Lengua3b_GEFishLengua3b(GameObject root)
		{
			var fish = Get<FishControllerLengua3b>(Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animator), typeof(Reubicador), typeof(FishControllerLengua3b)));
			Get<Rigidbody2D>(root).gravityScale = 0;
			Get<BoxCollider2D>(root).size = new Vector2(0.6f, 0.4f);
			Obj("Bubbles", root);
			Obj("answerText", root, typeof(MeshRenderer), typeof(TextMesh), typeof(Reubicador));
			fish.bigWord = Asset("BigWord", typeof(BigWordControllerLengua1b));
		}

		static void Prefabs_Lengua3b_BadBottleLengua3b(GameObject root) { Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(BadObjectControllerLengua3b)); }

		/// <summary>The boat, above the water, and its hook on a thread with the bell that rings over a fish.</summary>
		static void Prefabs_Lengua3b_BoatTemplate(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animator));
			Get<BoxCollider2D>(root).isTrigger = true;
			root.transform.position = new Vector3(0, 2, 0);
			var origin = Obj("ThreadOrigin", root);
			var hook = Obj("Hook", root, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(HookControllerLengua3b));
			hook.transform.localPosition = new Vector3(0, -0.5f, 0);
			Get<BoxCollider2D>(hook).isTrigger = true;
			Get<BoxCollider2D>(hook).size = new Vector2(0.2f, 0.2f);
			Get<Rigidbody2D>(hook).isKinematic = true;
			var h = Get<HookControllerLengua3b>(hook);
			h.GEBell = Obj("Bell", root);
			h.threadOrigin = origin.transform;
			h.threadEnd = Obj("ThreadEnd", hook).transform;
			h.GEThread = Asset("Thread", typeof(SpriteRenderer));
			h.helpParticle = Obj("HelpParticle", hook);
		}

		/// <summary>The buckets of sentence types 1-3, 4 and 5: answers 0 and 1, each a bucket named after its answer, its text a language key.</summary>
		static void Buckets(GameObject root, string first, string second)
		{
			var buckets = Get<BucketsControllerLengua3b>(Add(root, typeof(BucketsControllerLengua3b)));
			Obj("Fondo", root, typeof(SpriteRenderer));
			buckets.answersID = new[] { 0, 1 };
			buckets.bucketsTexts = new[] { first, second };
			buckets.bucketsSprites = new[] { Art("Bucket", 1, 1) };
			buckets.bucketsInnerSprites = new[] { Art("BucketInner", 1, 1) };
			var bucket = buckets.GEBucketTemplate = Asset("Bucket", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AnswerControllerLengua3b));
			Get<Rigidbody2D>(bucket).isKinematic = true;
			Obj("Outer", bucket, typeof(SpriteRenderer));
			Obj("Inner", bucket, typeof(SpriteRenderer));
			Obj("Water", bucket);
			Obj("answertext", bucket, typeof(TextMesh));
		}
		static void Prefabs_Lengua3b_GEBuckets0Lengua3b(GameObject root) { Buckets(root, "Lengua3b_bucketText_bgll", "Lengua3b_bucketText_vjy"); }
		static void Prefabs_Lengua3b_GEBuckets1Lengua3b(GameObject root) { Buckets(root, "Lengua3b_bucketText_c", "Lengua3b_bucketText_z"); }
		static void Prefabs_Lengua3b_GEBuckets2Lengua3b(GameObject root) { Buckets(root, "Lengua3b_bucketText_1", "Lengua3b_bucketText_2"); }

		/// <summary>Game 1 of Lengua2a: the word hangs as fruit cubes joined by branches.</summary>
		static void Prefabs_Lengua2a_Game1Lengua2a(GameObject root)
		{
			var game = Get<Game1Lengua2a>(Add(root, typeof(Game1Lengua2a)));
			game.word = Asset("Word", typeof(Animation));
			game.ropesprite = new[] { Art("Rama", 1, 0.3f), Art("RamaHojas", 1, 0.3f) };
			game.fruitSprite = new[] { Art("Fruta", 1, 1) };
			game.geAnswerLevel1 = Asset("Cube", typeof(SpriteRenderer));
			Obj("answertext", game.geAnswerLevel1, typeof(TextMesh));
			game.PrefabFlechas = Asset("Flechas", typeof(SpriteRenderer));
			game.animationRight = game.animationError = Effect();
		}

		/// <summary>Game 2 of Lengua2a (kept inactive till the level hands itself to it): the fruit thrown from the bag.</summary>
		static void Prefabs_Lengua2a_Game2Lengua2a(GameObject root)
		{
			var game = Get<Game2Lengua2a>(Add(root, typeof(Game2Lengua2a)));
			game.geAnswerLevel1 = Asset("Fruit", typeof(SpriteRenderer));
			Obj("answertext", game.geAnswerLevel1, typeof(TextMesh));
			game.fruitSprite = new[] { Art("Fruta", 1, 1) };
			root.SetActive(false);
		}
	}
}
