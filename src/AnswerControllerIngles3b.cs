using UnityEngine;

/// <summary>
/// A card of the Ingles3b board (children "GeBack", the card's face, and "answertext"): a tap turns it
/// face up and hands it to the level, which turns it back, locks it or collects it.
/// </summary>
public class AnswerControllerIngles3b : MonoBehaviour
{
	public GameObject GELevel;
	public CardsIngles3b cardIngles3b;

	[Header("SPRITES")]
	public Sprite sprBackGroundFront;
	public Sprite sprBackGroundBack;

	// false locks the card: the level does not turn it back any more
	public bool canFlip = true;
	public bool upCard;

	void Start()
	{
		KeyListener.onLeftPressedWithGameObject += OnClick;
		ShowSide();
	}

	void OnDestroy()
	{
		KeyListener.onLeftPressedWithGameObject -= OnClick;
	}

	void OnClick(Vector3 position, GameObject clickedObject)
	{
		if (clickedObject == null || !clickedObject.transform.Equals(transform))
		{
			return;
		}

		LevelControllerIngles3b lvl = GELevel.GetComponent<LevelControllerIngles3b>();
		// Only a card lying face down can be picked, and only while the level takes touches.
		if (lvl.canTouch && !upCard)
		{
			StartFlip();
			lvl.OnClickButton(gameObject, cardIngles3b);
		}
	}

	public void SetText(string text)
	{
		transform.Find("answertext").GetComponent<TextMesh>().text = text;
	}

	public void StartFlip()
	{
		upCard = true;
		Turn();
	}

	public void BackFlip()
	{
		upCard = false;
		Turn();
	}

	// The card turns edge-on, changes side there, and turns back.
	void Turn()
	{
		LeanTween.rotateY(gameObject, 90f, 0.2f).setOnComplete(() => {
			ShowSide();
			LeanTween.rotateY(gameObject, 0f, 0.2f);
		});
	}

	void ShowSide()
	{
		transform.Find("GeBack").GetComponent<SpriteRenderer>().sprite = upCard ? sprBackGroundFront : sprBackGroundBack;
		transform.Find("answertext").gameObject.SetActive(upCard);
	}

	/// <summary>
	/// The card flies to the pile of collected cards and can no longer be touched; a higher index
	/// draws it over the cards collected before.
	/// </summary>
	public void CollectCard(Vector3 position, int index)
	{
		GetComponent<Collider2D>().enabled = false;
		transform.Find("GeBack").GetComponent<SpriteRenderer>().sortingOrder = index;
		LeanTween.move(gameObject, position, 0.5f).setEase(LeanTweenType.easeInOutQuad);
		LeanTween.scale(gameObject, transform.localScale * 0.5f, 0.5f);
	}
}
