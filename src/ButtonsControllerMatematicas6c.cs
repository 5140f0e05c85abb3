using UnityEngine;

/// <summary>
/// Builds the left, right and drop buttons at fixed viewport spots and turns presses on them into
/// moves and drops on the level.
/// </summary>
public class ButtonsControllerMatematicas6c : MonoBehaviour {

	public GameObject geButtonTemplate;
	public Sprite sprReleasedLeft;
	public Sprite sprPressedLeft;
	public Sprite sprReleasedRight;
	public Sprite sprPressedRight;
	public Sprite sprReleasedDown;
	public Sprite sprPressedDown;
	
	private LevelControllerMatematicas6c lvlController;
	private Instantiator instantiator;
	private UtilsCustom utils;
	
	private GameObject leftButton;
	private GameObject rightButton;
	private GameObject downButton;
	
	private float cameraDistance;
	
	private void OnEnable() {
		KeyListener.onLeftPressedWithGameObject += OnClickedButton;
		KeyListener.onLeftReleased += OnRelease;
	}
	
	private void OnDisable() {
		KeyListener.onLeftPressedWithGameObject -= OnClickedButton;
		KeyListener.onLeftReleased -= OnRelease;
	}
	
	private void SetDefaultSpriteButtons() {
		leftButton.GetComponent<SpriteRenderer>().sprite = sprReleasedLeft;
		rightButton.GetComponent<SpriteRenderer>().sprite = sprReleasedRight;
		downButton.GetComponent<SpriteRenderer>().sprite = sprReleasedDown;
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		instantiator = Instantiator.getInstance();
		utils = UtilsCustom.getInstance();
		
		lvlController = GameObject.Find("Level").GetComponent<LevelControllerMatematicas6c>();	
		
		GameObject background = utils.GetBackgroundGame("fondo_level");
		// Depth of the background from the camera, so the buttons are placed in the same plane as
		// the background.
		float distanceObjectCamera = (background.transform.position - Camera.main.transform.position).z;
		
		// Viewport x 0.05 and 0.17 put left and right side by side at the bottom-left; 0.95 puts
		// the drop button bottom-right, all at 10% height.
		Vector3 leftButtonPosition = Camera.main.ViewportToWorldPoint(new Vector3(0.05f, 0.1f, distanceObjectCamera));
		Vector3 rightButtonPosition = Camera.main.ViewportToWorldPoint(new Vector3(0.17f, 0.1f, distanceObjectCamera));
		Vector3 downButtonPosition = Camera.main.ViewportToWorldPoint(new Vector3(0.95f, 0.1f, distanceObjectCamera));
		
		leftButton = instantiator.InstantiateObjectAsChildrenAtPosition(geButtonTemplate, gameObject, leftButtonPosition);
		leftButton.name = "leftButton";
		
		rightButton = instantiator.InstantiateObjectAsChildrenAtPosition(geButtonTemplate, gameObject, rightButtonPosition);
		rightButton.name = "rightButton";
		
		downButton = instantiator.InstantiateObjectAsChildrenAtPosition(geButtonTemplate, gameObject, downButtonPosition);
		downButton.name = "downButton";
		
		// Runs after all three buttons exist, since it writes to each of them.
		SetDefaultSpriteButtons();
		
		cameraDistance = (Vector3.zero - Camera.main.transform.position).z;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		
	}
	
	/// <summary>
	/// Called when [clicked button].
	/// </summary>
	/// <param name="touchPosition">Touch position.</param>
	/// <param name="touchedObject">Touched object.</param>
	private void OnClickedButton(Vector3 touchPosition, GameObject touchedObject) {
		
		// Presses on empty space still come through with a null object; they neither move nor
		// drop.
		if (!touchedObject) {
			return;
		}
		
		// Stays 0 unless left or right was hit, so the MoveHorizontal call below gets 0 for the
		// drop button or any other object.
		int horizontal = 0;
		
		if (isPressLeftOrRightButton(touchedObject)) {
			
			if (touchedObject.Equals(leftButton)) {
				horizontal = -1;
			}
			if (touchedObject.Equals(rightButton)) {
				horizontal = 1;
			}
			// Picks the pressed sprite from the name, which relies on the names "leftButton" and
			// "rightButton" set in Start.
			touchedObject.GetComponent<SpriteRenderer>().sprite = (touchedObject.name.Contains("left")) ? sprPressedLeft : sprPressedRight;
		}
		
		if (isPressDownButton(touchedObject)) {
			lvlController.DropGeometry();
			touchedObject.GetComponent<SpriteRenderer>().sprite = sprPressedDown;
		}
		
		// Called on every non-null press, whatever object was hit, with the direction found above.
		lvlController.MoveHorizontal(horizontal);
		
	}
	
	/// <summary>
	/// Determines whether this instance is press down button the specified touchedObject.
	/// </summary>
	/// <returns><c>true</c> if this instance is press down button the specified touchedObject; otherwise, <c>false</c>.</returns>
	/// <param name="touchedObject">Touched object.</param>
	private bool isPressDownButton(GameObject touchedObject) {
		return touchedObject.Equals(downButton);
	}
	
	/// <summary>
	/// Determines whether this instance is press left or right button the specified touchedObject.
	/// </summary>
	/// <returns><c>true</c> if this instance is press left or right button the specified touchedObject; otherwise, <c>false</c>.</returns>
	/// <param name="touchedObject">Touched object.</param>
	private bool isPressLeftOrRightButton(GameObject touchedObject) {
		return touchedObject.Equals(leftButton) || touchedObject.Equals(rightButton);
	}
	
	/// <summary>
	/// Called when [release].
	/// </summary>
	/// <param name="touchPosition">Touch position.</param>
	private void OnRelease(Vector3 touchPosition) {
		
		// Any release puts all three buttons back to their released sprites, whichever one was
		// pressed.
		leftButton.GetComponent<SpriteRenderer>().sprite = sprReleasedLeft;
		rightButton.GetComponent<SpriteRenderer>().sprite = sprReleasedRight;
		downButton.GetComponent<SpriteRenderer>().sprite = sprReleasedDown;
		
		lvlController.StopMoveHorizontal();
		
	}
}
