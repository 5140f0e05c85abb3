/*
 * Builds three on-screen buttons from one template and turns KeyListener touches into level
 * actions. Left and right set a horizontal direction, and down shoots. Any release resets every
 * sprite and stops horizontal movement. The handlers are subscribed in OnEnable, but the button
 * fields are only set in Start, so release events are expected after Start.
 */
using UnityEngine;

public class ButtonsControllerIngles6c : MonoBehaviour
{
	private LevelControllerIngles6c lvlController;

	public GameObject geButtonTemplate;

	public Sprite sprReleasedLeft;
	public Sprite sprPressedLeft;

	public Sprite sprReleasedRight;
	public Sprite sprPressedRight;

	public Sprite sprReleasedDown;
	public Sprite sprPressedDown;

	private Instantiator instantiator;
	private UtilsCustom utils;

	private GameObject leftButton;
	private GameObject rightButton;
	private GameObject downButton;

	private float cameraDistance;

	#region Enable
	private void OnEnable ()
	{
		KeyListener.onLeftPressedWithGameObject += OnClickedButton;
		KeyListener.onLeftReleased += OnRelease;
	}


	
	private void OnDisable ()
	{
		KeyListener.onLeftPressedWithGameObject -= OnClickedButton;
		KeyListener.onLeftReleased -= OnRelease;
	}
	#endregion 

	/** Change de color of the button to de default. */
	private void SetDefaultSpriteButtons ()
	{
		leftButton.GetComponent<SpriteRenderer> ().sprite = sprReleasedLeft;
		rightButton.GetComponent<SpriteRenderer> ().sprite = sprReleasedRight;
		downButton.GetComponent<SpriteRenderer> ().sprite = sprReleasedDown;
	}

	private void Start ()
	{
		instantiator = Instantiator.getInstance ();
		utils = UtilsCustom.getInstance ();
		lvlController = GameObject.Find ("Level").GetComponent<LevelControllerIngles6c>();
		cameraDistance = (Vector3.zero - Camera.main.transform.position).z;

		GameObject background = utils.GetBackgroundGame("fondo_level");
		// The background's depth from the camera is used as the viewport z, so the buttons sit on
		// the background's plane.
		float zbackground = (background.transform.position - Camera.main.transform.position).z;

		// Viewport coordinates run 0 to 1: left at 5% of the width, right at 15%, down at 95%, all
		// at 7% of the height.
		Vector3 leftButtonPos = Camera.main.ViewportToWorldPoint (new Vector3 (0.05f, 0.07f, zbackground));
		Vector3 rightButtonPos = Camera.main.ViewportToWorldPoint (new Vector3 (0.15f, 0.07f, zbackground));
		Vector3 downButtonPos = Camera.main.ViewportToWorldPoint (new Vector3 (0.95f, 0.07f, zbackground));

		leftButton = instantiator.InstantiateObjectAsChildrenAtPosition (geButtonTemplate, this.gameObject, leftButtonPos);
		// The names matter: OnClickedButton filters on "Button" and picks the pressed sprite by
		// checking for "left".
		leftButton.name = "leftButton";
		rightButton = instantiator.InstantiateObjectAsChildrenAtPosition (geButtonTemplate, this.gameObject, rightButtonPos);
		rightButton.name = "rightButton";
		downButton = instantiator.InstantiateObjectAsChildrenAtPosition (geButtonTemplate, this.gameObject, downButtonPos);
		downButton.name = "downButton";
		SetDefaultSpriteButtons ();
	}

	private void Update ()
	{

	}

	private void OnClickedButton (Vector3 touchPosition, GameObject touchedObject)
	{
		if (!touchedObject)
			return;
		
		// Direction stays 0 for the down button and any other object named with "Button", so
		// MoveHorizontal(0) is still called for them.
		if (touchedObject.name.Contains ("Button")) {
			int direction = 0;
			if (isPressLeftOrRightButton (touchedObject)) {
				if (touchedObject.Equals (leftButton)) {
					direction = -1;
				}
				if (touchedObject.Equals (rightButton)) {
					direction = 1;
				}
				// Only "leftButton" contains lowercase "left", so "rightButton" gets the right
				// pressed sprite.
				touchedObject.GetComponent<SpriteRenderer>().sprite = touchedObject.name.Contains("left") ? sprPressedLeft : sprPressedRight;
			}
			if (isPressDownButton (touchedObject)) {
				lvlController.ShootTack ();
				touchedObject.GetComponent<SpriteRenderer>().sprite = sprPressedDown;
			}
			lvlController.MoveHorizontal(direction);
		}
	}

	
	private bool isPressDownButton(GameObject touchedObject) {
		return touchedObject.Equals(downButton);
	}

	private bool isPressLeftOrRightButton(GameObject touchedObject) {
		return touchedObject.Equals (leftButton) || touchedObject.Equals (rightButton);
	}

	/// <summary>
	/// Every release resets all three buttons, whichever one was touched.
	/// </summary>
	private void OnRelease (Vector3 touchPosition)
	{
		leftButton.GetComponent<SpriteRenderer>().sprite = sprReleasedLeft;
		rightButton.GetComponent<SpriteRenderer>().sprite = sprReleasedRight;
		downButton.GetComponent<SpriteRenderer>().sprite = sprReleasedDown;
		lvlController.StopMoveHorizontal();
	}
}
