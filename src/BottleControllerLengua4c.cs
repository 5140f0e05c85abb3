using UnityEngine;

/// <summary>
/// A thrown bottle of Lengua4c carrying one letter. A tap on it shoots it; a shot bottle breaks,
/// and one that falls past the bottom border is counted as down.
/// </summary>
public class BottleControllerLengua4c : MonoBehaviour
{
	//**********
	// ATTRIBUTES
	//**********

	public LevelControllerLengua4c lvlController;
	public int answerIndex;
	bool canTouch = true;

	void OnEnable()
	{
		KeyListener.onLeftPressedWithGameObject += OnClick;
	}

	void OnDisable()
	{
		KeyListener.onLeftPressedWithGameObject -= OnClick;
	}

	void OnClick(Vector3 position, GameObject clickedObject)
	{
		if (!canTouch || clickedObject == null || !clickedObject.transform.Equals(transform))
			return;
		lvlController.OnClickButton(gameObject, answerIndex);
	}

	public void DisableTouch()
	{
		canTouch = false;
	}

	/// <summary>
	/// The bottle is shot: it breaks and goes.
	/// </summary>
	public void RightBalloon()
	{
		canTouch = false;
		lvlController.audioManager.PlayFX("rotura_botella");
		Instantiate(lvlController.geEffectRightAnswer, transform.position, Quaternion.identity);
		Instantiator.getInstance().DestroyGameObject(gameObject, 0);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name.Equals("GEDownBorder"))
		{
			lvlController.BottleTouchDown();
			Instantiator.getInstance().DestroyGameObject(gameObject, 0);
		}
	}
}
