using System;
using System.Reflection;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// The scene table: each scene is a static method named as the scene (in any part of this class),
	/// building the objects its scripts look up by name, the scripts on them and the inspector values
	/// they cannot run without. What is left empty gets a blank placeholder from the engine.
	/// </summary>
	public static partial class Scenes
	{
		public static readonly string[] Order = { "SceneLoad" };

		public static Action Get(string name)
		{
			MethodInfo m = typeof(Scenes).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, Type.EmptyTypes, null);
			if (m == null || m.ReturnType != typeof(void)) return null;
			return () => { MainCamera(); m.Invoke(null, null); };
		}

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
