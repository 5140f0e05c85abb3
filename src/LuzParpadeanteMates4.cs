using UnityEngine;

/// <summary>
/// Light of a cable board that blinks in the colour of the last placement.
/// </summary>
public class LuzParpadeanteMates4 : MonoBehaviour {

	/// <summary>
	/// Any running blink is cancelled first; the light then blinks three times and stays lit.
	/// </summary>
	public void CambiarLuz(LuzColorMates4 color)
	{
		LeanTween.cancel(gameObject);
		GetComponent<SpriteRenderer>().color = (color == LuzColorMates4.Verde) ? Color.green : Color.red;
		LeanTween.alpha(gameObject, 0.2f, 0.2f).setLoopPingPong().setRepeat(6);
	}
}
