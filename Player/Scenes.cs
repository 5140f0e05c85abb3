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
		/// <summary>SceneLoad's build (modeCompileAux) and store (CompilarPlataforma) by name, as the Player's settings give them; null keeps the scene's.</summary>
		public static string Build, Store;

		public static readonly string[] Order = { "SceneLoad", "SceneLogin", "SceneManagerProfile", "SceneMain", "SceneLevels" };

		public static Action Get(string name)
		{
			MethodInfo m = typeof(Scenes).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, Type.EmptyTypes, null);
			if (m == null || m.ReturnType != typeof(void)) return null;
			return () => { MainCamera(); m.Invoke(null, null); };
		}

		/// <summary>The first scene: the presentation robot greets while the app boots; a tap on the cover goes on.</summary>
		static void SceneLoad()
		{
			var robot = Obj("PackRobotCustomSpeakFloat", (Transform)null, typeof(Animation), typeof(Robot));
			Get<Animation>(robot)["EnterRightToLeft"].length = 1;
			var speak = Get<Robot>(robot).GESpeak = Obj("GESpeak", robot);
			Obj("questiontext", speak, typeof(TextMesh));
			var position = Obj("GEPositionRobotito", robot, typeof(Animation));
			Get<Animator>(Obj("Robotito", position, typeof(Animator))).runtimeAnimatorController = new RuntimeAnimatorController { name = "Robotito" };
			Get<Robot>(robot).Fuego = Obj("Fuego", robot, typeof(Animation));
			Obj("PresentacionLoad", (Transform)null, typeof(PresentaciónLoad));

			var sound = Obj("SoundManagerBackGround", (Transform)null, typeof(AudioSource), typeof(AudioManager));
			var cover = Obj("CanvasPortada", (Transform)null, typeof(Canvas));
			Obj("ImagePortada", cover, typeof(UnityEngine.UI.Image));
			var load = Get<SceneLoad>(Obj("SceneLoad", (Transform)null, typeof(SceneLoad)));
			load.modeDeveloper = true;
			load.languageAppForced = SystemLanguage.Unknown;
			load.versionAppAssetsBundle = "1";
			if (Build != null) load.modeCompileAux = (SystemConfig.ModeCompile)Enum.Parse(typeof(SystemConfig.ModeCompile), Build);
			if (Store != null) load.CompilarPlataforma = (SystemConfig.CompilarPlataforma)Enum.Parse(typeof(SystemConfig.CompilarPlataforma), Store);
			if (load.CompilarPlataforma == SystemConfig.CompilarPlataforma.AppleStore) Application.platform = RuntimePlatform.IPhonePlayer; // an App Store build runs on an iPhone
			load.canvasPortada = cover;
			load.soundManager = Get<AudioManager>(sound);
			Get<UnityEngine.UI.Button>(Obj("ButtonPortada", cover, typeof(UnityEngine.UI.Button))).onClick.AddListener(() => load.ShowPortada(false));
			cover.SetActive(false);
			Obj("MembershipBridge", (Transform)null, typeof(MembershipBridge)); // an operator's subscription bridge
		}
	}
}
