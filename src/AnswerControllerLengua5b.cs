/*
 * Shows text on the child TextMesh at start and, unless isKey is set, picks a random foodSpr
 * sprite.
 */
using UnityEngine;

public class AnswerControllerLengua5b : MonoBehaviour
{

	public bool isCorrect;

	public string text;
	public bool isKey;

	public Sprite[] foodSpr;
	// Use this for initialization
	void Start ()
	{
		GetComponentInChildren<TextMesh> ().text = text;
		if (!isKey) {
			GetComponent<SpriteRenderer> ().sprite = foodSpr [Random.Range (0, foodSpr.Length)];
		}
	}

}
