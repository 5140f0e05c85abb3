using UnityEngine;

/// <summary>
/// The tank of Ingles6c: it drives left and right along the ground (its body stops at walls and fallen
/// meteorites) and shoots bullets up at the answer balloons.
/// </summary>
public class TankControllerIngles6c : MonoBehaviour
{
	public GameObject geBullet;
	// bullets leave this far above the tank
	public float heightGun = 0.5f;
	public float speed = 3f;

	private LevelControllerIngles6c lvl;

	void Start()
	{
		lvl = FindObjectOfType<LevelControllerIngles6c>();
	}

	/// <summary>
	/// -1 drives left, 1 right, 0 stops.
	/// </summary>
	public void Move(int horizontal)
	{
		Drive(horizontal);
	}

	/// <summary>
	/// Drives towards the pointer's x, stopping under it.
	/// </summary>
	public void MoveMousePC(float positionX)
	{
		float distance = positionX - transform.position.x;
		Drive(Mathf.Abs(distance) < 0.1f ? 0 : (int)Mathf.Sign(distance));
	}

	public void StopMove()
	{
		Drive(0);
	}

	void Drive(int direction)
	{
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		body.velocity = new Vector2(direction * speed, body.velocity.y);
		lvl.AudioManager.SetToggle("movimientoTanke", direction != 0);
	}

	public void Shoot()
	{
		Instantiator.getInstance().InstantiateObjectAtPosition(geBullet, transform.position + Vector3.up * heightGun);
		lvl.AudioManager.PlayFX("disparoTanke");
	}
}
