using System.Linq;
using System.Reflection;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// What every game scene holds around its levels, for the games' scene builders: the camera's
	/// markers (4 is the game screen), the scene's sound (_AudioManager), the solutions settings, the
	/// level objects (inactive; GameController plays a copy of the chosen one) and the GameController,
	/// which loads the _MenuGames prefab.
	/// </summary>
	public static partial class Scenes
	{
		public static GameController GameScene(params LevelController[] levels)
		{
			var markers = Enumerable.Range(0, 5).Select(i => Obj("Marker" + i, (Transform)null)).ToArray();
			foreach (GameObject m in markers) m.transform.position = new Vector3(0, 0, -10);
			Get<CameraControllerGames>(Obj("cameraController", (Transform)null, typeof(CameraControllerGames)))._positionMarkers = markers;
			Obj("_AudioManager", (Transform)null, typeof(AudioSource), typeof(AudioManager));
			Obj("MenuSolutionsController", (Transform)null, typeof(MenuSolutionsController));
			var gc = Get<GameController>(Obj("GameController", (Transform)null, typeof(GameController)));
			gc.levels = levels.Select(l => l.gameObject).ToArray();
			return gc;
		}

		/// <summary>
		/// Level n of a game (inactive): its number, the bonus on level 5, and the framework's assets
		/// in the inspector fields games share (time bar, lives, finish banner, hit and fail effects).
		/// </summary>
		public static T Level<T>(int n) where T : LevelController
		{
			var g = Obj("Level" + n, (Transform)null, typeof(T));
			g.SetActive(false);
			T level = Get<T>(g);
			level.level = n;
			level.level5Bonus = n == 5;
			level.GEFinishGame = Asset("Prefabs/Games/FinishGame");
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				string path = f.Name == "progressBarTimerGame" ? "Prefabs/Games/ProgressBarTimerGame" : f.Name == "GEHeartController" ? "Prefabs/Games/HeartController"
					: f.FieldType == typeof(GameObject) && f.Name.StartsWith("GEEffect") ? "Prefabs/Games/Effect" : null;
				if (path != null && f.GetValue(level) == null) f.SetValue(level, Asset(path));
			}
			return level;
		}

		public static GameObject Asset(string path) { return (GameObject)Resources.Load(path); }
	}
}
