using UnityEngine;

/// <summary>
/// Ship at the bottom of the rain game. While the screen is held it speeds up towards the touched x
/// (up to maxSpeed, which the bonus stars change) and it slows down when released; the propulsion
/// sound plays while it moves.
/// </summary>
public class ShipControllerMatematicas5 : MonoBehaviour {

	public LevelControllerMatematicas5 levelcontrollerMatematicas5a;
	public float maxSpeed = 2f;

	private float speed;
	private float targetX;
	private bool pressing;
	private bool moving;
	private float leftLimit;
	private float rightLimit;

	void Start () {
		// The ship stays between 5% and 95% of the screen width.
		leftLimit = UtilsCustom.getInstance().ScreenPositionVP(0.05f, 0f, "fondo_level").x;
		rightLimit = UtilsCustom.getInstance().ScreenPositionVP(0.95f, 0f, "fondo_level").x;
		targetX = transform.position.x;
	}

	void OnEnable () {
		KeyListener.onLeftPressed += OnPress;
		KeyListener.onLeftMoved += OnPress;
		KeyListener.onLeftReleased += OnRelease;
	}

	void OnDisable () {
		KeyListener.onLeftPressed -= OnPress;
		KeyListener.onLeftMoved -= OnPress;
		KeyListener.onLeftReleased -= OnRelease;
	}

	void OnPress (Vector3 touchPosition) {
		pressing = true;
		targetX = Mathf.Clamp(touchPosition.x, leftLimit, rightLimit);
	}

	void OnRelease (Vector3 touchPosition) {
		pressing = false;
	}

	void Update () {
		if (levelcontrollerMatematicas5a.waitToFinish) {
			return;
		}
		float distanceToTarget = targetX - transform.position.x;
		if (pressing && Mathf.Abs(distanceToTarget) > 0.05f) {
			speed = Mathf.Min(maxSpeed, speed + levelcontrollerMatematicas5a.accelerationShip * Time.deltaTime);
		} else {
			speed = Mathf.Max(0f, speed - levelcontrollerMatematicas5a.decelerationShip * Time.deltaTime);
		}
		// The step never passes the target, so the ship does not swing around it.
		float step = Mathf.Min(speed * Time.deltaTime, Mathf.Abs(distanceToTarget));
		transform.position += Vector3.right * Mathf.Sign(distanceToTarget) * step;
		if (moving != speed > 0f) {
			moving = speed > 0f;
			levelcontrollerMatematicas5a.AudioManager.SetToggle("Propulsion", moving);
		}
	}

	/// <summary>
	/// Called on each catch: the ship stops where it is until the next touch.
	/// </summary>
	public void StopMovement () {
		speed = 0f;
		targetX = transform.position.x;
	}
}
