using UnityEngine;

/// <summary>
/// Turns mouse and touch input into static events in world coordinates, with an optional 2D
/// rigidbody hit under the pointer.
/// </summary>
public class KeyListener : MonoBehaviour {
	float cameraDistance;
	MenuGames menuGames;
	static GameObject GEKeyListener;
	#region Delegates:
	
	/// <summary>
	/// Left button dragged. This event fires when the user uses
	/// the left button and move the mouse while maintaining the click.
	/// </summary>
	public delegate void LeftButtonDragged(Vector3 mousePosition);
	/// <summary>
	/// Occurs when left button dragged.
	/// </summary>
	public static event LeftButtonDragged onLeftMoved;
	
	/// <summary>
	/// Left button dragged. This event fires when the user uses
	/// the left button and move the mouse while maintaining the click.
	/// </summary>
	public delegate void LeftButtonDraggedWithGameObject(Vector3 mousePosition, GameObject geTouched);
	/// <summary>
	/// Occurs when left button dragged.
	/// </summary>
	public static event LeftButtonDraggedWithGameObject onLeftMovedWithGameObject;
	
	/// <summary>
	/// This event fires when the left button is pressed.
	/// </summary>
	public delegate void LeftButtonPressed(Vector3 mousePosition);
	/// <summary>
	/// Occurs when left button pressed.
	/// </summary>
	public static event LeftButtonPressed onLeftPressed;
	
	/// <summary>
	/// This event fires when the left button is pressed.
	/// </summary>
	public delegate void LeftButtonPressedWithGameObject(Vector3 mousePosition, GameObject geTouched);
	/// <summary>
	/// Occurs when left button pressed.
	/// </summary>
	public static event LeftButtonPressedWithGameObject onLeftPressedWithGameObject;
	
	/// <summary>
	/// This event fires when the left button is released.
	/// </summary>
	public delegate void LeftButtonReleased(Vector3 mousePosition);
	/// <summary>
	/// Occurs when left button released.
	/// </summary>
	public static event LeftButtonReleased onLeftReleased;
	
	/// <summary>
	/// Left released with game object. This event fires when the left button is released.
	/// </summary>
	public delegate void LeftReleasedWithGameObject(Vector3 mousePosition, GameObject geReleased);
	/// <summary>
	/// Occurs when left button released.
	/// </summary>
	public static event LeftReleasedWithGameObject onLeftReleasedWithGameObject;
	
	/// <summary>
	/// Multi finger dragged. This event fires when the user touches the screen with
	/// any number of fingers and moves any number of the previously pressed fingers.
	/// </summary>
	public delegate void MultiFingerDragged(Vector3 mousePosition, int fingerID);
	/// <summary>
	/// Occurs when multi finger dragged.
	/// </summary>
	public static event MultiFingerDragged onMultiMoved;
	/// <summary>
	/// This event fires when the user touches the screen with n fingers. Each finger
	/// press raises one event.
	/// </summary>
	public delegate void MultiFingerPressed(Vector3 mousePosition, int fingerID);
	/// <summary>
	/// Occurs when multi finger pressed.
	/// </summary>
	public static event MultiFingerPressed onMultiPressed;
	
	/// <summary>
	/// Called once for each finger that touches down, with the object under it, if any.
	/// </summary>
	public delegate void MultiFingerPressedWithGameObject(Vector3 mousePosition, GameObject geTouched, int fingerID);
	/// <summary>
	/// Occurs when multi finger pressed.
	/// </summary>
	public static event MultiFingerPressedWithGameObject onMultiPressedWithGameObject;
	
	/// <summary>
	/// This event fires when the user releases one finger from the screen.
	/// </summary>
	public delegate void MultiFingerReleased(Vector3 mousePosition, int fingerID);
	/// <summary>
	/// Occurs when multi finger released.
	/// </summary>
	public static event MultiFingerReleased onMultiReleased;
	
	/// <summary>
	/// Multi finger released with game object. This event fires when the user releases one finger from the screen.
	/// </summary>
	public delegate void MultiFingerReleasedWithGameObject(Vector3 mousePosition, GameObject geReleased, int fingerID);
	/// <summary>
	/// Occurs when multi finger released.
	/// </summary>
	public static event MultiFingerReleasedWithGameObject onMultiReleasedWithGameObject;
	
	#endregion
	/// <summary>
	/// Finds an existing listener, cloned or not, before loading the prefab, so only one is
	/// created.
	/// </summary>
	public static void StartKeyListener(){
		if (GEKeyListener == null){
			GEKeyListener = GameObject.Find ("GEKeyListener");
			if (GEKeyListener == null){
				GEKeyListener = GameObject.Find ("GEKeyListener(Clone)");
			}
		}
		if (GEKeyListener == null) {
			GEKeyListener = Instantiate(Resources.Load("Prefabs/General/GEKeyListener"), Vector3.zero, Quaternion.identity) as GameObject;
		}
	}

	bool mousePressedFlag;
	/// <summary>
	/// OnClick, OnRelease and OnMoved let other code raise the left-button events from a given
	/// screen position.
	/// </summary>
	public void OnClick(Vector3 position){
		Vector3 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, cameraDistance));
		mousePressedFlag = true;
		if(null != onLeftPressed){
			onLeftPressed (mousePosition);
		}
		
		if(null != onLeftPressedWithGameObject){
			onLeftPressedWithGameObject (mousePosition, GetTouchedObject(mousePosition));
		}
	}
	
	public void OnRelease(Vector3 position){

		Vector3 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, cameraDistance));
		if(null != onLeftReleased){
			onLeftReleased (mousePosition);
		}
		
		if(null != onLeftReleasedWithGameObject){
			onLeftReleasedWithGameObject (mousePosition, GetTouchedObject(mousePosition));
		}
	}

	public void OnMoved(Vector3 position){
		Vector3 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, cameraDistance));
		if(null != onLeftMoved){
			onLeftMoved (mousePosition);
		}
		
		if(null != onLeftMovedWithGameObject){
			onLeftMovedWithGameObject (mousePosition, GetTouchedObject(mousePosition));
		}
	}

	/// <summary>
	/// If the object is not found yet it is created; a newly created one starts enabled.
	/// </summary>
	public static void EnableKeyListener(){
		if (GEKeyListener != null){
			GEKeyListener.GetComponent<KeyListener>().enabled = true;
			return;
		}else{
			StartKeyListener();
		} 
	}
	
	public static void DisableKeyListener(){
		if (GEKeyListener != null){
			GEKeyListener.GetComponent<KeyListener>().enabled = false;
		}
	}

	// Use this for initialization
	void Start () {
		// The distance from the camera to the z=0 plane, so ScreenToWorldPoint maps screen points
		// onto that plane.
		cameraDistance = (Vector3.zero - Camera.main.transform.position).z; 
		menuGames = FindObjectOfType(typeof(MenuGames)) as MenuGames;
	}

	// Update is called once per frame
	void Update () {
		// Input is ignored while a menu screen other than the game is shown.
		if ((menuGames != null) && (menuGames.actualScreen != StatusMenuGames.Game)){
			
			return;
		}
				
		// Only touches are checked; CheckMouse is never called from here.
		CheckFinger();
	}

	void CheckMouse(){
		Vector3 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3( CustomController.getInstance().LastMousePosition.x, CustomController.getInstance().LastMousePosition.y, cameraDistance));
		if (Input.GetMouseButtonDown (0)) {
			//checar si encima del mouse hay algun control de la interfaz activo... sino hay dejar continuar el evento
			if (GUIUtility.hotControl != 0){
				return;
			}
			mousePressedFlag = true;
			if(null != onLeftPressed){
				onLeftPressed (mousePosition);
			}

			if(null != onLeftPressedWithGameObject){
				onLeftPressedWithGameObject (mousePosition, GetTouchedObject(mousePosition));
			}
		}
		
		if (Input.GetMouseButtonUp (0)) {
			mousePressedFlag = false;
			if(null != onLeftReleased){
				onLeftReleased (mousePosition);
			}
			
			if(null != onLeftReleasedWithGameObject){
				onLeftReleasedWithGameObject (mousePosition, GetTouchedObject(mousePosition));
			}
		}
		
		// Moved fires on every frame while the button is held, even when the pointer did not move.
		if (mousePressedFlag) {
			if(null != onLeftMoved){
				onLeftMoved (mousePosition);
			}
			
			if(null != onLeftMovedWithGameObject){
				onLeftMovedWithGameObject (mousePosition, GetTouchedObject(mousePosition));
			}
		}
		
	}

	void CheckFinger(){
		if (Input.touchCount > 0) {
			// The first touch drives the left-button events so code written for the mouse also
			// works with touch.
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3( Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, cameraDistance));
			GameObject geTouched = GetTouchedObject(mousePosition);
			if (Input.GetTouch (0).phase.Equals (TouchPhase.Began)) {
				if (GUIUtility.hotControl != 0){
					
					// This also skips the multi-finger loop below for this frame.
					return;
				}
				if(null != onLeftPressed){
					onLeftPressed (mousePosition);
				}
				
				if(null != onLeftPressedWithGameObject){
					onLeftPressedWithGameObject (mousePosition, geTouched);
				}
			}
			
			if (Input.GetTouch (0).phase.Equals (TouchPhase.Ended)) {
				
				if(null != onLeftReleased){
					onLeftReleased (mousePosition);
				}
				
				if(null != onLeftReleasedWithGameObject){
					onLeftReleasedWithGameObject (mousePosition, geTouched);
				}
			}
			
			if (Input.GetTouch (0).phase.Equals (TouchPhase.Moved)) {
				
				if(null != onLeftMoved){
					onLeftMoved (mousePosition);
				}
				
				if(null != onLeftMovedWithGameObject){
					onLeftMovedWithGameObject (mousePosition, GetTouchedObject(mousePosition));
				}
			}
				
			for (int i = 0; i < Input.touchCount; i++) {
				mousePosition = Camera.main.ScreenToWorldPoint(new Vector3( Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, cameraDistance));
				geTouched = GetTouchedObject(mousePosition);
				if(Input.GetTouch(i).phase.Equals(TouchPhase.Began)){
					if (GUIUtility.hotControl != 0){
						
						// Returns from the whole method, so touches after this one get no events
						// this frame.
						return;
					}
					if(null != onMultiPressed){
						onMultiPressed (mousePosition, Input.GetTouch(i).fingerId);
					}
					if(null != onMultiPressedWithGameObject){
						onMultiPressedWithGameObject (mousePosition, geTouched, Input.GetTouch(i).fingerId);
					}
				}
				
				if(Input.GetTouch(i).phase.Equals(TouchPhase.Ended)){
					
					if(null != onMultiReleased){
						onMultiReleased (mousePosition, Input.GetTouch(i).fingerId);
					}
					if(null != onMultiReleasedWithGameObject){
						onMultiReleasedWithGameObject (mousePosition, geTouched, Input.GetTouch(i).fingerId);
					}
				}
				
				if(Input.GetTouch(i).phase.Equals(TouchPhase.Moved)){
					
					if(null != onMultiMoved){
						onMultiMoved (mousePosition, Input.GetTouch(i).fingerId);
					}
				}
			}
		}
		
		
	}
	
	/// <summary>
	/// A zero-direction ray only hits colliders at the point itself; hits on colliders without a
	/// rigidbody count as no object.
	/// </summary>
	GameObject GetTouchedObject(Vector3 position){
		RaycastHit2D hit = Physics2D.Raycast(position, Vector2.zero);
		if(hit.rigidbody != null){
			return hit.rigidbody.gameObject;
		}else{
			return null;
		}
	}

	public static void DestroyKeyListener(){
		DisableKeyListener ();
		// Clearing the handlers stops objects of an old scene from getting events sent by a new
		// listener.
		CloseEvents();
		if (GEKeyListener != null) {
			Destroy(GEKeyListener);
		}
	}

	/// <summary>
	/// Closes the events. En caso que se instancie por segunda vez el KeyListener y no se haya limpiado el campo de batalla... uno de los objetos puede reaccionar a los eventos.
	/// </summary>
	static void CloseEvents (){
		onLeftMoved = null;
		onLeftMovedWithGameObject = null;
		onLeftPressed = null;
		onLeftPressedWithGameObject = null;
		onLeftReleased = null;
		onLeftReleasedWithGameObject = null;
		onMultiPressed = null;
		onMultiPressedWithGameObject = null;
		onMultiReleased = null;
		onMultiReleasedWithGameObject = null;
		onMultiMoved = null;
	}
	
}
