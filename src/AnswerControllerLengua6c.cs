using UnityEngine;

/// <summary>
/// A boat answer: its index (as in AnswerControllerLengua4a) and the answer text it shows.
/// </summary>
public class AnswerControllerLengua6c : AnswerControllerLengua4a
{
	public string answer;

	void Start()
	{
		GetComponentInChildren<TextMesh>().text = answer;
	}
}
