// Engine stand-in (UnityEngine): the frame loop, the scripts' lifecycle by reflection, coroutines,
// Invoke, Instantiate and Destroy, and scene and prefab building from the host's tables.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal class Invocation { public MonoBehaviour owner; public string method; public float time, rate; }
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<float, Action>> scheduled = new List<KeyValuePair<float, Action>>();
		internal static bool prefabMode, loading;
		static List<Component> pendingAwake = new List<Component>();
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static string pendingScene;
		static List<Action> mouseMessages = new List<Action>();
		/// <summary>Sends a mouse message at its place in the next frame.</summary>
		public static void SendMouse(Action send) { mouseMessages.Add(send); }
		internal static List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		public static bool quit;

		/// <summary>The host's scene table: the builder of a scene by name, or null when there is none.</summary>
		public static Func<string, Action> SceneTable = n => null;
		/// <summary>The host's prefab table: the builder of a prefab by its Resources path, or null.</summary>
		public static Func<string, Action<GameObject>> PrefabTable = p => null;
		/// <summary>Seconds of game time a frame lasts.</summary>
		public static float FrameTime = 1f / 30f;

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }
		internal static void Register(GameObject g) { objects.Add(g); }
		internal static void Schedule(float time, Action a) { scheduled.Add(new KeyValuePair<float, Action>(time, a)); }

		/// <summary>Ends every object and state: a fresh engine, as at the program's start.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); mouseMessages.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear(); scheduled.Clear(); prefabs.Clear();
			pendingScene = null; asyncLoads.Clear(); quit = false; Time.Reset(); Input.Reset(); Random.InitState(1); PlayerPrefs.Reload(); Caching.CleanCache(); Application.platform = RuntimePlatform.WindowsEditor;
			SceneManager.active = new SceneManagement.Scene();
		}

		// ---- lifecycle ----
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo Method(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type x = t; x != null && m == null; x = x.BaseType)
				m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(i => i.Name == name && i.GetParameters().Length <= 1).OrderBy(i => i.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}
		/// <summary>Calls a script's message method (Awake, Update, OnMouseDown...) if it has one; an exception is logged.</summary>
		public static bool Call(Component c, string name, object arg = null)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null || c.destroyed) return false;
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, name);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return true;
		}
		internal static bool CallMessage(Component c, string name, object arg) { return Call(c, name, arg); }

		static bool Enabled(Component c) { return !(c is Behaviour) || ((Behaviour)c).enabled; }
		internal static void Added(Component c)
		{
			if (prefabMode || c.gameObject.isPrefab) return;
			if (loading) { pendingAwake.Add(c); return; }
			if (c is MonoBehaviour && c.gameObject.activeInHierarchy) Wake((MonoBehaviour)c);
		}
		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}
		internal static void ActivationChanged(GameObject g, bool active)
		{
			if (g.isPrefab || loading) return;
			var list = new List<MonoBehaviour>();
			Walk(g, list);
			foreach (MonoBehaviour b in list)
			{
				if (active) Wake(b);
				else
				{
					if (b.enabled && b.awoken) Call(b, "OnDisable");
					StopCoroutines(b, c => true);
				}
			}
		}
		static void Walk(GameObject g, List<MonoBehaviour> list)
		{
			if (!g.activeSelf) return;
			list.AddRange(g.components.OfType<MonoBehaviour>());
			foreach (Transform c in g.transform.children.ToList()) Walk(c.gameObject, list);
		}
		static List<MonoBehaviour> Running()
		{
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => b.enabled && !b.destroyed && b.awoken).ToList();
		}
		/// <summary>Calls name on each running behaviour that has started (one made during this frame starts in the next, before its first Update).</summary>
		static void Each(string name)
		{
			foreach (MonoBehaviour b in Running()) if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, name);
		}

		/// <summary>Runs one frame: Start, FixedUpdate and physics, Update, Invoke, coroutines, LateUpdate, destroys, scene loads.</summary>
		public static void Step()
		{
			// a frame lasts a little real time too, so the game's own worker threads keep pace
			System.Threading.Thread.Sleep(1);
			// Each frame adds the fixed FrameTime to game time, however long it really took; in
			// Unity, Time.deltaTime follows real time.
			Time.Advance(FrameTime);
			foreach (MonoBehaviour b in Running()) if (!b.started && b.enabled && !b.destroyed) { b.started = true; Call(b, "Start"); }
			// FixedUpdate and the physics step run exactly once per frame here. Unity instead runs
			// them zero or more times a frame on its own fixed timestep.
			Each("FixedUpdate");
			Physics2D.Step();
			Physics.Step();
			// the mouse messages (OnMouseDown, OnMouseDrag, OnMouseUp) come after physics and before Update
			var mouse = mouseMessages; mouseMessages = new List<Action>();
			foreach (Action a in mouse) a();
			Each("Update");
			foreach (var s in scheduled.Where(s => s.Key <= Time.time).ToList()) { scheduled.Remove(s); s.Value(); }
			foreach (Invocation i in invokes.Where(i => i.time <= Time.time).ToList())
			{
				if (i.rate >= 0) i.time += Math.Max(i.rate, FrameTime); else invokes.Remove(i);
				if (!i.owner.destroyed && i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method);
			}
			foreach (Coroutine c in coroutines.ToList()) Advance(c);
			coroutines.RemoveAll(c => c.done);
			Each("LateUpdate");
			// OnGUI is called once per frame here. Unity calls it once per GUI event, which can be
			// several times a frame, such as layout and repaint.
			Each("OnGUI");
			FlushDestroy();
			Input.EndFrame();
			foreach (AsyncOperation op in asyncLoads.Where(o => o.allowSceneActivation).ToList()) { asyncLoads.Remove(op); pendingScene = op.scene; op.isDone = true; }
			if (pendingScene != null) { string n = pendingScene; pendingScene = null; LoadScene(n); }
		}
		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds)
		{
			int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < n && !quit; i++) Step();
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var c = new Coroutine { owner = owner, method = method };
			if (routine == null) { c.done = true; return c; }
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		static void Advance(Coroutine c)
		{
			if (c.done) return;
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
			if (c.frame == Time.frameCount && c.started) return;
			c.frame = Time.frameCount; c.started = true;
			if (!Ready(c)) return;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; return; }
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				c.waiting = null;
				if (y is WaitForSecondsRealtime) { c.waitUntil = Time.realtimeSinceStartup + ((WaitForSeconds)y).seconds; c.waiting = y; return; }
				if (y is WaitForSeconds) { c.waitUntil = Time.time + ((WaitForSeconds)y).seconds; c.waiting = y; return; }
				if (y is Coroutine || y is WWW || y is AsyncOperation) { c.waiting = y; return; }
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				return;
			}
			c.done = true;
		}
		static bool Ready(Coroutine c)
		{
			object w = c.waiting;
			if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= c.waitUntil;
			if (w is WaitForSeconds) return Time.time >= c.waitUntil;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == owner && which(c))) c.done = true;
		}
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, rate = rate });
		}

		// ---- destroy ----
		static void FlushDestroy()
		{
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0]; toDestroy.RemoveAt(0);
				if (!o.destroyed) DestroyNow(o);
			}
		}
		internal static void DestroyNow(Object o)
		{
			if (o is GameObject)
			{
				GameObject g = (GameObject)o;
				foreach (Transform c in g.transform.children.ToList()) DestroyNow(c.gameObject);
				bool active = g.activeInHierarchy;
				foreach (Component c in g.components.ToList()) EndComponent(c, active);
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				g.destroyed = true;
				objects.Remove(g);
			}
			else if (o is Component)
			{
				Component c = (Component)o;
				EndComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}
		static void EndComponent(Component c, bool active)
		{
			if (c is MonoBehaviour)
			{
				MonoBehaviour b = (MonoBehaviour)c;
				if (active && b.enabled && b.awoken) Call(b, "OnDisable");
				if (b.awoken) Call(b, "OnDestroy");
				StopCoroutines(b, x => true);
				invokes.RemoveAll(i => i.owner == b);
			}
			c.destroyed = true;
		}

		// ---- scenes and prefabs ----
		internal static void LoadScene(string name)
		{
			Action build = SceneTable(name);
			if (build == null) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
			foreach (GameObject g in Live().Where(g => g.transform.parent == null && !g.keep)) DestroyNow(g);
			SceneManager.active = new SceneManagement.Scene(name, SceneManager.IndexOf(name));
			Time.levelLoadTime = Time.time;
			Console.WriteLine("[scene] " + name);
			Build(build);
			SceneManager.RaiseLoaded();
		}
		/// <summary>Builds objects with the lifecycle held back, fills empty inspector references, then wakes them.</summary>
		public static void Build(Action build)
		{
			bool was = loading;
			loading = true;
			int first = objects.Count;
			try
			{
				build();
				foreach (GameObject g in objects.Skip(first).ToList()) Placeholders.Fill(g);
			}
			finally { loading = was; }
			var wake = pendingAwake.ToList(); pendingAwake.Clear();
			foreach (MonoBehaviour b in wake.OfType<MonoBehaviour>()) if (!b.destroyed && b.gameObject.activeInHierarchy) Wake(b);
		}
		internal static GameObject Prefab(string path)
		{
			GameObject p;
			if (prefabs.TryGetValue(path, out p)) return p;
			Action<GameObject> build = PrefabTable(path);
			if (build == null) return null;
			bool was = prefabMode; prefabMode = true;
			try
			{
				p = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
				p.prefabPath = path;
				build(p);
				foreach (Transform t in p.GetComponentsInChildren<Transform>(true)) Placeholders.Fill(t.gameObject);
			}
			finally { prefabMode = was; }
			prefabs[path] = p;
			return p;
		}

		// ---- instantiate ----
		internal static Object Clone(Object original, Action<Transform> place)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
			if (src == null) { Object copy = original.ShallowCopy(); copy.name = original.name + "(Clone)"; return copy; }
			var map = new Dictionary<object, object>();
			GameObject root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (var pair in map.ToList()) if (pair.Key is Component) Remap((Component)pair.Value, map);
			if (place != null) place(root.transform);
			if (!loading) ActivationChanged(root, true);
			else pendingAwake.AddRange(root.GetComponentsInChildren<Component>(true));
			return (Object)map[original];
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
			g.activeSelfValue = src.activeSelfValue;
			if (!prefabMode) Register(g); else g.isPrefab = true;
			map[src] = g;
			Transform t = g.transform, st = src.transform;
			g.components.Clear();
			foreach (Component c in src.components.Where(c => !c.destroyed))
			{
				Component n = (Component)c.ShallowCopy();
				n.Attach(g);
				if (n is MonoBehaviour) { ((MonoBehaviour)n).awoken = false; ((MonoBehaviour)n).started = false; }
				g.components.Add(n);
				map[c] = n;
			}
			g.transformRef = (Transform)map[st];
			g.transform.children = new List<Transform>();
			g.transform.SetParentRaw(parent);
			foreach (Transform child in st.children) CopyTree(child.gameObject, g.transform, map);
			return g;
		}
		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "children" && t == typeof(Transform)) continue;
					object v = f.GetValue(c);
					if (v == null || f.IsInitOnly) continue;
					object m;
					if (map.TryGetValue(v, out m)) f.SetValue(c, m);
					else if (v is Events.UnityEventBase) f.SetValue(c, ((Events.UnityEventBase)v).Copy(o => map.TryGetValue(o, out object to) ? to : o));
					else if (v is Array)
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) { object e = a.GetValue(i); if (e != null && map.TryGetValue(e, out m)) a.SetValue(m, i); }
						f.SetValue(c, a);
					}
					else if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						IList l = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in (IList)v) l.Add(e != null && map.TryGetValue(e, out m) ? m : e);
						f.SetValue(c, l);
					}
				}
		}
	}
}
