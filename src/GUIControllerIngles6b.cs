using UnityEngine;

/// <summary>
/// Builds the joystick, thrust button and speed meter, and routes multi-touch events to the ship by
/// finger id.
/// </summary>
public class GUIControllerIngles6b : MonoBehaviour {

	//SPACESHIP VARIABLES
	public GameObject geSpaceShip;
	private SpaceShipControllerIngles6b shipController;

	//MENU GUI VARIABLES
	public GameObject geSpeedMeter;
	private GameObject speedMeterScalable;

	//JOYSTICK VARIABLES
	public GameObject geJoystick;
	public Sprite[] joystickSprites;
	private GameObject geInstantiatedJoystick;
	private int joystickFinger = -1;

	//BUTTON FORCE VARIABLES
	public GameObject geForceButton;
	public Sprite[] buttonSprites;
	private GameObject geInstantiatedForceButton;
	private int buttonFinger = -1;

	//CONTROL VARIABLES
	private LevelControllerIngles6b lvlController;
	private float cameraDistance;

	void Start () {
		lvlController = GameObject.Find ("Level").GetComponent<LevelControllerIngles6b> ();

		//PONER METRO AKI
		if(lvlController.level > 2){

			// With ads shown the meter sits lower, at 55% of the viewport height instead of 65%.
			if(SystemConfig.getInstance().ShowAds()){
				Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(geSpeedMeter,
				                                                                 gameObject,
				                                                                 UtilsCustom.getInstance().ScreenPositionVP(0.96f, 0.55f, "fondo_level"));
			} else{
				Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(geSpeedMeter,
				                                                                 gameObject,
				                                                                 UtilsCustom.getInstance().ScreenPositionVP(0.96f, 0.65f, "fondo_level"));
			}

			
			speedMeterScalable = GameObject.Find("MetterCover");
		}

		//JOYSTICK POSITION INICIAL
		shipController = geSpaceShip.GetComponent<SpaceShipControllerIngles6b> ();

		geInstantiatedJoystick = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition (geJoystick,
		                                                                                gameObject,
		                                                                                UtilsCustom.getInstance().ScreenPositionVP(0.15f, 0.1f, "fondo_level"));
		// Sprite slot 1 is the idle joystick; slots 0 and 2 are left and right presses.
		geInstantiatedJoystick.GetComponent<SpriteRenderer>().sprite = joystickSprites[1];
		
		//BUTTON POSITION INICIAL
		geInstantiatedForceButton = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(geForceButton,
		                                                                                  gameObject,
		                                                                                  UtilsCustom.getInstance().ScreenPositionVP(0.9f, 0.1f, "fondo_level"));
		geInstantiatedForceButton.GetComponent<SpriteRenderer>().sprite = buttonSprites[0];

		//CAMERA DISTANCE
		cameraDistance = (Vector3.zero - Camera.main.transform.position).z;
	}

	/// <summary>
	/// Subscribing in OnEnable and unsubscribing in OnDisable keeps the static events from calling
	/// a disabled or destroyed controller.
	/// </summary>
	void OnEnable(){
		KeyListener.onMultiPressedWithGameObject += OnClick;
		KeyListener.onMultiReleased += OnRelease;
		KeyListener.onMultiMoved += OnMove;
	}

	//UNSUBSCRIBE FROM TOUCHS
	void OnDisable(){
		KeyListener.onMultiPressedWithGameObject -= OnClick;
		KeyListener.onMultiReleased -= OnRelease;
		KeyListener.onMultiMoved -= OnMove;
	}

	void OnClick(Vector3 touchPosition, GameObject touchedObject, int fingerID){
		//IF TOUCH IS ON FORCE BUTTON
		if(geInstantiatedForceButton != null && touchedObject){
			if(touchedObject.Equals(geInstantiatedForceButton)){
				//MARK TOUCH EVENT
				buttonFinger = fingerID;

				//CHANGE BUTTON SPRITE
				geInstantiatedForceButton.GetComponent<SpriteRenderer>().sprite = buttonSprites[1];

				//ACCELERATE SHIP
				shipController.Accelerate();
			}
		}

		//IF TOUCH IS ON JOYSTICK
		if(geInstantiatedJoystick != null && touchedObject){
			if(touchedObject.Equals(geInstantiatedJoystick)){
				//MARK TOUCH EVENT
				joystickFinger = fingerID;
			
				//INSTANTIATE ONLY "LEFT" OR "RIGHT" JOYSTICK SPRITE
				SetJoystickSprite(SetDirection(touchPosition.x));

				//START SPACE SHIP MOVE-MENT
				shipController.MoveShip(SetDirection(touchPosition.x));
			}
		}
	}

	/// <summary>
	/// Finger ids start at 0, so a release of finger 0 matches both before anything was pressed; -1
	/// marks an id as free.
	/// </summary>
	void OnRelease(Vector3 touchPosition, int fingerID){
		//IF UNTOUCH WAS ON BUTTON
		if(fingerID == buttonFinger){
			//RELEASE THIS TOUCH
			buttonFinger = -1;

			//RETURN BUTTON SPRITE
			geInstantiatedForceButton.GetComponent<SpriteRenderer>().sprite = buttonSprites[0];

			//STOP SPACE SHIP ACCELERATION
			shipController.StopAcceleration();
		}

		//IF UNTOUCH WAS ON JOYSTICK
		if(fingerID == joystickFinger){
			//RELEASE THIS TOUCH
			joystickFinger = -1;

			//RETURN JOYSTICK SPRITE TO OUT-POSITION
			SetJoystickSprite(0);

			//STOP SPACE SHIP MOVE-MENT
			shipController.StopShip();
		}
	}

	void OnMove(Vector3 touchPosition, int fingerID){
		//IF MOVE EVENT WAS ON JOYSTICK CALLER
		if(fingerID == joystickFinger){
			//INSTANTIATE ONLY "LEFT" OR "RIGHT" JOYSTICK SPRITE
			SetJoystickSprite(SetDirection(touchPosition.x));

			//START SPACE SHIP MOVE-MENT
			shipController.MoveShip(SetDirection(touchPosition.x));
		}
	}

	//RETURNS JOYSTUCK DIRECTION
	//+1 IF RIGHT
	//-1 IF LEFT
	private int SetDirection(float xPosition){
		// Compares the touch x with the joystick centre; exactly on the centre counts as left.
		return xPosition > geInstantiatedJoystick.transform.position.x ? 1 : -1;
	}

	//SET JOYSTICK SPRITE
	//-1 LEFT_PRESS
	//0 IDLE
	//+1 RIGHT_PRESS
	private void SetJoystickSprite(int position){
		geInstantiatedJoystick.GetComponent<SpriteRenderer>().sprite = joystickSprites[position == 0 ? 1 : (position > 0 ? 2 : 0)];
	}

	void Update () {
		if(lvlController.level > 2){
			//NORMALICE VALUE TO FILL METTER
			NormalizeSpeedValue(geSpaceShip.GetComponent<Rigidbody2D>().velocity.y);
		}
	}

	private void NormalizeSpeedValue(float ySpeed){
		// Maps falling speed onto the meter: vy -0.3 gives 0.7 and vy -1 or faster gives 0; a ship
		// rising faster than 0.05 is capped at 0.95.
		float filled = 1 - (ySpeed * -1);
		filled = filled > 0.95f ? 0.95f : (filled < 0 ? 0f : filled);
		speedMeterScalable.transform.localScale = new Vector3(1, filled , 1);

		// A fill of 0.05 or less means falling at about 0.95 or faster and raises the ship's
		// alert.
		if(filled <= 0.05f){
			shipController.maxVelocityAlert = true;
		} else{
			shipController.maxVelocityAlert = false;
		}
	}
}
