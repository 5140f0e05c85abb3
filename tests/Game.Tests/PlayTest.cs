using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test starts a fresh engine with its own saved-data folder, as the Player does.</summary>
	public abstract class PlayTest
	{
		protected PlayTest()
		{
			Host.Setup(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		}
		protected static Server.PlatformServer Server { get { return Host.Server; } }
		protected static void Load(string scene) { Host.Load(scene); }
		protected static void Run(float seconds) { Engine.Run(seconds); }
		protected static void Tap(string name) { Host.Tap(Host.Named(name)); }
		protected static void Type(string name, string text) { Host.Command("type " + name + " " + text); }
		protected static GameObject Named(string name) { return Host.Named(name); }

		/// <summary>
		/// Plays a game as a child would: chosen from the catalogue by its Configtitle, the level set
		/// as the levels screen sets it, its scene loaded, the start panel's play button tapped, a
		/// moment run; returns the level's controller.
		/// </summary>
		protected static LevelController Play(string game, int level = 1)
		{
			GamesManager games = GamesManager.getInstance();
			if (games.myListSystemGames.Count == 0) games.LoadMyListSystemGames();
			games.myGameSelect = games.GetInfoGame(game);
			PlayerController.getInstance().dataSystem._level = level;
			PlayerController.getInstance().dataSystem._levelActualPlay = level;
			Load(games.myGameSelect.Configscenegame);
			Run(0.5f);
			Tap("ButtonPlay");
			Run(1f);
			return UnityEngine.Object.FindObjectOfType<LevelController>();
		}
	}
}
