/*
 * Runs one answer card that the player clicks to submit its answerIndex to
 * LevelControllerMatematicas4c. The card flips with LeanTween rotations. Swapping SpriteRenderer
 * sorting orders at the 100-degree midpoint decides whether the front or the back shows. upPicture
 * gates clicks while the back is showing. After the level controller judges a click, it calls
 * RightAnswer or FailAnswer. Those methods play effects, and DestroyAnswer removes the object
 * after a delay; hitting the object named GEBlockDown also removes it.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class AnswerControllerMatematicas4c : MonoBehaviour
{

	public LevelControllerMatematicas4c lvlController;

	[Header("DATA ANSWERS")]
	public int answerIndex;
	public bool showItem;

	[Header("SPRITES")]
	public SpriteRenderer sprRendererFront;
	public SpriteRenderer sprRendererFrontBorder;
	public SpriteRenderer sprRendererBack;


	[Header("SPRITES BORDERS")]
	public System.Collections.Generic.List<Sprite> myLisPicturesBorders;

	[Header("EFFECTS")]
	public GameObject gePointToEffects;
	public GameObject geEffectSmoke;
	public GameObject geEffectRightAnswer;

	/// <summary>
	/// Unused by this class when -1.
	/// </summary>
	public int rowShow = -1;
	/// <summary>
	/// Index into myLisPicturesBorders for the border sprite; -1 picks a random border in Start.
	/// </summary>
	public int cube = -1;

	/// <summary>
	/// False while the back is showing; OnClick ignores clicks until StartFlip sets it again.
	/// </summary>
	private bool upPicture = true;

	void Start()
	{
		KeyListener.onLeftPressedWithGameObject += OnClick;
		if (cube != -1)
		{
			sprRendererFrontBorder.sprite = myLisPicturesBorders[cube];
		}
		else
		{
			sprRendererFrontBorder.sprite = myLisPicturesBorders[Random.Range(0, myLisPicturesBorders.Count)];
		}
		// Sets the face-up sorting orders directly, so the card starts showing its front without
		// animating.
		CompleteStartAnimationRotateCard();
	}

	void OnDestroy()
	{
		KeyListener.onLeftPressedWithGameObject -= OnClick;
	}

	void OnClick(Vector3 position, GameObject clickedObject)
	{

		// Every subscriber receives every click, so each card filters for clicks on its own
		// transform.
		if (clickedObject == null || !clickedObject.transform.Equals(transform))
		{
			return;
		}

		if (upPicture)
		{
			lvlController.OnClickButtonAnswer(gameObject, answerIndex);
			// Stops listening after a click that counts, which is any click outside cube mode, or
			// one in cube mode once a cube is selected; otherwise the card stays clickable.
			if (lvlController.modeCubes && lvlController.cubeSelected != -1 || !lvlController.modeCubes)
			{
				KeyListener.onLeftPressedWithGameObject -= OnClick;
			}
		}
	}

	public void StartFlip()
	{
		upPicture = true;
		// The first half turns to 100 degrees, where the card is edge-on, and swaps the sorting
		// orders there; the delayed second tween then finishes the turn to 180.
		LeanTween.rotate(gameObject, new Vector3(0, 100f, 0), .5f).setOnComplete(CompleteStartAnimationRotateCard);
		LeanTween.rotate(gameObject, new Vector3(0f, 180f, 0f), .5f).setDelay(.5f);
	}

	void CompleteStartAnimationRotateCard()
	{
		// Front (-86) and its border (-85) sort above the back (-89), so the front is visible.
		sprRendererFront.sortingOrder = -86;
		sprRendererFrontBorder.sortingOrder = -85;
		sprRendererBack.sortingOrder = -89;
	}

	public void BackFlip()
	{
		// Random.Range with ints excludes the maximum, so flip is 0 or 1: roughly half the cards
		// turn over, each after its own 0 to 2.8 second delay.
		var flip = Random.Range(0, 2);
		if (flip == 1)
		{
			var delay = Random.Range(0f, 2.8f);
			LeanTween.rotate(gameObject, new Vector3(0, 100f, 0), .5f).setOnComplete(CompleteBackAnimationRotateCard).setDelay(delay);
			LeanTween.rotate(gameObject, new Vector3(0f, 0, 0f), .5f).setDelay(delay + 0.5f);
		}
	}

	void CompleteBackAnimationRotateCard()
	{
		// At the edge-on midpoint the back moves above the front, and clicks are blocked; 1.5
		// seconds later StartFlip turns the card face up again.
		upPicture = false;
		sprRendererFront.sortingOrder = -89;
		sprRendererFrontBorder.sortingOrder = -88;
		sprRendererBack.sortingOrder = -85;
		StartCoroutine(WaitForStartFlip(1.5f));
	}

	System.Collections.IEnumerator WaitForStartFlip(float sec)
	{
		yield return new WaitForSeconds(sec);
		StartFlip();
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.name.Equals("GEBlockDown"))
		{
			LeanTweenController.getInstance().ScaleToZeroAndDissapear(gameObject, .5f);
			StartCoroutine(DestroyAnswer(.7f));
		}
	}

	public void RightAnswer()
	{
		// Disabling physics before the celebration stops the card from falling or colliding while
		// it scales out.
		GetComponent<Collider2D>().enabled = false;
		GetComponent<Rigidbody2D>().isKinematic = true;
		LeanTween.cancel(gameObject);

		lvlController.audioManager.PlayFX("Salpicar");
		Instantiator.getInstance().InstantiateObjectAtPosition(geEffectRightAnswer, gePointToEffects.transform.position);
		LeanTweenController.getInstance().ScaleAndDissapear(gameObject, 1.5f, 3f);
		StartCoroutine(DestroyAnswer(1.5f));
	}

	public void FailAnswer(bool onClick = false)
	{
		// Cancels any flip in progress before the card is knocked upward with a random spin and
		// lighter gravity.
		LeanTween.cancel(gameObject);
		GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 5f), ForceMode2D.Impulse);
		GetComponent<Rigidbody2D>().AddTorque(Random.Range(-10, 10));
		GetComponent<Rigidbody2D>().gravityScale = 0.7f;

		if (onClick)
		{
			lvlController.audioManager.PlayFX("CristalRoto");
			Instantiator.getInstance().InstantiateAndDestroyAtPosition(
				geEffectSmoke, gePointToEffects.gameObject.transform.position, .5f);
		}
		else
		{
			// A card that fails without being clicked also stops listening, so it cannot be
			// clicked while it falls away.
			KeyListener.onLeftPressedWithGameObject -= OnClick;
		}
	}

	public System.Collections.IEnumerator DestroyAnswer(float time)
	{
		yield return new WaitForSeconds(time);
		Instantiator.getInstance().DestroyGameObject(gameObject, 0f);
	}
}
