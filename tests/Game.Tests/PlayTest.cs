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
		/// <summary>A finger put down on the object and lifted (KeyListener reads touches).</summary>
		protected static void Touch(GameObject g) { Host.Touch(g); }
		protected static void Type(string name, string text) { Host.Command("type " + name + " " + text); }
		protected static GameObject Named(string name) { return Host.Named(name); }
		/// <summary>The Player's commands, a line each, as a child gives them (tap, touch, drag, hold, key, wait...).</summary>
		protected static void Do(params string[] commands) { foreach (string c in commands) Host.Command(c); }

		/// <summary>Runs frames until done, for at most 10 s of real time (what the game does on threads takes real time).</summary>
		protected static void RunUntil(Func<bool> done)
		{
			for (var t = DateTime.Now; !done() && DateTime.Now - t < TimeSpan.FromSeconds(10);) Run(0.1f);
		}

		/// <summary>
		/// Plays a game as a child would (the app started first when the test has not started it): chosen from the catalogue by its Configtitle, the level set
		/// as the levels screen sets it, its scene loaded, the start panel's play button tapped, a
		/// moment run; returns the level's controller.
		/// </summary>
		protected static LevelController Play(string game, int level = 1)
		{
			if (string.IsNullOrEmpty(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name))
			{
				Load("SceneLoad");
				RunUntil(() => LTController.getInstance().getText("gameResult") != "");
			}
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
