using UnityEngine;

/// <summary>
/// A category cube of Lengua6b: a falling word that lands in it is checked against its category.
/// </summary>
public class CubeControllerLengua6b : MonoBehaviour
{
	public LevelControllerLengua6b levelControllerLengua6b;
	public SpriteRenderer spriteRendererCubeBottom;
	public int cubeindex;

	void OnTriggerEnter2D(Collider2D other)
	{
		AnswerControllerLengua6b answer = other.GetComponent<AnswerControllerLengua6b>();
		if (answer != null && answer.dropped)
		{
			answer.dropped = false;
			levelControllerLengua6b.OnClickButton(other.gameObject, answer.answerindex, cubeindex);
		}
	}
}
