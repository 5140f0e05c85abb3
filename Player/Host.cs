using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
	/// <summary>
	/// Does the host's part: points the engine at the scene and prefab tables, starts the platform
	/// server stand-in and sends http traffic to it, loads the first scene and turns input lines into
	/// frames, taps, typing and keys.
	/// </summary>
	public static class Host
	{
		public const string FirstScene = "SceneLoad";
		public static Server.PlatformServer Server;

		/// <summary>A fresh engine whose saved data lives in dataPath, with the server stand-in running.</summary>
		public static void Setup(string dataPath)
		{
			Directory.CreateDirectory(dataPath);
			Application.persistentDataPath = dataPath;
			Engine.Reset();
			ResetStatics();
			Engine.SceneTable = Scenes.Get;
			Engine.PrefabTable = Prefabs.Get;
			SceneManager.BuildOrder = Scenes.Order.ToList();
			if (Server == null)
			{
				Server = new Server.PlatformServer();
				Server.Start();
				// HttpClient reads the proxy setting once, at its first request.
				Environment.SetEnvironmentVariable("http_proxy", Server.Url);
			}
			else lock (Server)
			{
				// the server outlives the app, but each run starts from an empty one
				Server.Accounts.Clear(); Server.Messages.Clear(); Server.Battles.Clear(); Server.Moves.Clear(); Server.Maintenance.Clear();
				Server.Translations.Clear(); Server.Requests.Clear(); Server.Metrics.Clear(); Server.Events.Clear();
			}
		}

		/// <summary>A program start: the game's and the libraries' static state as when first loaded.</summary>
		static void ResetStatics()
		{
			foreach (var asm in new[] { typeof(SceneLoad).Assembly, typeof(LeanTween).Assembly })
				foreach (Type t in asm.GetTypes().Where(t => !t.ContainsGenericParameters))
				{
					foreach (var f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
					if (t.TypeInitializer != null) Rerun(t.TypeInitializer);
				}
		}

		/// <summary>Runs a static constructor again (reflection's Invoke does not run one that has run).</summary>
		static void Rerun(System.Reflection.ConstructorInfo cctor)
		{
			var m = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, cctor.DeclaringType.Module, true);
			var il = m.GetILGenerator();
			il.Emit(System.Reflection.Emit.OpCodes.Call, cctor);
			il.Emit(System.Reflection.Emit.OpCodes.Ret);
			m.Invoke(null, null);
		}

		/// <summary>Loads a scene at once, as the engine does at the end of a frame.</summary>
		public static void Load(string scene)
		{
			SceneManager.LoadScene(scene);
			Engine.Step();
		}

		/// <summary>Runs one input line; false at Application.Quit.</summary>
		public static bool Command(string line)
		{
			string[] p = line.Trim().Split(new[] { ' ' }, 3);
			switch (p[0])
			{
				case "": case "#": break;
				case "wait": Engine.Run(float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture)); break;
				case "tap": Tap(Named(line.Trim().Substring(4))); break;
				case "touch": Touch(Named(line.Trim().Substring(6))); break;
				case "type": Named(p[1]).GetComponent<InputField>().Type(p.Length > 2 ? p[2] : ""); Engine.Step(); break;
				case "key": Key(Input.ParseKey(p[1])); break;
				case "screen": Console.Write(Screen()); break;
				default: if (!p[0].StartsWith("#")) Console.WriteLine("unknown command: " + line); break;
			}
			return !Engine.quit;
		}

		/// <summary>The active object of that name (a path also works).</summary>
		public static GameObject Named(string name)
		{
			GameObject g = GameObject.Find(name);
			if (g == null) throw new ArgumentException("no active object named " + name);
			return g;
		}

		/// <summary>A tap: the object's Button or Toggle, else the mouse pressed on it for a frame (OnMouseDown, then OnMouseUpAsButton and OnMouseUp).</summary>
		public static void Tap(GameObject g)
		{
			Button b = g.GetComponent<Button>();
			Toggle t = g.GetComponent<Toggle>();
			if (b != null) b.OnPointerClick(null);
			else if (t != null) t.OnPointerClick(null);
			else
			{
				Camera cam = Camera.main;
				Vector3 at = cam == null ? Vector3.zero : cam.WorldToScreenPoint(g.transform.position);
				Input.SetMouse(0, true, at);
				Send(g, "OnMouseDown");
				Engine.Step();
				Input.SetMouse(0, false, at);
				Send(g, "OnMouseUpAsButton"); // the engine sends it before OnMouseUp
				Send(g, "OnMouseUp");
			}
			Engine.Step();
		}
		/// <summary>A finger on the object's screen point for a frame (touch began, then ended), as KeyListener reads it.</summary>
		public static void Touch(GameObject g)
		{
			Vector2 at = Camera.main.WorldToScreenPoint(g.transform.position);
			Input.SetTouches(new UnityEngine.Touch { phase = TouchPhase.Began, position = at });
			Engine.Step();
			Input.SetTouches(new UnityEngine.Touch { phase = TouchPhase.Ended, position = at });
			Engine.Step();
		}
		static void Send(GameObject g, string message)
		{
			foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>()) if (m.enabled) Engine.Call(m, message);
		}

		public static void Key(KeyCode k)
		{
			Input.PressKey(k);
			Engine.Step();
			Input.ReleaseKey(k);
			Engine.Step();
		}

		/// <summary>Each active Text, TextMesh and InputField, a line each: name: text.</summary>
		public static string Screen()
		{
			var w = new StringWriter();
			foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>()) w.WriteLine(t.name + ": " + t.text);
			foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>()) w.WriteLine(t.name + ": " + t.text);
			foreach (InputField t in UnityEngine.Object.FindObjectsOfType<InputField>()) w.WriteLine(t.name + ": " + t.text);
			return w.ToString();
		}
	}

	public static class Program
	{
		/// <summary>Starts the game at its first scene and plays the input lines; PLAYER_DATA names the saved-data folder, PLAYER_BUILD and PLAYER_STORE the build and store.</summary>
		public static int Main(string[] args)
		{
			string data = Environment.GetEnvironmentVariable("PLAYER_DATA") ?? Path.Combine(Path.GetTempPath(), "game-player");
			Scenes.Build = Environment.GetEnvironmentVariable("PLAYER_BUILD");
			Scenes.Store = Environment.GetEnvironmentVariable("PLAYER_STORE");
			Host.Setup(data);
			Host.Load(Host.FirstScene);
			string line;
			while ((line = Console.In.ReadLine()) != null)
				if (!Host.Command(line)) break;
			Host.Server.Stop();
			return 0;
		}
	}
}
