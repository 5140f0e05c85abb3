// Engine stand-in (UnityEngine): time, logging, application, PlayerPrefs on disk, Resources,
// scene management, input and screen, as the host (Player or a test) sets them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class Time
	{
		static float t, unscaled;
		internal static float levelLoadTime;
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// The setter does nothing, and the value always comes from the host's frame time; in
		/// Unity, setting it changes the physics step.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameTime; } set { } }
		/// <summary>
		/// This is not smoothed here, unlike Unity.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float time { get { return t; } }
		public static float fixedTime { get { return t; } }
		public static float unscaledTime { get { return unscaled; } }
		/// <summary>
		/// This follows the time the host advances, not the wall clock that Unity uses.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaled; } }
		public static float timeSinceLevelLoad { get { return t - levelLoadTime; } }
		public static int frameCount { get; private set; }
		internal static void Advance(float dt)
		{
			frameCount++; unscaled += dt; unscaledDeltaTime = dt;
			deltaTime = dt * timeScale; t += deltaTime;
		}
		internal static void Reset() { t = unscaled = levelLoadTime = 0; timeScale = 1; frameCount = 0; deltaTime = 0; }
	}

	public sealed class Debug
	{
		/// <summary>
		/// This is always true here.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object m) { Console.WriteLine(m); }
		public static void Log(object m, Object context) { Log(m); }
		public static void LogWarning(object m) { Console.WriteLine("Warning: " + m); }
		public static void LogWarning(object m, Object context) { LogWarning(m); }
		public static void LogError(object m) { Console.WriteLine("Error: " + m); }
		public static void LogError(object m, Object context) { LogError(m); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
		public static void LogFormat(string f, params object[] a) { Log(string.Format(f, a)); }
		public static void LogErrorFormat(string f, params object[] a) { LogError(string.Format(f, a)); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
		public static void Break() { }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WP8Player = 20 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
		Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
		Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public sealed class Application
	{
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.Spanish;
		public static string productName = "Game";
		public static string version = "1.0";
		public static string bundleIdentifier = "game";
		public static string identifier { get { return bundleIdentifier; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate = 30;
		public static bool runInBackground;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
		public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
		public static List<string> openedURLs = new List<string>();
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		public static void Quit() { Engine.quit = true; Debug.Log("Application.Quit"); }
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }
	}

	/// <summary>A dictionary saved as a file under persistentDataPath.</summary>
	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		static Dictionary<string, object> Data { get { if (data == null) Reload(); return data; } }
		internal static void Reload()
		{
			data = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split(new[] { '\t' }, 3);
				if (p.Length < 3) continue;
				string v = Uri.UnescapeDataString(p[2]);
				data[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? (object)int.Parse(v) : p[0] == "f" ? (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
			}
		}
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Data.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
				Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}
		/// <summary>
		/// Every change is written to disk at once; Unity writes preferences on Save or when the
		/// application quits.
		/// </summary>
		static void Set(string k, object v) { Data[k] = v; Save(); }
		public static void SetInt(string k, int v) { Set(k, v); }
		public static void SetFloat(string k, float v) { Set(k, v); }
		public static void SetString(string k, string v) { Set(k, v ?? ""); }
		public static int GetInt(string k, int d = 0) { object v; return Data.TryGetValue(k, out v) && v is int ? (int)v : d; }
		public static float GetFloat(string k, float d = 0) { object v; return Data.TryGetValue(k, out v) && v is float ? (float)v : d; }
		public static string GetString(string k, string d = "") { object v; return Data.TryGetValue(k, out v) && v is string ? (string)v : d; }
		public static bool HasKey(string k) { return Data.ContainsKey(k); }
		public static void DeleteKey(string k) { Data.Remove(k); Save(); }
		public static void DeleteAll() { Data.Clear(); Save(); }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
		public TextAsset(string text) { this.text = text; }
		public override string ToString() { return text; }
	}

	/// <summary>TextAssets from the Resources folder beside the binaries; prefabs from the host's table; art as blank placeholders.</summary>
	public sealed class Resources
	{
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly string[] textExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv" };
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, null); }
		public static Object Load(string path, Type type)
		{
			if (path == null) return null;
			if (type == null || type == typeof(GameObject) || type == typeof(Object))
			{
				GameObject p = Engine.Prefab(path);
				if (p != null || type == typeof(GameObject)) return p;
			}
			if (type == null || type == typeof(TextAsset) || type == typeof(Object))
			{
				string file = textExtensions.Select(e => Path.Combine(Folder, path + e)).FirstOrDefault(File.Exists);
				if (file != null) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
				if (type == typeof(TextAsset)) return null;
			}
			if (type == null) type = path.StartsWith("Sounds") || path.Contains("/Sounds") ? typeof(AudioClip) : path.StartsWith("Fonts") ? typeof(Font) : typeof(Texture2D);
			// Sprites and other art come back as blank placeholders named after the path, not
			// loaded from files.
			if (type == typeof(Sprite)) return Sprite.Blank(path);
			if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				Object o = (Object)Activator.CreateInstance(type);
				o.name = Path.GetFileName(path);
				return o;
			}
			return null;
		}
		/// <summary>
		/// At most one asset is returned, the one at that exact path; Unity loads every asset of
		/// the type in the folder.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object { T one = Load<T>(path); return one == null ? new T[0] : new[] { one }; }
		public static Object[] LoadAll(string path) { Object one = Load(path); return one == null ? new Object[0] : new[] { one }; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
		public static void UnloadAsset(Object o) { }
		/// <summary>
		/// The request is done at once, because the load runs synchronously.
		/// </summary>
		public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { asset = Load(path), isDone = true }; }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest { asset = Load<T>(path), isDone = true }; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1 : scene != null ? 0.9f : 0; } }
		public bool allowSceneActivation = true;
		public int priority;
	}
	public class ResourceRequest : AsyncOperation { public Object asset; }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int tapCount;
		public float deltaTime;
	}
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323, Mouse1, Mouse2
	}

	/// <summary>Mouse, touches and keys as the host sets them; a press lasts one frame.</summary>
	public sealed class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		static List<Touch> touchList = new List<Touch>();
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static bool multiTouchEnabled = true;
		public static bool touchSupported;
		public static string inputString { get; private set; }
		public static bool anyKey { get { return held.Count > 0 || mouse.Any(b => b); } }
		public static bool anyKeyDown { get { return down.Count > 0 || mouseDown.Any(b => b); } }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int i) { return touchList[i]; }
		public static bool GetMouseButton(int b) { return mouse[b]; }
		public static bool GetMouseButtonDown(int b) { return mouseDown[b]; }
		public static bool GetMouseButtonUp(int b) { return mouseUp[b]; }
		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static bool GetKeyDown(string k) { return GetKeyDown(ParseKey(k)); }
		public static bool GetKey(string k) { return GetKey(ParseKey(k)); }
		/// <summary>
		/// This is always false here; Unity reads the buttons set in the input settings.
		/// </summary>
		public static bool GetButtonDown(string b) { return false; }
		/// <summary>
		/// Only the arrow keys move the axes here, with no smoothing, and any other axis name gives
		/// 0; Unity smooths GetAxis, reads the configured keys, and throws on an unknown axis name.
		/// </summary>
		public static float GetAxis(string axis)
		{
			if (axis == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
			if (axis == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
			return 0;
		}
		public static float GetAxisRaw(string axis) { return GetAxis(axis); }
		public static KeyCode ParseKey(string k)
		{
			KeyCode c;
			if (Enum.TryParse(k, true, out c)) return c;
			if (k.Length == 1 && char.IsLetter(k[0])) return (KeyCode)char.ToLower(k[0]);
			return KeyCode.None;
		}

		// ---- set by the host ----
		public static void PressKey(KeyCode k) { held.Add(k); down.Add(k); if ((int)k < 128) inputString += (char)k; }
		public static void ReleaseKey(KeyCode k) { held.Remove(k); up.Add(k); }
		public static void SetMouse(int button, bool pressed, Vector3 position)
		{
			mousePosition = position;
			if (pressed && !mouse[button]) mouseDown[button] = true;
			if (!pressed && mouse[button]) mouseUp[button] = true;
			mouse[button] = pressed;
		}
		/// <summary>The fingers on the screen; the first also drives mouse button 0, as the engine simulates the mouse from touches.</summary>
		public static void SetTouches(params Touch[] t)
		{
			touchList = t.ToList();
			if (t.Length > 0) SetMouse(0, t[0].phase != TouchPhase.Ended && t[0].phase != TouchPhase.Canceled, t[0].position);
		}
		internal static void EndFrame()
		{
			down.Clear(); up.Clear(); inputString = "";
			for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
			for (int i = 0; i < touchList.Count; i++)
			{
				Touch t = touchList[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { touchList.RemoveAt(i--); continue; }
				if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved) { t.phase = TouchPhase.Stationary; touchList[i] = t; }
			}
		}
		internal static void Reset() { held.Clear(); EndFrame(); mouse = new bool[3]; touchList.Clear(); mousePosition = Vector3.zero; }
	}

	public struct Resolution { public int width, height, refreshRate; }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
	public sealed class Screen
	{
		public static int width = 1280, height = 720;
		public static float dpi = 160;
		public static bool fullScreen;
		public static int sleepTimeout;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}
	public sealed class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public sealed class SystemInfo
	{
		/// <summary>
		/// These device values are fixed strings here, not read from the machine.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "headless-device"; } }
		public static string deviceModel { get { return "headless"; } }
		public static string deviceName { get { return "headless"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static int systemMemorySize { get { return 4096; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }
	public struct Scene
	{
		string n; int index;
		public Scene(string name, int buildIndex) { n = name; index = buildIndex; }
		public string name { get { return n ?? ""; } }
		public int buildIndex { get { return index; } }
		public bool isLoaded { get { return n != null; } }
		public bool IsValid() { return n != null; }
	}
	/// <summary>Loads scenes by name from the host's scene table, at the end of the frame.</summary>
	public sealed class SceneManager
	{
		internal static Scene active;
		/// <summary>The build order, for scenes asked by index; set by the host.</summary>
		public static List<string> BuildOrder = new List<string>();
		public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
		internal static int IndexOf(string n) { return BuildOrder.IndexOf(n); }
		/// <summary>
		/// The event always reports Single mode.
		/// </summary>
		internal static void RaiseLoaded() { if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single); }
		public static int sceneCountInBuildSettings { get { return BuildOrder.Count; } }
		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(string name) { Engine.pendingScene = name; }
		/// <summary>
		/// The mode is ignored, so an additive load replaces the active scene; Unity keeps the
		/// loaded scenes when loading additively.
		/// </summary>
		public static void LoadScene(string name, LoadSceneMode mode) { LoadScene(name); }
		public static void LoadScene(int index) { LoadScene(BuildOrder[index]); }
		public static AsyncOperation LoadSceneAsync(string name) { return LoadSceneAsync(name, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
		{
			var op = new AsyncOperation { scene = name };
			Engine.asyncLoads.Add(op);
			return op;
		}
		public static AsyncOperation LoadSceneAsync(int index) { return LoadSceneAsync(BuildOrder[index]); }
	}
}
