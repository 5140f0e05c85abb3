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

		/// <summary>Runs one input line; false at Application.Quit. A name that matches no active object is said, and the session goes on.</summary>
		public static bool Command(string line)
		{
			string[] p = line.Trim().Split(new[] { ' ' }, 3);
			string rest = line.Trim().Substring(p[0].Length).Trim();
			try
			{
				switch (p[0])
				{
					case "": case "#": break;
					case "wait": Engine.Run(Seconds(p[1])); break;
					case "tap": { Vector3 at; GameObject g = Aim(rest, out at); Tap(g, at); break; }
					case "touch": { Vector3 at; Aim(rest, out at); Finger(null, at, at, 0, false); break; }
					case "drag": { string[] q = p[2].Split(' '); Drag(p[1], q[0], q.Length > 1 ? Seconds(q[1]) : 0.5f, q.Length > 2 ? Seconds(q[2]) : 0); break; }
					case "hold": Hold(rest.Substring(0, rest.LastIndexOf(' ')), Seconds(rest.Substring(rest.LastIndexOf(' ') + 1))); break;
					case "type": Named(p[1]).GetComponent<InputField>().Type(p.Length > 2 ? p[2] : ""); Engine.Step(); break;
					case "key": Key(Input.ParseKey(p[1])); break;
					case "screen": Console.Write(Screen()); break;
					default: if (!p[0].StartsWith("#")) Console.WriteLine("unknown command: " + line); break;
				}
			}
			catch (ArgumentException e) { Console.WriteLine(e.Message); }
			return !Engine.quit;
		}
		static float Seconds(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

		/// <summary>The active object of that name (a path also works); NAME#i is the i-th active object of that name, in the order screen lists them.</summary>
		public static GameObject Named(string name)
		{
			int hash = name.LastIndexOf('#'), i;
			GameObject g = hash > 0 && int.TryParse(name.Substring(hash + 1), out i)
				? UnityEngine.Object.FindObjectsOfType<GameObject>().Where(o => o.name == name.Substring(0, hash)).Skip(i).FirstOrDefault()
				: GameObject.Find(name);
			if (g == null) throw new ArgumentException("no active object named " + name);
			return g;
		}
		/// <summary>What a command aims at: a world point x,y (with the object whose collider is there, if any), or a named object and its position.</summary>
		static GameObject Aim(string name, out Vector3 at)
		{
			string[] xy = name.Split(',');
			float x, y;
			var f = System.Globalization.CultureInfo.InvariantCulture;
			if (xy.Length == 2 && float.TryParse(xy[0], System.Globalization.NumberStyles.Float, f, out x) && float.TryParse(xy[1], System.Globalization.NumberStyles.Float, f, out y))
			{
				at = new Vector3(x, y, 0);
				Collider2D c = Physics2D.OverlapPoint(at);
				return c == null ? null : c.gameObject;
			}
			GameObject g = Named(name);
			at = g.transform.position;
			return g;
		}
		static Vector3 OnScreen(Vector3 world) { return Camera.main == null ? Vector3.zero : Camera.main.WorldToScreenPoint(world); }

		/// <summary>A tap: the object's Button or Toggle, else the mouse pressed on it for a frame (OnMouseDown, then OnMouseUpAsButton and OnMouseUp).</summary>
		public static void Tap(GameObject g) { Tap(g, g.transform.position); }
		static void Tap(GameObject g, Vector3 world)
		{
			Button b = g == null ? null : g.GetComponent<Button>();
			Toggle t = g == null ? null : g.GetComponent<Toggle>();
			if (b != null) b.OnPointerClick(null);
			else if (t != null) t.OnPointerClick(null);
			else
			{
				Vector3 at = OnScreen(world);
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
		public static void Touch(GameObject g) { Finger(null, g.transform.position, g.transform.position, 0, false); }

		/// <summary>
		/// A finger and the mouse pressed on from (OnMouseDown to g), moved in steps to to over the seconds given
		/// (touch Moved, OnMouseDrag), or held still there (Stationary) when it does not move, held still on to for rest seconds, then released (OnMouseUp).
		/// </summary>
		static void Finger(GameObject g, Vector3 from, Vector3 to, float seconds, bool moves, float rest = 0)
		{
			Vector2 last = OnScreen(from);
			Input.SetTouches(new UnityEngine.Touch { phase = TouchPhase.Began, position = last });
			Send(g, "OnMouseDown");
			Engine.Step();
			int n = (int)Math.Round(seconds / Engine.FrameTime), r = (int)Math.Round(rest / Engine.FrameTime);
			for (int i = 1; i <= n + r; i++)
			{
				Vector2 at = OnScreen(Vector3.Lerp(from, to, Math.Min(1f, (float)i / n)));
				Input.SetTouches(new UnityEngine.Touch { phase = moves && i <= n ? TouchPhase.Moved : TouchPhase.Stationary, position = at, deltaPosition = at - last, deltaTime = Engine.FrameTime });
				last = at;
				Send(g, "OnMouseDrag");
				Engine.Step();
			}
			Input.SetTouches(new UnityEngine.Touch { phase = TouchPhase.Ended, position = last });
			if (!moves) Send(g, "OnMouseUpAsButton");
			Send(g, "OnMouseUp");
			Engine.Step();
		}
		/// <summary>drag FROM TO [SECONDS] [REST]: pressed on FROM, moved to TO, held still there for REST, released.</summary>
		static void Drag(string from, string to, float seconds, float rest)
		{
			Vector3 a, b;
			GameObject g = Aim(from, out a);
			Aim(to, out b);
			Finger(g, a, b, seconds, true, rest);
		}
		/// <summary>hold NAME SECONDS: pressed on the object and held still, then released.</summary>
		static void Hold(string name, float seconds)
		{
			Vector3 a;
			GameObject g = Aim(name, out a);
			Finger(g, a, a, seconds, false);
		}
		static void Send(GameObject g, string message)
		{
			if (g != null) Engine.SendMouse(() => { foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>()) if (m.enabled) Engine.Call(m, message); });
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
