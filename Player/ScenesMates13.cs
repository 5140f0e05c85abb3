using System;
using System.Linq;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The game scenes of the maths games of courses 5 and 6 and of the science games.</summary>
	public static partial class Scenes
	{
		/// <summary>
		/// What each of these game scenes holds: its sound manager, the camera rig the game controller
		/// moves to the game screen (marker 4), the solutions settings, the menu background, and the game
		/// controller with one inactive level object per level, each with the game's level controller
		/// and its number (level 5 is the bonus level).
		/// </summary>
		static T[] Levels13<T>(int count = 5) where T : LevelController
		{
			Obj("_AudioManager", (Transform)null, typeof(AudioSource), typeof(AudioManager));
			var rig = Get<CameraControllerGames>(Obj("cameraController", (Transform)null, typeof(CameraControllerGames)));
			rig._positionMarkers = Enumerable.Range(0, 5).Select(i => Obj("Marker" + i, rig.gameObject)).ToArray();
			foreach (GameObject m in rig._positionMarkers) m.transform.position = new Vector3(0, 0, -10);
			Obj("MenuSolutionsController", (Transform)null, typeof(MenuSolutionsController));
			Obj("fondo_level", (Transform)null, typeof(SpriteRenderer));
			var game = Get<GameController>(Obj("GameController", (Transform)null, typeof(GameController)));
			game.levels = new GameObject[count];
			var levels = new T[count];
			for (int i = 0; i < count; i++)
			{
				game.levels[i] = Obj("Level" + (i + 1), game.gameObject);
				game.levels[i].SetActive(false);
				levels[i] = (T)game.levels[i].AddComponent(typeof(T));
				levels[i].level = i + 1;
				levels[i].level5Bonus = i == 4;
			}
			return levels;
		}

		static GameObject Asset13(string path) { return Resources.Load<GameObject>("Prefabs/" + path); }

		/// <summary>Numbers rain from the clouds; the ship catches the result of the sum.</summary>
		static void Matematicas5()
		{
			Obj("cielo_matematicas5", (Transform)null, typeof(SpriteRenderer));
			Obj("questiontext", Obj("TextoBonus", (Transform)null), typeof(TextMesh));
			foreach (string name in new[] { "GEBorderLeftClouds", "GEBottom", "GEInstantiateDropStart", "GEInstantiateDropFinish", "GEBorderLeft", "GEBorderRight" })
				Obj(name, (Transform)null);
			Get<BoxCollider2D>(Obj("GEBottomEarth", (Transform)null, typeof(BoxCollider2D))).size = new Vector2(40, 1);
			foreach (var l in Levels13<LevelControllerMatematicas5>())
			{
				l.progressBarTimerGame = Asset13("Mates13/ProgressBarTimerGame");
				l.GEHeartController = Asset13("Mates13/HeartController");
				l.geAnswerLevel = Asset13("Matematicas5/Answer");
				l.GEShip = Asset13("Matematicas5/Ship");
				l.GECloud = Asset13("Matematicas5/Cloud");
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
			foreach (string name in new[] { "GEBorderLeft", "GEBorderRight", "GEBottom", "GETop" })
				Get<BoxCollider2D>(Obj(name, (Transform)null, typeof(BoxCollider2D))).size = new Vector2(40, 0.2f);
			foreach (var l in Levels13<LevelControllerMatematicas5b>())
			{
				l.progressBarTimerGame = Asset13("Mates13/ProgressBarTimerGame");
				l.GEHeartController = Asset13("Mates13/HeartController");
				l.geShip = Asset13("Matematicas5b/Ship");
				l.geAnswerLevel = Asset13("Matematicas5b/Enemy");
				l.GEStarBonus = Asset13("Matematicas5b/Star");
				l.geMiniEnemy = Asset13("Matematicas5b/MiniEnemy");
				l.geBlock = Asset13("Matematicas5b/Block");
				l.speedBulletShip = new Vector2(0, 300);
				l.totalMiniEnemiesColumns = 5;
				l.totalMiniEnemiesRows = 3;
				l.minTimeToShootMiniEnemies = 2;
				l.maxTimeToShootMiniEnemies = 4;
			}
		}
	}
}
