/*
 * Moves a physics-driven trolley sideways from left-button or touch events, or from a custom
 * controller's move axis once SetPCController is called. It keeps the trolley between two
 * viewport-based limits, ignores input unless the level controller reports a trolley level, and
 * passes each trigger contact to that controller.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]
public class TrolleyControllerMatematicas1c : MonoBehaviour {

	private LevelControllerMatematicas1c lvlController;
	private float leftLimit;
	private float rightLimit;

	public CustomController customController;
	private bool PCController = false;

	public float velocity = 2f;

	// Use this for initialization
	void Start () {
		// Needs a GameObject named "Level" carrying LevelControllerMatematicas1c, because every
		// later method dereferences it.
		lvlController = GameObject.Find("Level").GetComponent<LevelControllerMatematicas1c>();
		// The limits are the world x at 5% and 92.5% across the viewport, obtained through
		// UtilsCustom with the "fondo_level" key.
		leftLimit = UtilsCustom.getInstance().ScreenPositionVP(0.05f, 0f, "fondo_level").x;
		rightLimit = UtilsCustom.getInstance().ScreenPositionVP(0.925f, 0f, "fondo_level").x;

	    // This replaces whatever speed the inspector set, so the speed in use is 10.
	    velocity = 10f;
	}

	void OnEnable(){
		KeyListener.onLeftPressed += OnClick;
		KeyListener.onLeftMoved += OnClick;
		KeyListener.onLeftReleased += OnRelease;
	}

	void OnDisable(){
		KeyListener.onLeftPressed -= OnClick;
		KeyListener.onLeftMoved -= OnClick;
		KeyListener.onLeftReleased -= OnRelease;
	}

	public void SetPCController(){
		PCController = true;
	}

	private void UpdatePCController(){
		Vector2 input = new Vector2(customController.playerInput.Move.Value.x, customController.playerInput.Move.Value.y);
		GetComponent<Rigidbody2D>().velocity = Vector2.right * input.x * velocity;
	}

	// Update is called once per frame
	void Update () {
		if(!lvlController.IsTrolleyLevel()){ return; }

		if(PCController){ UpdatePCController(); }

		// The clamp puts the trolley 0.5 inside the crossed limit and zeroes velocity; the
		// two-argument Vector3 also sets z to 0.
		if(transform.position.x > rightLimit){
			transform.position = new Vector3(rightLimit - 0.5f, transform.position.y);
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}
		if(transform.position.x < leftLimit){
			transform.position = new Vector3(leftLimit + 0.5f, transform.position.y);
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}
	}

	void OnClick(Vector3 touchPosition){
		if(!lvlController.IsTrolleyLevel()){return;}

		int direction = 0;

		// Example: with the trolley at x 2, a touch at 2.3 gives 0.3, inside the 0.5 dead zone, so
		// direction is 0 and the trolley stops; a touch at 4 gives 2, so velocity becomes (10, 0).
		float touchDistance = touchPosition.x - transform.position.x;
		float deadZone = 0.5f;

		if(touchDistance > deadZone){
			direction = 1;
		}
		else if (touchDistance < -deadZone){
			direction = -1;
		}

		GetComponent<Rigidbody2D>().velocity = (Vector2.right * direction) * velocity;

		lvlController.AudioManager.SetToggle ("Trolley", true);
	}

	void OnRelease(Vector3 touchPosition){
		if(!lvlController.IsTrolleyLevel()){ return; }

		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		lvlController.AudioManager.SetToggle ("Trolley", false);
	}

	void OnTriggerEnter2D(Collider2D other){
		lvlController.CheckLabel(other.gameObject);		
	}

	void OnDestroy(){

	}
}
