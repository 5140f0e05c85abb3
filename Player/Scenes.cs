using System;
using System.Collections.Generic;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// The scene table: each scene by name, with the objects its scripts look up by name, the scripts
	/// on them and the inspector values they cannot run without. What is left empty gets a blank
	/// placeholder from the engine.
	/// </summary>
	public static class Scenes
	{
		public static readonly string[] Order = { "SceneLoad" };

		public static Action Get(string name)
		{
			Action build;
			if (!table.TryGetValue(name, out build)) return null;
			return () => { MainCamera(); build(); };
		}

		static readonly Dictionary<string, Action> table = new Dictionary<string, Action>
		{
			{ "SceneLoad", SceneLoad },
		};

		/// <summary>The first scene: the presentation robot greets while the app boots.</summary>
		static void SceneLoad()
		{
			var robot = Obj("PackRobotCustomSpeakFloat", (Transform)null, typeof(Animation), "Robot");
			Get<Animation>(robot)["EnterRightToLeft"].length = 1;
			var speak = Obj("GESpeak", robot);
			Obj("questiontext", speak, typeof(TextMesh));
			Obj("GEPositionRobotito", robot, typeof(Animation));
			Obj("PresentacionLoad", (Transform)null, "PresentaciónLoad");
		}
	}
}
