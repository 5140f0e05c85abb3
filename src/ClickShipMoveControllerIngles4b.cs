using UnityEngine;

/// <summary>
/// The ship of Ingles4b: while the player holds a touch or click, it speeds up (factorAcceleration
/// per second, up to maxSpeed) towards the touch along the water, and slows down (factorDeceleration)
/// once released or there. A fail stuns it until StartAnimation.
/// </summary>
public class ClickShipMoveControllerIngles4b : MonoBehaviour
{
	public LevelControllerIngles4b lvl;
	public float maxSpeed = 5f;
	public float factorAcceleration = 5f;
	public float factorDeceleration = 5f;

	private float speed;
	private float targetX;
	private bool pressed;
	private bool canMove = true;

	void OnEnable()
	{
		KeyListener.onLeftPressed += OnPress;
		KeyListener.onLeftMoved += OnMove;
		KeyListener.onLeftReleased += OnRelease;
	}

	void OnDisable()
	{
		KeyListener.onLeftPressed -= OnPress;
		KeyListener.onLeftMoved -= OnMove;
		KeyListener.onLeftReleased -= OnRelease;
	}

	void OnPress(Vector3 position)
	{
		pressed = true;
		targetX = position.x;
		lvl.audioManager.PlayFX("Acelera");
	}

	void OnMove(Vector3 position)
	{
		targetX = position.x;
	}

	void OnRelease(Vector3 position)
	{
		if (pressed)
		{
			lvl.audioManager.PlayFX("Frena");
		}
		pressed = false;
	}

	void Update()
	{
		float distance = targetX - transform.position.x;
		float wanted = 0;
		if (pressed && canMove && Mathf.Abs(distance) > 0.1f)
		{
			wanted = Mathf.Sign(distance) * maxSpeed;
		}
		speed = Mathf.MoveTowards(speed, wanted, (wanted == 0 ? factorDeceleration : factorAcceleration) * Time.deltaTime);

		// The ship stays between the screen edges.
		float x = Mathf.Clamp(transform.position.x + speed * Time.deltaTime,
			UtilsCustom.getInstance().ScreenPositionVP(0f, 0.5f, "fondo_level").x,
			UtilsCustom.getInstance().ScreenPositionVP(1f, 0.5f, "fondo_level").x);
		transform.position = new Vector3(x, transform.position.y, transform.position.z);
	}

	/// <summary>
	/// The ship is hit: it stops and rocks, and can not move until StartAnimation.
	/// </summary>
	public void FailAnimation()
	{
		canMove = false;
		speed = 0;
		LeanTween.rotateZ(gameObject, 15f, 0.15f).setLoopPingPong();
	}

	/// <summary>
	/// The ship sits upright again and takes the player's touches.
	/// </summary>
	public void StartAnimation()
	{
		LeanTween.cancel(gameObject);
		transform.eulerAngles = Vector3.zero;
		canMove = true;
	}
}
