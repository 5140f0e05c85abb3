using UnityEngine;

/// <summary>
/// The ground shadow of the Lengua2b ball. It is made as a child of the ball and let go at the
/// shot; from then (move) it follows the ball across and trails behind it towards the goal.
/// </summary>
public class ShadowMovementLengua2b : MonoBehaviour
{
	public bool move;
	public float speed = 2f;
	Transform ball;

	void Start()
	{
		ball = transform.parent;
	}

	void Update()
	{
		if (!move || ball == null)
			return;
		transform.position = new Vector3(ball.position.x, Mathf.MoveTowards(transform.position.y, ball.position.y, speed * Time.deltaTime), transform.position.z);
	}
}
