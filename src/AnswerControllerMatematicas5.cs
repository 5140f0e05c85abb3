using UnityEngine;

/// <summary>
/// A falling number (or bonus star) of the rain game. Caught by the ship it is the player's answer;
/// one that falls past the earth goes back up to wait for its next drop.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class AnswerControllerMatematicas5 : MonoBehaviour {

	public LevelControllerMatematicas5 lvl;
	// 1 for the right number, 0 for a wrong one, -99 for a bonus star (of kind bonusType).
	public int answerindex;
	public int bonusType;
	public GameObject GEEffectExplotion;
	// Set by the level when the drop is released; cleared when it is back at the top.
	public bool downEarth;
	// Cleared by the level on the caught answer, so only the others explode when the exercise ends.
	public bool autoDestroy = true;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name.Equals("GEShipCollider")) {
			lvl.OnClickButton(gameObject, answerindex);
		} else if (other.gameObject.name.Equals("GEBottomEarth")) {
			Rigidbody2D body = GetComponent<Rigidbody2D>();
			body.isKinematic = true;
			body.velocity = Vector2.zero;
			transform.position = lvl.GetPosition();
			downEarth = false;
		}
	}
}
