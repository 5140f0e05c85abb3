// Engine stand-in (UnityEngine): immediate-mode GUI (draws nothing), device and Android bridges
// (there is no device here), and the blank placeholders for inspector references left empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Matrix4x4
	{
		public Vector3 translation, scale; public Quaternion rotation;
		public static Matrix4x4 identity { get { return TRS(Vector3.zero, Quaternion.identity, Vector3.one); } }
		public static Matrix4x4 TRS(Vector3 t, Quaternion r, Vector3 s) { return new Matrix4x4 { translation = t, rotation = r, scale = s }; }
		public Vector3 MultiplyPoint(Vector3 p) { return translation + rotation * Vector3.Scale(scale, p); }
		public Vector3 MultiplyPoint3x4(Vector3 p) { return MultiplyPoint(p); }
	}
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, richText = true;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		/// <summary>
		/// Copies only font, fontSize and alignment, while Unity's copy constructor copies every
		/// property, so fontStyle, wordWrap, richText and normal start from their defaults here.
		/// </summary>
		public GUIStyle(GUIStyle other) { font = other.font; fontSize = other.fontSize; alignment = other.alignment; }
	}
	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
	public class GUIContent { public string text; public Texture image; public GUIContent() { } public GUIContent(string t) { text = t; } }
	public class GUISkin : Object { public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle(); }
	public sealed class GUI
	{
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static bool enabled = true;
		public static GUISkin skin = new GUISkin();
		public static void DrawTexture(Rect r, Texture t) { }
		public static void DrawTexture(Rect r, Texture t, ScaleMode m) { }
		public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alpha) { }
		public static void Label(Rect r, string t) { }
		public static void Label(Rect r, string t, GUIStyle s) { }
		public static void Box(Rect r, string t) { }
		/// <summary>
		/// Every Button overload here returns false, so code behind a button never runs; in Unity
		/// it returns true on the frame the button is clicked.
		/// </summary>
		public static bool Button(Rect r, string t) { return false; }
		public static bool Button(Rect r, string t, GUIStyle s) { return false; }
		public static bool Button(Rect r, Texture t) { return false; }
		public static bool Button(Rect r, Texture t, GUIStyle s) { return false; }
	}
	public sealed class GUILayout { public static void Label(string t) { } public static bool Button(string t) { return false; } }
	public sealed class GUIUtility { public static int hotControl; public static void ScaleAroundPivot(Vector2 s, Vector2 p) { } }

	public sealed class Handheld
	{
		public static int vibrations;
		/// <summary>
		/// Counts calls in vibrations, a field Unity's Handheld does not have; nothing vibrates.
		/// </summary>
		public static void Vibrate() { vibrations++; }
		public static void PlayFullScreenMovie(string path) { }
		public static void SetActivityIndicatorStyle(int style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	/// <summary>Android's Java bridge: there is no Java here, so calls log and answer the type's default.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; Debug.Log("[android] new " + className); }
		public void Call(string method, params object[] args) { Debug.Log("[android] " + className + "." + method); }
		public T Call<T>(string method, params object[] args) { Debug.Log("[android] " + className + "." + method); return default(T); }
		public void CallStatic(string method, params object[] args) { Call(method, args); }
		public T CallStatic<T>(string method, params object[] args) { return Call<T>(method, args); }
		public T Get<T>(string field) { return default(T); }
		public T GetStatic<T>(string field)
		{
			// Asking for an AndroidJavaObject gives a new logging object named className.field
			// instead of the default null, so calls chained on the result keep logging.
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + field);
			return default(T);
		}
		public void Set<T>(string field, T v) { }
		public void SetStatic<T>(string field, T v) { }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
	public delegate void AndroidJavaRunnable();
	public class AndroidJavaProxy { public string javaInterface; public AndroidJavaProxy(string i) { javaInterface = i; } }

	/// <summary>Fills what a scene or prefab built from the host's table leaves empty in its scripts'
	/// inspector fields: a blank placeholder named after the field (a GameObject, with the field's
	/// component on it; blank art), empty arrays, lists and strings, as the engine's serializer does.</summary>
	internal static class Placeholders
	{
		internal static void Fill(GameObject g, bool references = true)
		{
			foreach (Component c in g.components.ToList())
			{
				if (c.GetType().Assembly == typeof(Placeholders).Assembly) continue;
				for (Type t = c.GetType(); t != null && t.Assembly != typeof(Placeholders).Assembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && f.GetValue(c) == null)
						{
							object v = Blank(f.FieldType, f.Name, g, references && !f.IsDefined(typeof(HideInInspector), true));
							if (v != null) f.SetValue(c, v);
						}
			}
		}
		static object Blank(Type t, string name, GameObject owner, bool references)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (!references || t.IsAbstract || t.IsInterface) return null;
			// Unity leaves an unassigned reference field null, but here it receives a new child
			// GameObject named after the field.
			if (t == typeof(GameObject)) return Child(name, owner, true);
			if (typeof(Component).IsAssignableFrom(t))
			{
				if (t == typeof(Transform) || t == typeof(RectTransform)) return Child(name, owner, true).transform;
				bool script = t.Assembly != typeof(Placeholders).Assembly;
				Component placeholder = Child(name, owner, !script).AddComponent(t);
				if (script) Fill(placeholder.gameObject, false); // its own arrays, lists and strings, as serialized
				return placeholder;
			}
			if (t == typeof(TextAsset)) return new TextAsset("") { name = name };
			if (t == typeof(Sprite)) return Sprite.Blank(name);
			if (typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null) { var o = (Object)Activator.CreateInstance(t); o.name = name; return o; }
			if (!typeof(Object).IsAssignableFrom(t) && t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
				return Activator.CreateInstance(t);
			return null;
		}
		static GameObject Child(string name, GameObject owner, bool active)
		{
			var g = new GameObject(name);
			g.activeSelfValue = active;
			g.transform.SetParentRaw(owner.transform);
			if (owner.isPrefab) g.isPrefab = true;
			return g;
		}
	}
}

namespace UnityEditor
{
	public sealed class EditorApplication { public static bool isPlaying { get { return true; } } }
	public class MenuItem : Attribute { public MenuItem(string path) { } }
}
