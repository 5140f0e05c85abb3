using System;
using System.Linq;
using UnityEngine;

namespace Player
{
	/// <summary>What the scene and prefab tables build with: named objects in a hierarchy, with their components.</summary>
	public static class Kit
	{
		static readonly System.Reflection.Assembly game = System.Reflection.Assembly.Load("Game");

		/// <summary>A named object under parent (null: a root), with the components given as types or script names.</summary>
		public static GameObject Obj(string name, Transform parent, params object[] components)
		{
			var g = new GameObject(name);
			if (parent != null) g.transform.SetParent(parent, false);
			return Add(g, components);
		}

		/// <summary>Adds the components given as types or script names (a script not in the build yet is skipped, with a line saying so).</summary>
		public static GameObject Add(GameObject g, params object[] components)
		{
			foreach (object c in components)
			{
				Type t = c as Type ?? game.GetType((string)c);
				if (t == null) Console.WriteLine("[table] script " + c + " is not in the build; " + g.name + " goes without it");
				else if (g.GetComponent(t) == null) g.AddComponent(t);
			}
			return g;
		}
		public static GameObject Obj(string name, GameObject parent, params object[] components) { return Obj(name, parent == null ? null : parent.transform, components); }

		/// <summary>A UI text object.</summary>
		public static UnityEngine.UI.Text Text(string name, GameObject parent, string text = "")
		{
			var t = Obj(name, parent, typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
			t.text = text;
			return t;
		}

		public static T Get<T>(GameObject g) { return g.GetComponent<T>(); }

		/// <summary>
		/// A reference left empty on purpose, where the code tests a field for null (an empty field
		/// would get a placeholder): an object already gone, which reads as null.
		/// </summary>
		public static T None<T>() where T : UnityEngine.Object
		{
			var g = new GameObject("none");
			g.SetActive(false);
			UnityEngine.Object o = typeof(T) == typeof(GameObject) ? g : (UnityEngine.Object)(g.transform as T) ?? g.AddComponent(typeof(T));
			UnityEngine.Object.DestroyImmediate(g);
			return (T)o;
		}

		/// <summary>The camera every scene has, tagged MainCamera.</summary>
		public static Camera MainCamera()
		{
			var g = Obj("Main Camera", (Transform)null, typeof(Camera), typeof(AudioListener));
			g.tag = "MainCamera";
			g.transform.position = new Vector3(0, 0, -10);
			return g.GetComponent<Camera>();
		}
	}
}
