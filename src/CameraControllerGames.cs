using UnityEngine;

/// <summary>
/// Camera of a game scene: moves between the position markers (3 is the levels menu of the
/// developer mode, 4 the game screen) and remembers the last marker asked for.
/// </summary>
public class CameraControllerGames : MonoBehaviour
{
	public GameObject[] _positionMarkers;
	public float _speed = 1.0f;
	private int _actualMarker;

	private static CameraControllerGames cameraControllerGames;

	/// <summary>
	/// Needs an object named "cameraController" in the loaded scene.
	/// </summary>
	public static CameraControllerGames getInstance(){
		if (cameraControllerGames == null) {
			cameraControllerGames = GameObject.Find ("cameraController").GetComponent<CameraControllerGames> ();
		}
		return cameraControllerGames;
	}

	public int GetPositionMarker(){
		return _actualMarker;
	}

	/// <summary>
	/// Glides the camera to the marker in _speed seconds.
	/// </summary>
	public void moveToMarker(int pos){
		_actualMarker = pos;
		LeanTween.cancel (Camera.main.gameObject);
		LeanTween.move (Camera.main.gameObject, _positionMarkers [pos].transform.position, _speed);
	}

	/// <summary>
	/// Puts the camera on the marker at once.
	/// </summary>
	public void InstaGoToGameScreen(int pos){
		_actualMarker = pos;
		Camera.main.transform.position = _positionMarkers [pos].transform.position;
	}
}
