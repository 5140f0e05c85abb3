using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>Prefabs of the English games of courses 1 to 3 (Ingles1a to Ingles3c).</summary>
	public static partial class Prefabs
	{
		// Ingles2a: the robot whose five thought clouds hold the answers, its mood sprite and its speech bubble.
		static void Prefabs_Ingles2a_Robot(GameObject root)
		{
			Obj("Child", Obj("Robotito", root, typeof(SpriteRenderer)), typeof(SpriteRenderer));
			Obj("Text", Obj("Globo", root), typeof(TextMesh), typeof(MeshRenderer));
			var clouds = Obj("Nubes", Obj("Pensamiento", root));
			string[] names = { "NubeAbjDer", "NubeAbjIzq", "NubeArrIzq", "NubeArrDer", "NubeCentro" };
			for (int i = 0; i < names.Length; i++)
			{
				var cloud = Obj(names[i], clouds, typeof(LeantweenNubePensamiento), typeof(AnswerControllerIngles2a), typeof(PolygonCollider2D), typeof(Rigidbody2D));
				cloud.transform.localPosition = new Vector3(3 * i - 6, 3, 0);
				Get<LeantweenNubePensamiento>(cloud).PlayAutomatically = false;
				Get<LeantweenNubePensamiento>(cloud).Touchable = true;
				Get<PolygonCollider2D>(cloud).enabled = false;
				Get<Rigidbody2D>(cloud).isKinematic = true;
				Obj("Text", Obj("Grande", cloud), typeof(TextMesh), typeof(MeshRenderer));
			}
		}

		// Ingles2b: a pupil and its answer bubble.
		static void Prefabs_Ingles2b_Bolin(GameObject root)
		{
			var bolin = Get<BolinControllerIngles2b>(Add(root, typeof(SpriteRenderer), typeof(Reubicador), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(BolinControllerIngles2b)));
			Get<Rigidbody2D>(root).isKinematic = true;
			bolin.GETextBubble = Obj("GETextBubble", root, typeof(SpriteRenderer));
			Obj("answerText", bolin.GETextBubble, typeof(TextMesh), typeof(MeshRenderer), typeof(BoxCollider2D));
			bolin.GEText = Obj("GEText", root, typeof(TextMesh), typeof(MeshRenderer));
		}

		// Ingles2c: a rock with its answer, an ant, the scenery with its top wall, and the boring machine.
		static void Prefabs_Ingles2c_Rock(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(RockControllerIngles2c));
			Obj("Text", root, typeof(TextMesh), typeof(MeshRenderer));
		}
		static void Prefabs_Ingles2c_GEAntIngles2c(GameObject root)
		{
			Get<Rigidbody2D>(Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AntControllerIngles2c))).isKinematic = true;
			Get<BoxCollider2D>(root).size = new Vector2(0.5f, 0.5f);
		}
		static void Prefabs_Ingles2c_Backgrounds(GameObject root) { Obj("ColiderLimitTop", root, typeof(BoxCollider2D)); }
		static void Prefabs_Ingles2c_TBM(GameObject root)
		{
			var tbm = Get<TBMControllerIngles2c>(Add(root, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(TBMControllerIngles2c), typeof(DragableIngles2c)));
			Get<Rigidbody2D>(root).gravityScale = 0;
			Get<Rigidbody2D>(root).isKinematic = true;
			tbm.GEDrill = Obj("GEDrill", root, typeof(SpriteRenderer), typeof(Reubicador));
			tbm.GEBody = Obj("GEBody", root, typeof(SpriteRenderer), typeof(Reubicador));
			tbm.GEWhellRight = Obj("GEWhellRight", root, typeof(SpriteRenderer), typeof(Reubicador));
			tbm.GEWhellLeft = Obj("GEWhellLeft", root, typeof(SpriteRenderer), typeof(Reubicador));
			tbm.effectSparks = Obj("Sparks", root, typeof(ParticleEmitter));
		}

		// Ingles3c: an animal (its name as the van's trigger and the animal's sounds and triggers read it) and
		// the body that is dragged.
		static void Prefabs_Ingles3c_AnimCatIngles3c(GameObject root) { Ingles3cAnimal(root); }
		static void Prefabs_Ingles3c_AnimDogIngles3c(GameObject root) { Ingles3cAnimal(root); }
		static void Prefabs_Ingles3c_AnimCowIngles3c(GameObject root) { Ingles3cAnimal(root); }
		static void Prefabs_Ingles3c_AnimPigIngles3c(GameObject root) { Ingles3cAnimal(root); }
		static void Prefabs_Ingles3c_AnimDuckIngles3c(GameObject root) { Ingles3cAnimal(root); }
		static void Prefabs_Ingles3c_AnimHorseIngles3c(GameObject root) { Ingles3cAnimal(root); }
		static void Ingles3cAnimal(GameObject root)
		{
			Add(root, typeof(AnswerControllerIngles3c));
			var body = Obj("Body", root, typeof(SpriteRenderer), typeof(Animator), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(AnimalAnimatorControllerIngles3c), typeof(DraggableIngles3c));
			Get<Rigidbody2D>(body).gravityScale = 0;
			Get<Rigidbody2D>(body).isKinematic = true;
			Get<BoxCollider2D>(body).enabled = false;
			// Set when the level deals the animal and when it starts: left empty, so the body keeps no
			// child but its own pictures (StopAllAnimations hides each).
			Get<DraggableIngles3c>(body).lvl = None<LevelControllerIngles3c>();
			Get<DraggableIngles3c>(body).menuGames = None<MenuGames>();
		}

		// An inspector reference left empty that the code sets when it runs (no placeholder is made for it).

		// Ingles3b: a card (its back's height spaces the rows), the calendar, a post-it and a time label.
		static void Prefabs_Ingles3b_Card(GameObject root)
		{
			Get<Rigidbody2D>(Add(root, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AnswerControllerIngles3b))).isKinematic = true;
			Get<SpriteRenderer>(Obj("GeBack", root, typeof(SpriteRenderer))).sprite = new Sprite { name = "card", rect = new Rect(0, 0, 100, 140) };
			Obj("answertext", root, typeof(TextMesh), typeof(MeshRenderer));
		}
		static void Prefabs_Ingles3b_Calendar(GameObject root)
		{
			Get<Rigidbody2D>(Add(root, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(CalendarControllerIngles3b))).isKinematic = true;
			Obj("GETitle", root, typeof(TextMesh), typeof(MeshRenderer));
		}
		static void Prefabs_Ingles3b_PostIt(GameObject root)
		{
			Obj("answertext", root, typeof(TextMesh), typeof(MeshRenderer));
			Obj("GEPostItFinish", root, typeof(SpriteRenderer)).transform.localScale = Vector3.zero;
		}
		static void Prefabs_Ingles3b_TimeText(GameObject root) { Add(root, typeof(TextMesh), typeof(MeshRenderer)); }

		// Ingles3: the food a word flies on (small for short words), the saucepan and its smoke.
		static void Prefabs_Ingles3_FoodSmall(GameObject root) { Ingles3Food(root, true); }
		static void Prefabs_Ingles3_FoodBig(GameObject root) { Ingles3Food(root, false); }
		static void Ingles3Food(GameObject root, bool small)
		{
			Get<AnswerControllerIngles3>(Add(root, typeof(SpriteRenderer), typeof(Reubicador), typeof(Rigidbody2D), typeof(AnswerControllerIngles3), typeof(ItemControllerIngles3))).small = small;
			Get<ItemControllerIngles3>(root).lvl1 = None<Level1Ingles3>();
			// the word is sliced (a touch on its collider) and falls into the saucepan: the food flies through the rest
			Get<BoxCollider2D>(Obj("Text", root, typeof(TextMesh), typeof(MeshRenderer), typeof(BoxCollider2D), typeof(Reubicador))).isTrigger = true;
		}
		static void Prefabs_Ingles3_Saucepan(GameObject root)
		{
			var front = Obj("FrontSaucepan", root, typeof(BoxCollider2D), typeof(SaucepanControllerIngles3));
			Get<BoxCollider2D>(front).isTrigger = true;
			Get<SaucepanControllerIngles3>(front).lvl1 = None<Level1Ingles3>();
		}
		static void Prefabs_Ingles3_Smoke(GameObject root) { Add(root, typeof(ParticleSystem)); }

		// Ingles1a: the effects (drawn over the people), the bus (its seat first, its body, door and inside), a
		// person (body, label and head, the label copied when it boards), a letter, the number's cloud, the
		// hearts of the pronouns, a number and a pronoun.
		static void Prefabs_Ingles1a_Effect(GameObject root) { Add(root, typeof(SpriteRenderer)); }
		static void Prefabs_Ingles1a_Bus(GameObject root)
		{
			Obj("Seat", root);
			Obj("Guagua", root, typeof(SpriteRenderer));
			Obj("GEDoorBus", root, typeof(SpriteRenderer));
			Obj("GEBusInside", root).transform.localPosition = new Vector3(-1, -1, 0);
		}
		static void Prefabs_Ingles1a_answerPerson(GameObject root)
		{
			var answer = Get<AnswerControllerIngles1a>(Add(root, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AnswerControllerIngles1a)));
			Get<Rigidbody2D>(root).isKinematic = true;
			var person = Obj("answerpeople", root, typeof(SpriteRenderer), typeof(Reubicador), typeof(Animator));
			answer.Texto = Obj("answertext", person, typeof(TextMesh), typeof(MeshRenderer), typeof(Reubicador), typeof(EliminarTextoIngles1a));
			answer.Imagen = Obj("answerhead", person, typeof(SpriteRenderer), typeof(Reubicador));
			Obj("answerbody", person, typeof(SpriteRenderer), typeof(Reubicador));
		}
		static void Prefabs_Ingles1a_answerLetter(GameObject root)
		{
			var answer = Get<AnswerControllerIngles1a>(Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AnswerControllerIngles1a), typeof(LettersIdleIngles1a)));
			Get<Rigidbody2D>(root).isKinematic = true;
			answer.Texto = Obj("answertext", root, typeof(TextMesh), typeof(MeshRenderer));
			answer.Imagen = root;
			Get<LettersIdleIngles1a>(root).levelController = None<LevelAnswersControllerIngles1aLv1>();
		}
		static void Prefabs_Ingles1a_CloudNumber(GameObject root)
		{
			Get<LeantweenNubePensamiento>(Add(root, typeof(LeantweenNubePensamiento))).setCloud = false;
			Obj("Text", Obj("Grande", root), typeof(TextMesh), typeof(MeshRenderer));
		}
		static void Prefabs_Ingles1a_Hearts(GameObject root)
		{
			for (int i = 1; i <= 3; i++)
			{
				var heart = Obj("answerHeart" + i, root, typeof(SpriteRenderer), typeof(PolygonCollider2D), typeof(Rigidbody2D), typeof(Animator), typeof(AnswerControllerIngles1a), typeof(PlayPronounSoundsIngles1a));
				Get<Rigidbody2D>(heart).isKinematic = true;
				Get<AnswerControllerIngles1a>(heart).answerindex = i - 1;
				Get<AnswerControllerIngles1a>(heart).Texto = Get<AnswerControllerIngles1a>(heart).Imagen = heart;
				Get<PlayPronounSoundsIngles1a>(heart).levelAnswerControllerIngles1aLv1 = None<LevelAnswersControllerIngles1aLv1>();
				heart.SetActive(false);
			}
		}
		static void Prefabs_Ingles1a_Number(GameObject root) { Add(root, typeof(SpriteRenderer), typeof(Animation)); }
		static void Prefabs_Ingles1a_Pronoun(GameObject root)
		{
			Get<PlayPronounSoundsIngles1a>(Add(root, typeof(SpriteRenderer), typeof(Animation), typeof(PlayPronounSoundsIngles1a))).levelAnswerControllerIngles1aLv1 = None<LevelAnswersControllerIngles1aLv1>();
		}
	}
}
