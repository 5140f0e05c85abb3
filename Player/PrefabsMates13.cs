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
			Get<Rigidbody2D>(Add(root, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AnswerControllerMatematicas5))).isKinematic = true;
			Get<BoxCollider2D>(root).isTrigger = true;
			Obj("answertextMatematicas5", root, typeof(TextMesh));
		}
		static void Prefabs_Matematicas5_Ship(GameObject root)
		{
			Add(root, typeof(ShipControllerMatematicas5));
			Get<BoxCollider2D>(Obj("GEShipCollider", root, typeof(BoxCollider2D))).isTrigger = true;
		}
		static void Prefabs_Matematicas5_Cloud(GameObject root) { Add(root, typeof(SpriteRenderer)); }

		// Matematicas5b: the ship with its motors, move and fire buttons and bullet; the answer enemies,
		// the star, the small enemies with their bullet, and a barrier of three pieces.
		static void Prefabs_Matematicas5b_Ship(GameObject root)
		{
			var ship = Get<ShipControllerMatematicas5b>(Add(root, typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(BoxCollider2D), typeof(ShipControllerMatematicas5b)));
			Body13(root, true);
			ship.geCenterShip = Obj("GECenterShip", root);
			ship.geMotorLeft = Obj("GEMotorLeft", root, typeof(ParticleSystem), typeof(ShipMotorControllerMatematicas5b));
			ship.geMotorRight = Obj("GEMotorRight", root, typeof(ParticleSystem), typeof(ShipMotorControllerMatematicas5b));
			ship.geMoveControllerShip = Resources.Load<GameObject>("Prefabs/Matematicas5b/MoveControls");
			ship.geShoot = Resources.Load<GameObject>("Prefabs/Matematicas5b/ShootButton");
			ship.geBullet = Resources.Load<GameObject>("Prefabs/Matematicas5b/GEShipBulletMatematicas5b");
			ship.MaxVelocity = 5;
			ship.Aceleration = 5;
		}
		static void Prefabs_Matematicas5b_MoveControls(GameObject root)
		{
			foreach (string side in new[] { "Left", "Right" })
			{
				var button = Obj("GEShipControl" + side + "Matematicas5b", root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ShipMoveControllerMatematicas5b));
				Body13(button, true);
				Get<ShipMoveControllerMatematicas5b>(button).conrolLeft = side == "Left";
			}
		}
		static void Prefabs_Matematicas5b_ShootButton(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ShipShootControllerMatematicas5b));
			Body13(root, true);
		}
		static void Prefabs_Matematicas5b_GEShipBulletMatematicas5b(GameObject root) { Bullet13(root); Get<Rigidbody2D>(root).gravityScale = 0; }
		static void Prefabs_Matematicas5b_GEMiniEnemyBulletMatematicas5b(GameObject root) { Bullet13(root); }
		static void Bullet13(GameObject root)
		{
			Add(root, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(ShipBulletControllerMatematicas5b));
			Get<BoxCollider2D>(root).isTrigger = true;
			Get<BoxCollider2D>(root).size = new Vector2(0.2f, 0.4f);
		}
		static void Prefabs_Matematicas5b_Enemy(GameObject root)
		{
			Enemy13(root, typeof(EnemyControllerMatematicas5b));
			Obj("answertext", root, typeof(TextMesh));
		}
		static void Prefabs_Matematicas5b_Star(GameObject root) { Enemy13(root, typeof(EnemyControllerMatematicas5b)); }
		static void Prefabs_Matematicas5b_MiniEnemy(GameObject root) { Enemy13(root, typeof(MiniEnemyControllerMatematicas5b)); }
		static void Enemy13(GameObject root, System.Type script)
		{
			var enemy = Get<MiniEnemyControllerMatematicas5b>(Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), script));
			Get<SpriteRenderer>(root).sprite = Resources.Load<Sprite>("Sprites/enemy");
			enemy.lifes = 1;
			enemy.sprites = new[] { Resources.Load<Sprite>("Sprites/enemy"), Resources.Load<Sprite>("Sprites/strongEnemy") };
			enemy.geBulletMiniEnemy = Resources.Load<GameObject>("Prefabs/Matematicas5b/GEMiniEnemyBulletMatematicas5b");
		}
		static void Prefabs_Matematicas5b_Block(GameObject root)
		{
			for (int i = 0; i < 3; i++)
			{
				var piece = Obj("Piece" + i, root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(BlockControllerMatematicas5b));
				piece.transform.localPosition = new Vector3(i * 0.5f - 0.5f, 0, 0);
				Get<BoxCollider2D>(piece).size = new Vector2(0.5f, 0.3f);
			}
		}

		/// <summary>A body the code moves itself, out of gravity's pull.</summary>
		static void Body13(GameObject g, bool kinematic)
		{
			Get<Rigidbody2D>(g).gravityScale = 0;
			Get<Rigidbody2D>(g).isKinematic = kinematic;
		}

		// Matematicas5c: the meadow (its background sprite sets the camera) with six house markers, and a
		// creature in its house with the three objects it may hold and their label.
		static void Prefabs_Matematicas5c_Level(GameObject root)
		{
			Get<SpriteRenderer>(Obj("Fondo", root, typeof(SpriteRenderer))).sprite = Sprite.Create(new Texture2D(1600, 900), new Rect(0, 0, 1600, 900), new Vector2(0.5f, 0.5f));
			var markers = Obj("MarkersHouses", root);
			for (int i = 0; i < 6; i++) Obj("Marker" + i, markers).transform.position = new Vector3(i % 3 * 4 - 4, i / 3 * 2.5f + 0.5f, 0);
		}
		static void Prefabs_Matematicas5c_Topito(GameObject root)
		{
			var topito = Get<TopitoControllerMatematicas5c>(Add(root, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(TopitoControllerMatematicas5c)));
			Body13(root, true);
			Get<BoxCollider2D>(root).size = new Vector2(2, 2);
			topito.spriteList = new[] { Resources.Load<Sprite>("Sprites/topito") };
			topito.content = Obj("content", root);
			topito.capacity = Obj("capacity", topito.content, typeof(SpriteRenderer), typeof(Reubicador));
			topito.weight = Obj("weight", topito.content, typeof(SpriteRenderer), typeof(Reubicador));
			topito.distance = Obj("distance", topito.content, typeof(SpriteRenderer), typeof(Reubicador));
			topito.text = Get<TextMesh>(Obj("text", topito.content, typeof(TextMesh), typeof(MeshRenderer), typeof(Reubicador)));
			topito.sprite = Obj("sprite", root, typeof(SpriteRenderer));
			topito.house = Obj("house", root, typeof(HouseControllerMatematicas5c));
			Get<HouseControllerMatematicas5c>(topito.house).front = Obj("front", topito.house, typeof(SpriteRenderer));
			Get<HouseControllerMatematicas5c>(topito.house).back = Obj("back", topito.house, typeof(SpriteRenderer));
		}
	}
}
