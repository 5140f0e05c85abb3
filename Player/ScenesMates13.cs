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
		static T[] Levels13<T>() where T : LevelController
		{
			Obj("fondo_level", (Transform)null, typeof(SpriteRenderer));
			T[] levels = Enumerable.Range(1, 5).Select(n => Level<T>(n)).ToArray();
			GameScene(levels);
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

		/// <summary>Science2a: the answers' level template on a plain background.</summary>
		static void Science2a()
		{
			Obj("GELevelBackGround", (Transform)null, typeof(SpriteRenderer));
			Levels13<LevelControllerScience2a>();
		}

		/// <summary>Creatures pop out of their houses holding a capacity, weight or distance; the child taps the one asked for.</summary>
		static void Matematicas5c()
		{
			foreach (var l in Levels13<LevelControllerMatematicas5c>())
			{
				l.GELevel = Asset13("Matematicas5c/Level");
				l.GETopito = Asset13("Matematicas5c/Topito");
				l.housesColor = Color.white;
			}
		}
	}
}
