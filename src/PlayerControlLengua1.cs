using UnityEngine;
using System.Collections;

/// <summary>
/// The flying player of Lengua1: while the pointer is held it propels upwards and towards the
/// pointer, and it catches the bubbles it touches. A hit from an enemy or a wrong bubble sends it
/// falling for a moment, and while falling it catches nothing.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class PlayerControlLengua1 : MonoBehaviour
{
	//**********
	// ATTRIBUTES
	//**********

	public GameObject level;
	public LevelsControllerLengua1 lvl;
	public bool falling;
	public float propulsionForce = 30f;
	public float moveSpeed = 3f;
	public float timeFalling = 1f;

	bool propulsar;
	float targetX;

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

	void Start()
	{
		targetX = transform.position.x;
	}

	void OnPress(Vector3 position)
	{
		propulsar = true;
		targetX = position.x;
		lvl.AudioManager.SetToggle("Propulsar", true);
	}

	void OnMove(Vector3 position)
	{
		targetX = position.x;
	}

	void OnRelease(Vector3 position)
	{
		propulsar = false;
		lvl.AudioManager.SetToggle("Propulsar", false);
	}

	void FixedUpdate()
	{
		if (falling || !lvl.startGame)
			return;
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		body.velocity = new Vector2((targetX - transform.position.x) * moveSpeed, body.velocity.y);
		if (propulsar)
			body.AddForce(Vector2.up * propulsionForce);
	}

	public void GetWord(GameObject word)
	{
		lvl.CatchWord(word);
	}

	public void TakeDamage(Vector3 impulse)
	{
		GetComponent<Rigidbody2D>().velocity = impulse;
		FailMove();
	}

	public void FailMove()
	{
		StopAllCoroutines();
		StartCoroutine(Fall());
	}

	IEnumerator Fall()
	{
		falling = true;
		yield return new WaitForSeconds(timeFalling);
		falling = false;
	}

	public void SelfDestroy()
	{
		Destroy(gameObject);
	}
}
