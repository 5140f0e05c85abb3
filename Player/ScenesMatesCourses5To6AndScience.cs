using System;
using System.Linq;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The game scenes of the maths games of courses 5 and 6 and of the science games.</summary>
	public static partial class Scenes
	{
		/// <summary>The five levels of one of these games in its game scene, with the menu background (level 5 is the bonus level).</summary>
		static T[] GameLevels<T>() where T : LevelController
		{
			Obj("fondo_level", (Transform)null, typeof(SpriteRenderer));
			T[] levels = Enumerable.Range(1, 5).Select(n => Level<T>(n)).ToArray();
			GameScene(levels);
			return levels;
		}

		static GameObject Prefab(string path) { return Resources.Load<GameObject>("Prefabs/" + path); }

		/// <summary>Numbers rain from the clouds; the ship catches the result of the sum.</summary>
		static void Matematicas5()
		{
			Obj("cielo_matematicas5", (Transform)null, typeof(SpriteRenderer));
			Obj("questiontext", Obj("TextoBonus", (Transform)null), typeof(TextMesh));
			foreach (string name in new[] { "GEBorderLeftClouds", "GEBottom", "GEInstantiateDropStart", "GEInstantiateDropFinish", "GEBorderLeft", "GEBorderRight" })
				Obj(name, (Transform)null);
			Get<BoxCollider2D>(Obj("GEBottomEarth", (Transform)null, typeof(BoxCollider2D))).size = new Vector2(40, 1);
			foreach (var l in GameLevels<LevelControllerMatematicas5>())
			{
				l.geAnswerLevel = Prefab("Matematicas5/Answer");
				l.GEShip = Prefab("Matematicas5/Ship");
				l.GECloud = Prefab("Matematicas5/Cloud");
				l.minFailsAnswers = 4;
				l.maxFailsAnswers = 8;
				l.storm = l.level >= 4;
			}
		}

		/// <summary>The ship shoots the enemy that carries the number completing the sum, under a squad of small enemies.</summary>
		static void Matematicas5b()
		{
			Obj("cielo_matematicas5b", (Transform)null, typeof(SpriteRenderer));
			Obj("questiontext", Obj("TextoBonus", (Transform)null), typeof(TextMesh));
			// The side borders stand upright at the screen's edges and stop the ship there.
			foreach (string name in new[] { "GEBorderLeft", "GEBorderRight", "GEBottom", "GETop" })
				Get<BoxCollider2D>(Obj(name, (Transform)null, typeof(BoxCollider2D))).size = name.StartsWith("GEBorder") ? new Vector2(0.2f, 40) : new Vector2(40, 0.2f);
			foreach (var l in GameLevels<LevelControllerMatematicas5b>())
			{
				l.geShip = Prefab("Matematicas5b/Ship");
				l.geAnswerLevel = Prefab("Matematicas5b/Enemy");
				l.GEStarBonus = Prefab("Matematicas5b/Star");
				l.geMiniEnemy = Prefab("Matematicas5b/MiniEnemy");
				l.geBlock = Prefab("Matematicas5b/Block");
				l.speedBulletShip = new Vector2(0, 300);
				l.totalMiniEnemiesColumns = 5;
				l.totalMiniEnemiesRows = 3;
				l.minTimeToShootMiniEnemies = 2;
				l.maxTimeToShootMiniEnemies = 4;
			}
		}

		/// <summary>Science1c and Science2a: the level template of the science quizzes on its background, with an answer to touch.</summary>
		static void Science1c() { ScienceQuiz<LevelControllerScience1c>(l => { l.sprtBackGroundGame = Background16By9(); l.geAnswer = Prefab("Science/Answer"); }); }
		static void Science2a() { ScienceQuiz<LevelControllerScience2a>(l => { l.sprtBackGroundGame = Background16By9(); l.geAnswer = Prefab("Science/Answer"); }); }
		static void ScienceQuiz<T>(Action<T> set) where T : LevelController
		{
			Obj("GELevelBackGround", (Transform)null, typeof(SpriteRenderer));
			foreach (var l in GameLevels<T>()) set(l);
		}

		/// <summary>A background picture of 16 by 9 units, which the level fits the camera to.</summary>
		internal static Sprite Background16By9() { return Sprite.Create(new Texture2D(1600, 900), new Rect(0, 0, 1600, 900), new Vector2(0.5f, 0.5f)); }

		/// <summary>Creatures pop out of their houses holding a capacity, weight or distance; the child taps the one asked for.</summary>
		static void Matematicas5c()
		{
			foreach (var l in GameLevels<LevelControllerMatematicas5c>())
			{
				l.GELevel = Prefab("Matematicas5c/Level");
				l.GETopito = Prefab("Matematicas5c/Topito");
				l.housesColor = Color.white;
			}
		}

		/// <summary>Waves of answer bubbles cross space; the child flies the ship into the power that is the product.</summary>
		static void Matematicas6()
		{
			foreach (var l in GameLevels<LevelControllerMatematicas6>())
			{
				l.geShip = Prefab("Matematicas6/NaveMatematicas6");
				l.geJumpButton = Prefab("Matematicas6/JumpButton");
				l.geShootButton = Prefab("Matematicas6/ShootButton");
				l.geBlockAnswers = Prefab("Matematicas6/BlockAnswers");
				l.geBubble = Prefab("Matematicas6/Bubble");
				l.geAsteroid = Prefab("Matematicas6/GEAsteroid");
				// Seconds a wave or an asteroid takes to cross the screen, shorter with difficulty.
				l.minDifficulty = 12;
				l.maxDifficulty = 8;
			}
		}

		/// <summary>A row of answer gates comes down the road; the child steers the car through the right one.</summary>
		static void Matematicas6b()
		{
			foreach (var l in GameLevels<LevelControllerMatematicas6b>())
			{
				l.geCar = Prefab("Matematicas6b/Car");
				l.geSteeringWheel = Prefab("Matematicas6b/SteeringWheel");
				l.geGoal = Prefab("Matematicas6b/Goal");
				// Seconds a row of gates takes down the road, shorter with difficulty.
				l.minDifficulty = 6;
				l.maxDifficulty = 4;
			}
		}

		/// <summary>
		/// A claw holds a figure over three columns of containers going round their lanes; the child moves
		/// the claw with the buttons and drops the figure into the container with its number of sides
		/// while it is lit (in the nearest lane).
		/// </summary>
		static void Matematicas6c()
		{
			for (int i = 0; i < 3; i++)
			{
				var column = Obj("GEPositions" + (i + 1), (Transform)null);
				for (int lane = 0; lane < 3; lane++)
				{
					var at = Obj("Lane" + lane, column);
					at.transform.position = new Vector3(i * 4 - 4, lane * 1.2f - 3, 0);
					at.transform.localScale = Vector3.one * (1 - lane * 0.2f);
				}
			}
			var floor = Obj("LimitDown", (Transform)null, typeof(BoxCollider2D));
			floor.transform.position = new Vector3(0, -6, 0);
			Get<BoxCollider2D>(floor).size = new Vector2(40, 1);
			foreach (var l in GameLevels<LevelControllerMatematicas6c>())
			{
				l.geGeometrics = new[] { Prefab("Matematicas6c/Geometric0"), Prefab("Matematicas6c/Geometric1"), Prefab("Matematicas6c/Geometric2") };
				l.geContainer = Prefab("Matematicas6c/Container");
				Get<ButtonsControllerMatematicas6c>(Obj("Buttons", l.gameObject, typeof(ButtonsControllerMatematicas6c))).geButtonTemplate = Prefab("Matematicas6c/Button");
				// Seconds a container takes from one lane to the next, shorter with difficulty.
				l.minDifficulty = 2;
				l.maxDifficulty = 1.2f;
			}
		}

		/// <summary>A patient walks into the surgery; the child puts the stethoscope on the body part asked for.</summary>
		static void Science1a()
		{
			Obj("GELevelBackGround", (Transform)null, typeof(SpriteRenderer));
			Obj("GEpositionPersonMedical", (Transform)null).transform.position = new Vector3(0, -1, 0);
			Obj("GEpositionPersonExit", (Transform)null).transform.position = new Vector3(-12, -1, 0);
			Obj("GEpositionStethoscope", (Transform)null).transform.position = new Vector3(6, -3, 0);
			foreach (var l in GameLevels<LevelControllerScience1a>())
			{
				l.sprtBackGroundGame = Background16By9();
				l.gePerson = Prefab("Science1a/Person");
				l.geStethoscope = Prefab("Science1a/Stethoscope");
				l.gePanelXRays = Prefab("Science1a/PanelXRays");
				l.initialScaleStethoscope = l.initialScaleStethoscopeType3 = l.initialScaleStethoscopeType4 = 1;
				l.positionCameraType3 = l.positionCameraType4 = new Vector3(0, 0, -10);
				l.sizeOrthographicType3 = l.sizeOrthographicType4 = 3;
				// Two wrong body parts are shown beside the right one.
				l.maxDifficulty = 2;
				// Levels 1 and 3 have 7 and 6 patients, and none comes twice.
				if (l.level == 1) l.exercise = 7;
				if (l.level == 3) l.exercise = 6;
			}
		}
	}
}
