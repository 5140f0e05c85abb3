using UnityEngine;

/// <summary>
/// The arrow of Ingles5 that bobs over the building (or the helper) the character faces, with its
/// name. An empty name hides it.
/// </summary>
public class FlechaEdificioIngles5 : MonoBehaviour
{
	public TextMesh textName;

	public void Reset(Vector3 position, Vector3 offset, string text)
	{
		LeanTween.cancel(gameObject);
		textName.text = text;
		transform.position = position + offset;
		if (string.IsNullOrEmpty(text))
		{
			transform.localScale = Vector3.zero;
		}
		else
		{
			transform.localScale = Vector3.one;
			LeanTween.moveY(gameObject, transform.position.y + 0.2f, 0.5f).setLoopPingPong();
		}
	}
}
