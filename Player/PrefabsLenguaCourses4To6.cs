using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The assets of the Spanish games of courses 4 to 6.</summary>
	public static partial class Prefabs
	{
		/// <summary>A thrown bottle: its letter over a tappable body that falls.</summary>
		static void Prefabs_Lengua4c_GEBottleLengua4c(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(BottleControllerLengua4c));
			Get<BoxCollider2D>(root).size = new Vector2(1, 1.5f);
			Obj("answertext", root, typeof(TextMesh));
		}

		/// <summary>A body the taps and the frog's landing find: sprite, box of w x h, kinematic body.</summary>
		static void Body(GameObject root, float w, float h, params object[] components)
		{
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D));
			Add(root, components);
			Get<BoxCollider2D>(root).size = new Vector2(w, h);
			Get<Rigidbody2D>(root).isKinematic = true;
		}

		/// <summary>An answer on the far bank: its word on a piece of food.</summary>
		static void Prefabs_Lengua5b_GEAnswerLengua5b(GameObject root)
		{
			Body(root, 1.5f, 0.7f, typeof(AnswerControllerLengua5b));
			Get<AnswerControllerLengua5b>(root).foodSpr = new[] { Art("Food", 0.64f, 0.64f) };
			Obj("answertext", root, typeof(TextMesh));
		}
		static void Prefabs_Lengua5b_GEPlatformLengua5b(GameObject root) { Body(root, 2f, 0.6f); }
		static void Prefabs_Lengua5b_GEButtonLengua5b(GameObject root) { Body(root, 1.5f, 1.5f); }

		/// <summary>An answer box under its parachute; a shot that meets the parachute answers with it.</summary>
		static void Prefabs_Lengua5c_GEAnswerLengua5c(GameObject root)
		{
			Body(root, 1.5f, 2f, typeof(AnswerControllerLengua5c));
			var answer = Get<AnswerControllerLengua5c>(root);
			answer.geParachute = Obj("Parachute", root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(ParachuteControllerLengua5c));
			Get<BoxCollider2D>(answer.geParachute).size = new Vector2(1.5f, 1.5f);
			Get<BoxCollider2D>(answer.geParachute).isTrigger = true;
			Get<ParachuteControllerLengua5c>(answer.geParachute).answerControllerLengua5c = answer;
			answer.geBox = Obj("Box", root, typeof(SpriteRenderer));
			answer.textMesh = Get<TextMesh>(Obj("answertext", root, typeof(TextMesh), typeof(Reubicador)));
		}

		/// <summary>The surfer and its shot, which flies right until it leaves the screen or meets a parachute.</summary>
		static void Prefabs_Lengua5c_GESurfLengua5c(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(SurfControllerLengua5c));
			var shot = Asset("Disparo", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ShootControllerLengua5c));
			Get<Rigidbody2D>(shot).isKinematic = true;
			Get<BoxCollider2D>(shot).size = new Vector2(0.3f, 0.3f);
			Get<BoxCollider2D>(shot).isTrigger = true;
			Get<ShootControllerLengua5c>(shot).speed = 15;
			Get<ShootControllerLengua5c>(shot).effectChoque = Effect();
			Get<SurfControllerLengua5c>(root).geShoot = shot;
		}

		static void Prefabs_Lengua5c_GECloudsLengua5c(GameObject root)
		{
			var clouds = Get<MovingClouds>(Add(root, typeof(MovingClouds)));
			clouds.cloud1 = clouds.cloud2 = Asset("Cloud", typeof(SpriteRenderer));
		}

		/// <summary>A word on the wind under two balloons, each a body of its own that a tap pops.</summary>
		static void Prefabs_Lengua6b_GEAnswerLengua6b(GameObject root)
		{
			Add(root, typeof(TextMesh), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AnswerControllerLengua6b));
			Get<BoxCollider2D>(root).size = new Vector2(1.5f, 0.5f);
			for (int i = 0; i < 2; i++)
			{
				var balloon = Obj("GEParachute" + i, root);
				Body(balloon, 0.6f, 0.8f);
				balloon.transform.localPosition = new Vector3(i - 0.5f, 1, 0);
			}
		}

		/// <summary>A cube of a word kind: its name on it, a trigger that takes the falling words.</summary>
		static void Prefabs_Lengua6b_GECubeLengua6b(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(CubeControllerLengua6b));
			Get<BoxCollider2D>(root).size = new Vector2(3, 1.5f);
			Get<BoxCollider2D>(root).isTrigger = true;
			Get<CubeControllerLengua6b>(root).spriteRendererCubeBottom = Get<SpriteRenderer>(Obj("Bottom", root, typeof(SpriteRenderer)));
			Obj("answertext", root, typeof(TextMesh));
		}

		static void Prefabs_Lengua6c_GELevelLengua6c(GameObject root) { }

		/// <summary>The bow: side, water, canyon; each canyon's first child is its mouth.</summary>
		static void Prefabs_Lengua6c_GEProaLengua6c(GameObject root)
		{
			for (int i = 0; i < 2; i++) Obj("Mouth", Obj("Canyon" + i, Obj("Water", Obj("Side" + i, root)), typeof(SpriteRenderer)));
		}
		static void Prefabs_Lengua6c_GEBallLengua6c(GameObject root) { Add(root, typeof(SpriteRenderer)); }

		/// <summary>A word of the text: a tappable body (the level gives it its collider) and its hidden pirate hat.</summary>
		static void Prefabs_Lengua6c_GEWordLengua6c(GameObject root)
		{
			Get<Rigidbody2D>(Add(root, typeof(TextMesh), typeof(Rigidbody2D), typeof(WordTypeLengua6c))).isKinematic = true;
			Get<SpriteRenderer>(Obj("Hat", root, typeof(SpriteRenderer))).enabled = false;
		}

		/// <summary>A boat carrying an answer.</summary>
		static void Prefabs_Lengua6c_GEBoatLengua6c(GameObject root)
		{
			Body(root, 3, 1.5f, typeof(AnswerControllerLengua6c));
			Obj("answertext", root, typeof(TextMesh));
		}

		/// <summary>The score marker: words found and words left.</summary>
		static void Prefabs_Lengua6c_GEMarcadorLengua6c(GameObject root)
		{
			Obj("Aciertos", root, typeof(TextMesh)).transform.localPosition = Vector3.left;
			Obj("Total", root, typeof(TextMesh)).transform.localPosition = Vector3.right;
		}

		/// <summary>A word of the text (the level gives it its collider).</summary>
		static void Prefabs_Lengua4a_GEWordLengua4a(GameObject root) { Get<Rigidbody2D>(Add(root, typeof(TextMesh), typeof(Rigidbody2D))).isKinematic = true; }

		/// <summary>An answer box with its text in the mouth.</summary>
		static void Prefabs_Lengua4a_GEAnswerBoxLengua4a(GameObject root)
		{
			Body(root, 3, 1.5f, typeof(MovingBoxLengua4a), typeof(AnswerControllerLengua4a));
			Obj("answertext", Obj("Mouth", root), typeof(TextMesh));
		}

		/// <summary>The base under the text, where the kind of words sought is written.</summary>
		static void Prefabs_Lengua4a_GEBaseLengua4a(GameObject root) { Obj("MarkerPalabra", Obj("Palabras", root), typeof(TextMesh)); }
		static void Prefabs_Lengua4a_GESalpicaduraLengua4a(GameObject root) { Add(root, typeof(ParticleEmitter), typeof(ParticleRenderer)); }

		static void Prefabs_Lengua6_GEBackGroundLengua6(GameObject root) { Get<SpriteRenderer>(Obj("Background", root, typeof(SpriteRenderer))).sprite = Art("Background", 18, 10); }

		/// <summary>The bulgo: its tongue (whose sprite catches at the tip, a trigger named Tongue…, with the eating animation), its dizzy and happy eyes.</summary>
		static void Prefabs_Lengua6_GEBulgoLengua6(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(BulgoControllerLengua6));
			var tongue = Obj("TongueSprite", Obj("Tongue", root), typeof(SpriteRenderer));
			// The tongue points away from the bulgo's right, into the screen; it catches at its tip.
			tongue.transform.localPosition = new Vector3(-14, 0, 0);
			Body(tongue, 1.5f, 1.5f);
			Get<BoxCollider2D>(tongue).isTrigger = true;
			Obj("Good", tongue, typeof(Animator));
			foreach (string eyes in new[] { "GroguiEyes", "HappyEyes" }) Get<SpriteRenderer>(Obj("Ojo", Obj(eyes, root), typeof(SpriteRenderer))).enabled = false;
		}

		/// <summary>A part of a bug chain: its sprite (holding the label the chain keeps on one part) and its word.</summary>
		static void Bug(GameObject root)
		{
			Add(root, typeof(AnswerControllerLengua6), typeof(BadHitControllerLengua6), typeof(Reubicador));
			Obj("Label", Obj("Sprite", root, typeof(SpriteRenderer)));
			Obj("answertext", root, typeof(TextMesh));
		}
		static void Prefabs_Lengua6_GEHeadTriLengua6(GameObject root) { Bug(root); }
		static void Prefabs_Lengua6_GEBackTriLengua6(GameObject root) { Bug(root); }
		static void Prefabs_Lengua6_GETailTriLengua6(GameObject root) { Bug(root); }
		static void Prefabs_Lengua6_GEPicusLengua6(GameObject root) { Add(root, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(BadHitControllerLengua6)); }
		static void Prefabs_Lengua6_GEStarLengua6(GameObject root) { Add(root, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(BadHitControllerLengua6)); }

		/// <summary>The words of a sentence as caterpillars: a cube (its letter on it, its shadow added by the script) per character.</summary>
		static void Prefabs_Lengua5_GELetrisLengua5(GameObject root)
		{
			var letris = Get<fallingandcuttingLetrisLengua5>(Add(root, typeof(fallingandcuttingLetrisLengua5)));
			letris.GroupWordsLengua5 = Asset("GroupWords");
			letris.geAnswerLevel1 = Asset("Cube", typeof(SpriteRenderer), typeof(Reubicador));
			Obj("answertext", letris.geAnswerLevel1, typeof(TextMesh));
			// Head, body and tail.
			letris.letrisSprite = new[] { Art("Head", 1, 1), Art("Body", 1, 1), Art("Tail", 1, 1) };
			letris.sombrasSprite = new[] { Art("HeadShadow", 1, 1), Art("BodyShadow", 1, 1), Art("TailShadow", 1, 1) };
			letris.GEAlphaHeadLetris = Asset("AlphaHead", typeof(SpriteRenderer));
			letris.GEEffectDetroy = Effect();
		}

		/// <summary>A bee: a body the tap and the jumping heads find.</summary>
		static void Prefabs_Lengua5_GEBeeLengua5(GameObject root)
		{
			Body(root, 0.5f, 0.5f, typeof(BeeControllerLengua5));
			Get<BeeControllerLengua5>(root).GEEffectDestroy = Effect();
		}

		/// <summary>A dot of the drawn way.</summary>
		static void Prefabs_Lengua5_GEPositionFollowLengua5(GameObject root) { Get<CircleCollider2D>(Add(root, typeof(SpriteRenderer), typeof(CircleCollider2D))).radius = 0.1f; }

		static void Prefabs_Lengua5_GEFlechaLengua5(GameObject root) { Obj("Arrow", root, typeof(SpriteRenderer)); }
	}
}
