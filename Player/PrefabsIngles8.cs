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
			Obj("Text", Obj("Globo", root), typeof(TextMesh));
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
				Obj("Text", Obj("Grande", cloud), typeof(TextMesh));
			}
		}

		// Ingles2b: a pupil and its answer bubble.
		static void Prefabs_Ingles2b_Bolin(GameObject root)
		{
			var bolin = Get<BolinControllerIngles2b>(Add(root, typeof(SpriteRenderer), typeof(Reubicador), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(BolinControllerIngles2b)));
			Get<Rigidbody2D>(root).isKinematic = true;
			bolin.GETextBubble = Obj("GETextBubble", root, typeof(SpriteRenderer));
			Obj("answerText", bolin.GETextBubble, typeof(TextMesh), typeof(BoxCollider2D));
			bolin.GEText = Obj("GEText", root, typeof(TextMesh));
		}

		// Ingles2c: a rock with its answer, an ant, the scenery with its top wall, and the boring machine.
		static void Prefabs_Ingles2c_Rock(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(RockControllerIngles2c));
			Obj("Text", root, typeof(TextMesh));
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
	}
}
