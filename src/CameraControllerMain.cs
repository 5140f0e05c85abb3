/*
 * Moves the main camera to the positions of marker objects, or for index 2 starts loading the
 * selected game's scene instead. moveToMarker only stores the index and raises flags, and the move
 * happens on the next OnGUI call, while OpenCourse and GoDirectToMarker set the position at once.
 */
using UnityEngine;

public class CameraControllerMain : MonoBehaviour
{
		
		public GameObject[]	_positionMarkers;
		private bool 		_iMustMove = false;
		public bool 		controlMove = false;
		
		private static CameraControllerMain cameraControllerMain;

		public static CameraControllerMain getInstance(){
			if (cameraControllerMain == null) {
				GameObject gameObject = GameObject.Find ("cameraController");
				cameraControllerMain = gameObject.GetComponent<CameraControllerMain> ();
			}
			return cameraControllerMain;
		}
		
		private int _next = 1;
		void OnGUI () {
				// En este caso debemos iniciar la carga del juego seleccionado
				if (_iMustMove) {
						if(_next == 2) {
								SceneLoadController.getInstance ().StartLoading (GamesManager.getInstance ().myGameSelect.Configscenegame, true);
						} else {
								Camera.main.transform.position = _positionMarkers [_next].transform.position;
						}
                        // Clearing both flags makes each request run only once; controlMove stays
                        // true from moveToMarker until this point.
                        controlMove = false;
						_iMustMove = false;			
				}
		}
		
		public void OpenCourse(){
			Camera.main.transform.position = _positionMarkers [1].transform.position;
		}
        public void moveToMarker(int pos)
        {
            controlMove = true;
			_next = pos;
			_iMustMove = true;			
        }
		public void GoDirectToMarker(int pos){
			_next = pos;
			Camera.main.transform.position = _positionMarkers [_next].transform.position;
		}
}
