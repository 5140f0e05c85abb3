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
		/// <summary>Runs frames until the condition holds (work the game hands to its own threads), at most the given game time.</summary>
		protected static void RunUntil(Func<bool> done, float seconds = 10)
		{
			for (float t = 0; t < seconds && !done(); t += Engine.FrameTime) Engine.Step();
		}
		protected static void Tap(string name) { Host.Tap(Host.Named(name)); }
		protected static void Type(string name, string text) { Host.Command("type " + name + " " + text); }
		protected static GameObject Named(string name) { return Host.Named(name); }
	}
}
