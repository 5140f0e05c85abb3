using UnityEngine;

/// <summary>
/// The word of the picked egg, shown big over the floating egg until the shot.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class BigWordControllerIngles4 : MonoBehaviour
{
	public string text;

	void Start()
	{
		GetComponent<TextMesh>().text = text;
		LeanTween.scale(gameObject, Vector3.one, .3f).setEase(LeanTweenType.easeOutBack);
	}

	/// <summary>
	/// Shrinks the word and removes it when the shrink ends.
	/// </summary>
	public void Stop()
	{
		LeanTween.cancel(gameObject);
		LeanTween.scale(gameObject, Vector3.zero, .3f).setEase(LeanTweenType.easeInBack);
		Destroy(gameObject, .3f);
	}
}
