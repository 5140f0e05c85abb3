using UnityEngine;

/// <summary>
/// Copy of an answer label left behind when a person boards the bus: it rises, shrinks away and is
/// removed.
/// </summary>
public class EliminarTextoIngles1a : MonoBehaviour
{
	/// <summary>
	/// Runs the animation over the given seconds and removes the label when it ends.
	/// </summary>
	public void StartAnimacion(float tiempo)
	{
		LeanTween.moveY(gameObject, transform.position.y + 1f, tiempo).setEase(LeanTweenType.easeOutQuad);
		LeanTween.scale(gameObject, Vector3.zero, tiempo).setEase(LeanTweenType.easeInBack);
		Instantiator.getInstance().DestroyGameObject(gameObject, tiempo);
	}
}
