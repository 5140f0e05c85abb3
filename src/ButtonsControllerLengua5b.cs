/*
 * Creates a down button and an up button from one template at start, near the bottom-left and
 * bottom-right of the camera view on the background's plane, and turns presses on them into frog
 * hops. While enabled it listens to KeyListener's left press and release events. A press on either
 * button moves the frog and shows that button's pressed sprite, and any release puts both buttons
 * back to their released sprites. The handlers use the buttons and the frog controller set up in
 * Start.
 */
using UnityEngine;

public class ButtonsControllerLengua5b : MonoBehaviour {
	
	public GameObject geButtonTemplate; //button template GameObject
	public Sprite sprReleasedUp;
	public Sprite sprPressedUp;
	public Sprite sprReleasedDown;
	public Sprite sprPressedDown;
	private GameObject downButton; //down button GameObject
	private GameObject upButton; //up button GameObject

	public GameObject frog;
	private FrogControllerLengua5b frogController;
	
	void Start () {
		// This is the depth from the camera to the background, so the viewport points below land
		// on its plane; (0.1, 0.1) is 10% in from the left and bottom edges.
		float distance = (GameObject.Find ("fondo_level").transform.position 
	                  - Camera.main.transform.position).z;
		
		downButton = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(geButtonTemplate,
		                                                                              this.gameObject, 
		            															Camera.main.ViewportToWorldPoint(
		            	                                      					new Vector3(0.1f, 0.1f, distance)));
		upButton = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(geButtonTemplate,
		                                                                            this.gameObject, 
		            															Camera.main.ViewportToWorldPoint(
		            	                                      					new Vector3(0.9f, 0.1f, distance)));
		
		
		// OnClickedButton picks the hop direction from these names, so a name containing "down"
		// means a downward hop.
		this.downButton.name = "downButton";
		this.upButton.name = "upButton";
		
		
		this.upButton.GetComponent<SpriteRenderer> ().sprite = this.sprReleasedUp;
		this.downButton.GetComponent<SpriteRenderer> ().sprite = this.sprReleasedDown;
		this.frogController = this.frog.GetComponent<FrogControllerLengua5b> ();
	}
	
	void OnEnable(){
		// Paired with OnDisable, so the handlers are removed whenever the object is disabled or
		// destroyed.
		KeyListener.onLeftPressedWithGameObject += this.OnClickedButton;
		KeyListener.onLeftReleased += this.OnRelease;
	}
	
	void OnDisable(){
		KeyListener.onLeftPressedWithGameObject -= this.OnClickedButton;
		KeyListener.onLeftReleased -= this.OnRelease;
	}
	
	/// <summary>
	/// Raises the clicked button event.
	/// </summary>
	/// <param name="touchPosition">Touch position.</param>
	/// <param name="touchedObject">Touched object.</param>
	private void OnClickedButton(Vector3 touchPosition, GameObject touchedObject){
		
		// && binds before ||, so this returns for a null or destroyed object, or for any object
		// other than the two buttons.
		if (!((bool)touchedObject) || !touchedObject.Equals(this.downButton) && !touchedObject.Equals(this.upButton))
			return;
		
		// "downButton" gives -1 and "upButton" gives +1.
		this.frogController.MoveFrog (touchedObject.name.Contains ("down") ? -1 : 1);
		touchedObject.GetComponent<SpriteRenderer> ().sprite = touchedObject.name.Contains ("down") ? this.sprPressedDown : this.sprPressedUp;
		
	}
	
	/// <summary>
	/// Raises the release event.
	/// </summary>
	/// <param name="touchPosition">Touch position.</param>
	private void OnRelease(Vector3 touchPosition){		
		// Both buttons are reset on any release, wherever the pointer is.
		this.downButton.GetComponent<SpriteRenderer> ().sprite = this.sprReleasedDown;
		this.upButton.GetComponent<SpriteRenderer> ().sprite = this.sprReleasedUp;		
	}
}
