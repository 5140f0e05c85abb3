using UnityEngine;

/// <summary>
/// Steering wheel of the car game. Dragging sideways from where it was touched turns it (to the
/// right is clockwise) and steers the car by its angle; letting go centres it again. After a crash
/// the car locks it for a moment with EnableMove.
/// </summary>
public class SteeringWheelMatematicas6b : MonoBehaviour {

	public CarControllerMatematicas6b car;
	// Degrees turned per world unit dragged, and the most it turns either way.
	public float degreesPerUnit = 60f;
	public float maxAngle = 110f;

	private bool canMove = true;
	private bool turning;
	private float startX;

	void OnEnable () {
		KeyListener.onLeftPressedWithGameObject += OnPress;
		KeyListener.onLeftMoved += OnMove;
		KeyListener.onLeftReleased += OnRelease;
	}

	void OnDisable () {
		KeyListener.onLeftPressedWithGameObject -= OnPress;
		KeyListener.onLeftMoved -= OnMove;
		KeyListener.onLeftReleased -= OnRelease;
	}

	/// <summary>
	/// Locking also lets the wheel go, so the car stops steering.
	/// </summary>
	public void EnableMove (bool enable) {
		canMove = enable;
		if (!enable) {
			OnRelease(transform.position);
		}
	}

	void OnPress (Vector3 touchPosition, GameObject touched) {
		if (!canMove || touched != gameObject) {
			return;
		}
		turning = true;
		startX = touchPosition.x;
	}

	void OnMove (Vector3 touchPosition) {
		if (!turning) {
			return;
		}
		float angle = Mathf.Clamp((startX - touchPosition.x) * degreesPerUnit, -maxAngle, maxAngle);
		transform.localEulerAngles = new Vector3(0, 0, angle);
		car.OnMove(touchPosition);
	}

	void OnRelease (Vector3 touchPosition) {
		if (!turning) {
			return;
		}
		turning = false;
		transform.localEulerAngles = Vector3.zero;
		car.OnRelease(touchPosition);
	}
}
