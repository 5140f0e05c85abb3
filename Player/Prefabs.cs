using System;
using System.Collections.Generic;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The prefab table: what Resources.Load serves by path, built on the prefab's root object.</summary>
	public static class Prefabs
	{
		public static Action<GameObject> Get(string path)
		{
			Action<GameObject> build;
			return table.TryGetValue(path, out build) ? build : null;
		}

		static readonly Dictionary<string, Action<GameObject>> table = new Dictionary<string, Action<GameObject>>
		{
		};
	}
}
