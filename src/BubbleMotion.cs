using UnityEngine;

/// <summary>
/// Sways a floating body from side to side. LeanTweenController gives the first push, left, by
/// forceFactor; from delay on, every time seconds, a push of twice forceFactor turns the drift the
/// other way.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class BubbleMotion : MonoBehaviour {

	public float forceFactor;
	private int direction = 1;

	public void StartAnimation(float time, float delay) {
		InvokeRepeating("Push", delay, time);
	}

	void Push() {
		GetComponent<Rigidbody2D>().AddForce(Vector2.right * forceFactor * 2 * direction, ForceMode2D.Impulse);
		direction = -direction;
	}
}
