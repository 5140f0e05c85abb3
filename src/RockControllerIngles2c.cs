using UnityEngine;

/// <summary>
/// A rock of Ingles2c carrying one answer: the boring machine answers by drilling into it.
/// </summary>
public class RockControllerIngles2c : MonoBehaviour
{
	private int answerIndex;

	public void SetAnswer(Answer answer)
	{
		answerIndex = answer.getAnswerIndex();
		GetComponentInChildren<TextMesh>().text = answer.getAnswer();
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.GetComponent<TBMControllerIngles2c>())
		{
			FindObjectOfType<LevelControllerIngles2c>().OnClickButton(gameObject, answerIndex);
		}
	}

	/// <summary>
	/// A rock left when the round ends shrinks away and is removed.
	/// </summary>
	public void EscapeRock()
	{
		GetComponent<Collider2D>().enabled = false;
		LeanTween.scale(gameObject, Vector3.zero, 0.5f).setEase(LeanTweenType.easeInBack);
		Instantiator.getInstance().DestroyGameObject(gameObject, 0.5f);
	}
}
