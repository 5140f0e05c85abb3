using UnityEngine;

/// <summary>
/// A word of Lengua6b carried by its balloons (children named GEParachute...) on the wind. Tapping
/// a balloon pops it; with none left the word drops. A word blown past a side block comes in again
/// upwind, and one that falls off the bottom is a miss.
/// </summary>
public class AnswerControllerLengua6b : MonoBehaviour
{
	//**********
	// ATTRIBUTES
	//**********

	public LevelControllerLengua6b levelControllerLengua6b;
	public int answerindex;
	public float maxForceWind;
	public float rotateOrientation;
	// Falling after its last balloon popped; cleared once it lands.
	public bool dropped;

	void Start()
	{
		GetComponent<Rigidbody2D>().gravityScale = 0f;
		transform.localEulerAngles = new Vector3(0, 0, rotateOrientation);
	}

	void FixedUpdate()
	{
		// The wind pushes the word but never beyond maxForceWind.
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		body.velocity = new Vector2(Mathf.Clamp(body.velocity.x, -maxForceWind, maxForceWind), body.velocity.y);
		if (dropped && Camera.main.WorldToViewportPoint(transform.position).y < 0f)
		{
			dropped = false;
			levelControllerLengua6b.FailAnswer(gameObject, true);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (!dropped && (other.name.Equals("GEBlockLeft") || other.name.Equals("GEBlockRight")))
			transform.position = levelControllerLengua6b.GetPosition();
	}

	public void DestroyBallon(GameObject ballon)
	{
		levelControllerLengua6b.audioManager.PlayFX("Golpe");
		Destroy(ballon);
		foreach (Transform child in transform)
		{
			if (child.gameObject != ballon && child.name.StartsWith("GEParachute"))
				return;
		}
		dropped = true;
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().gravityScale = levelControllerLengua6b.gravityDrop;
	}

	public void DestroyAll()
	{
		dropped = false;
		Instantiator.getInstance().DestroyGameObject(gameObject, 0);
	}
}
