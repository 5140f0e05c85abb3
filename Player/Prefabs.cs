using System;
using System.Reflection;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// The prefab table: what Resources.Load serves by path. Each prefab is a static method taking the
	/// prefab's root object, named as its path with '/' as '_' (Prefabs/General/GEUtils:
	/// Prefabs_General_GEUtils), in any part of this class.
	/// </summary>
	public static partial class Prefabs
	{
		public static Action<GameObject> Get(string path)
		{
			MethodInfo m = typeof(Prefabs).GetMethod(path.Replace('/', '_'), BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(GameObject) }, null);
			if (m == null) return null;
			return root => m.Invoke(null, new object[] { root });
		}
	}
}
