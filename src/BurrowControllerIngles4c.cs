using UnityEngine;

/// <summary>
/// A burrow of Ingles4c: it opens showing one answer; the player sends the picked bolin into the burrow
/// of the right answer.
/// </summary>
public class BurrowControllerIngles4c : MonoBehaviour
{
	// the answer sign that comes out of the burrow
	public TextMesh textAnswer;
	// seconds the sign takes to come out
	public float timeAnimation;

	private int answerIndex = -1;

	public void SetAnswer(Answer answer)
	{
		answerIndex = answer.getAnswerIndex();
		textAnswer.text = answer.getAnswer();
	}

	public int GetAnswerIndex()
	{
		return answerIndex;
	}

	/// <summary>
	/// The sign comes out of the burrow; with loop it keeps going in and out until LeanTweenCancel.
	/// </summary>
	public void StartShowItem(bool loop)
	{
		LeanTween.cancel(textAnswer.gameObject);
		textAnswer.transform.localScale = Vector3.zero;
		LTDescr show = LeanTween.scale(textAnswer.gameObject, Vector3.one, timeAnimation).setEase(LeanTweenType.easeOutBack);
		if (loop)
		{
			show.setLoopPingPong();
		}
	}

	/// <summary>
	/// Stops the sign where it is, when the burrow is chosen.
	/// </summary>
	public void LeanTweenCancel()
	{
		LeanTween.cancel(textAnswer.gameObject);
	}

	/// <summary>
	/// The sign goes back in and the burrow holds no answer.
	/// </summary>
	public void Close()
	{
		LeanTween.cancel(textAnswer.gameObject);
		LeanTween.scale(textAnswer.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack);
		answerIndex = -1;
	}
}
