using UnityEngine;

/// <summary>
/// An answer box of Lengua4a: it pops out to principalScale, drifts to and fro, and is hit with the
/// water. Once one box is answered it and its linked otherBox run away.
/// </summary>
public class MovingBoxLengua4a : MonoBehaviour
{
	//**********
	// ATTRIBUTES
	//**********

	public Level1Lengua4a lvlController;
	public GameObject otherBox;
	// A non-zero order draws the box above or under its linked box.
	public int forceSortingOrder;
	public Vector3 principalScale = Vector3.one;
	public float drift = 0.5f;

	void Start()
	{
		if (forceSortingOrder != 0)
			GetComponent<SpriteRenderer>().sortingOrder = forceSortingOrder;
		transform.localScale = Vector3.zero;
		LeanTween.scale(gameObject, principalScale, 0.5f).setEase(LeanTweenType.easeOutBack);
		LeanTween.moveX(gameObject, transform.position.x + drift, 2f).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong();
		lvlController.AudioManager.PlayFX("SaleRespuesta");
	}

	public void Correct()
	{
		Destroy();
		if (otherBox != null)
			otherBox.GetComponent<MovingBoxLengua4a>().Destroy();
	}

	public void Fail()
	{
		LeanTweenController.getInstance().Shake(gameObject, 0.3f, Vector3.right * 0.05f);
		Destroy();
		if (otherBox != null)
			otherBox.GetComponent<MovingBoxLengua4a>().Destroy();
	}

	/// <summary>
	/// Shrinks the box away; it takes no more hits meanwhile.
	/// </summary>
	public void Destroy()
	{
		LeanTween.cancel(gameObject);
		GetComponent<Collider2D>().enabled = false;
		LeanTween.scale(gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack);
		lvlController.AudioManager.PlayFX("HuyeRespuesta");
		Instantiator.getInstance().DestroyGameObject(gameObject, 0.3f);
	}
}
