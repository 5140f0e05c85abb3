using UnityEngine;

/// <summary>
/// An egg of the Ingles4 answer cloud (its first child holds the word): tapping it picks its answer
/// for the hen to shoot.
/// </summary>
public class AnswerControllerIngles4 : MonoBehaviour
{
	public GameObject GELevel;
	public LevelControllerIngles4 levelControllerIngles4;
	public int answerindex;

	private Vector3 initScale;

	void Awake()
	{
		initScale = transform.localScale;
	}

	void OnMouseDown()
	{
		levelControllerIngles4.OnClickButton(gameObject, answerindex);
	}

	public void SetText(string text)
	{
		transform.GetChild(0).GetComponent<TextMesh>().text = text;
	}

	/// <summary>
	/// The egg can no longer be picked; after a right shot (fallo false) it also shrinks away until
	/// the next question's eggs come.
	/// </summary>
	public void Desactivar(bool fallo)
	{
		GetComponent<Collider2D>().enabled = false;
		if (!fallo)
		{
			LeanTween.scale(gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack);
		}
	}

	/// <summary>
	/// Back in the cloud at its own size, ready to be picked.
	/// </summary>
	public void Reactivar()
	{
		transform.localScale = initScale;
		GetComponent<Collider2D>().enabled = true;
	}
}
