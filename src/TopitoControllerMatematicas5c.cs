/*
 * Runs one pop-up answer holder through a cycle. Init hides it, and Reset loads a label, picks its
 * unit icon and schedules GoOut. GoOut shows it and schedules GoIn, which hides it and reports
 * back through SetNewHouse. Clicks come through the static KeyListener event, which every instance
 * hears. isOut is set by GoOut and cleared by a click, SetAsReady or Stop's SetAsWaiting.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class TopitoControllerMatematicas5c : MonoBehaviour
{
	private LevelControllerMatematicas5c	lvlController;

	public Sprite[]							spriteList;
	public GameObject						content;
	public GameObject						sprite;
	public GameObject 						capacity;
	public GameObject 						weight;
	public GameObject 						distance;
	private GameObject 						actualObject;
	public typeOfAnswer 					type;
	public TextMesh							text;
	public GameObject						house;

	public int								idHouse;
	private bool							isOut;
	private int								answerIndex = -1;

	private void Start ()
	{
		// Subscribed here and removed in OnDestroy; without the removal the static event would
		// keep a reference to this instance after it is destroyed.
		KeyListener.onLeftPressedWithGameObject += OnClickTopito;
		house.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
	}

	public void Init(LevelControllerMatematicas5c lvl, int newId)
	{
		lvlController = lvl;

		idHouse = newId;
		sprite.transform.localScale = new Vector3 (0, 0, 0);
		content.transform.localScale = new Vector3 (0, 0, 0);
		GetComponent<Collider2D>().enabled = false;
		house.GetComponent<HouseControllerMatematicas5c> ().SetSpriteColor (lvl.housesColor);
	}

	/// <summary>
	/// Stacks the parts upward from sortingOrderBase: the house at base and base + 5, the sprite at
	/// +1, the unit icons at +2 and the label at +4.
	/// </summary>
	public void SetSortingOrders(int sortingOrderBase)
	{
		house.GetComponent<HouseControllerMatematicas5c> ().SetSortingOrders (sortingOrderBase+5, sortingOrderBase);
		sprite.GetComponent<SpriteRenderer>().sortingOrder = sortingOrderBase+1;
	
		text.GetComponent<Reubicador> ().SortingOrder = sortingOrderBase+4;
		capacity.GetComponent<Reubicador> ().SortingOrder = sortingOrderBase+2;
		distance.GetComponent<Reubicador> ().SortingOrder = sortingOrderBase+2;
		weight.GetComponent<Reubicador> ().SortingOrder = sortingOrderBase + 2;
	}

	public void Reset(int newAnswerIndex, string newName)
	{
		answerIndex = newAnswerIndex;
		text.text = newName;
		// Picks a random sprite and, since Random.Range(0, 2) returns 0 or 1, a y rotation of 0 or
		// 180 to mirror it.
		sprite.GetComponent<SpriteRenderer> ().sprite = spriteList [Random.Range (0, spriteList.Length)];
		sprite.transform.localEulerAngles = new Vector3 (0, 180*Random.Range(0, 2), 0);
		// The unit comes from letters in the label, tested in order: any l means capacity,
		// otherwise g means weight, otherwise m means distance. A label with none of them keeps
		// the previous type. Capacity and weight labels split at the first space, capacity only
		// when longer than five characters.
		if (newName.Contains ("l")) {
			type = typeOfAnswer.capacity;
			text.transform.localPosition = new Vector3(0, 5.25f, 0);
			if (!newName.Contains ("\n") && newName.Length>5 && newName.IndexOf(" ")>=0)
			{
				text.text = newName.Insert (newName.IndexOf (" "), "\n");
			}
		} else if (newName.Contains ("g")) {
			type = typeOfAnswer.weight;
			text.transform.localPosition = new Vector3(0, 6, 0);
			if (!newName.Contains ("\n") && newName.IndexOf(" ")>=0)
			{
				text.text = newName.Insert (newName.IndexOf (" "), "\n");
			}
		} else if (newName.Contains ("m")) {
			type = typeOfAnswer.distance;
			text.transform.localPosition = new Vector3(0, 5.1f, 0);
		}
        SetAnswer ();
		Invoke ("GoOut", Random.Range (0.25f, 0.75f));
	}

	/// <summary>
	/// Forces the holder back in without calling SetNewHouse. Pending invokes and tweens are
	/// dropped, and isOut clears only when the house tween ends, 0.5 + 0.25 = 0.75 seconds later.
	/// </summary>
	public void Stop ()
	{
		CancelInvoke ();
		StopAllCoroutines ();
		LeanTween.cancel (sprite);
		LeanTween.cancel (content);
		LeanTween.cancel (house);
		GetComponent<Collider2D>().enabled = false;
		LeanTween.scale (content, new Vector3 (0, 0, 0), 0.5f).setEase(LeanTweenType.easeInBack);
		LeanTween.scale (sprite, new Vector3 (0, 0, 0), 0.5f).setEase(LeanTweenType.easeInBack);
		LeanTween.scale (house, new Vector3 (0.25f, 0.25f, 0.25f), 0.25f).setDelay(0.5f).setOnComplete (SetAsWaiting);
	}

	private void SetAsWaiting()
	{
		isOut = false;
	}

	public bool isReady()
	{
		return !isOut;
	}

	private void OnDestroy ()
	{
		KeyListener.onLeftPressedWithGameObject -= OnClickTopito;
	}

	private void OnClickTopito(Vector3 touchPosition, GameObject touchedObject)
	{
		// Every instance receives every click, so only the touched one reacts. The sprite scale
		// check rejects clicks at the very start of the grow and once GoIn has mostly shrunk it.
		if (touchedObject == gameObject) {
			lvlController.LocalDebug (", es igual que el objeto en cuestion");
			if (isOut) {
				if (touchedObject.GetComponent<TopitoControllerMatematicas5c> ().sprite.transform.localScale.x > 0.1f) {
					isOut = false;
					// Cancelling the invoke drops the pending GoIn, so this answer is handed to
					// OnClickButton instead of SetNewHouse.
					CancelInvoke ();
					LeanTween.cancel (touchedObject.GetComponent<TopitoControllerMatematicas5c> ().sprite);
					LeanTween.cancel (touchedObject.GetComponent<TopitoControllerMatematicas5c> ().content);
					LeanTween.cancel (touchedObject.GetComponent<TopitoControllerMatematicas5c> ().house);
					GetComponent<Collider2D>().enabled = false;
					lvlController.LocalDebug ("y se ha tocado la respuesta " + answerIndex);
					lvlController.OnClickButton (gameObject, answerIndex);
				}
			}
		}
	}

	/// <summary>
	/// Sends a copy of the active unit icon, carrying a copy of the label, toward viewport point
	/// (0.5, 0.2) of fondo_level. The copy grows to 1.5 and fades over two seconds while the
	/// originals are hidden.
	/// </summary>
	public void RightTopito()
	{
		float animationTime = 2;
		GameObject effect = Instantiator.getInstance ().InstantiateAndDestroyAtPosition (actualObject, actualObject.transform.position, animationTime);
		effect.name = "EfectoAcierto";
		effect.transform.rotation = actualObject.transform.rotation;
		// Unparenting briefly makes the icon's localScale match its world scale, which the effect
		// copies.
		actualObject.transform.parent = null;
		effect.transform.localScale = actualObject.transform.localScale;
		float rot = actualObject.transform.eulerAngles.z;

		actualObject.transform.parent = content.transform;
		effect.GetComponent<Reubicador>().SortingLayerID = 1;

		GameObject textResultSprite;
		textResultSprite = Instantiator.getInstance ().InstantiateObject (text.gameObject);
		textResultSprite.transform.parent = effect.transform;
		// The label is briefly parented to the icon so its localPosition, copied onto the label
		// copy under the effect, is relative to the icon.
		text.transform.parent = actualObject.transform;
		textResultSprite.transform.localPosition = text.transform.localPosition;
		text.transform.parent = content.transform;
		textResultSprite.transform.localScale = text.transform.localScale;
		textResultSprite.transform.rotation = text.transform.rotation;

		actualObject.SetActive (false);
		text.gameObject.SetActive (false);

		LeanTween.move (effect, UtilsCustom.getInstance().ScreenPositionVP(0.5f, 0.2f, "fondo_level") , animationTime).setEase (LeanTweenType.easeOutCubic);
		LeanTween.scale (effect, new Vector3(1.5f, 1.5f, 1.5f) , animationTime);
		LeanTween.alpha (effect, 0 , animationTime);
		LeanTween.alpha (textResultSprite, 0, animationTime);
		foreach (Transform child in textResultSprite.transform) {
			LeanTween.alpha (child.gameObject, 0, animationTime);
		}

		// Maps the angle into -180..180 so the wobble turns the short way. For example, 350
		// becomes -10, and the effect swings 10 degrees back and forth, each leg lasting 2 / 6
		// seconds.
		if (rot > 180) {
			rot -= 360;
		}

		LeanTween.rotateAround (effect, new Vector3 (0, 0, 1), -rot, animationTime / 6).setLoopPingPong();
	}

	public void GoOut()
	{
		isOut = true;
		GetComponent<Collider2D>().enabled = true;
		lvlController.AudioManager.PlayFX ("ShowTopito");
		LeanTween.scale (house, new Vector3 (1.3f, 1.3f, 1.3f), 0.25f);
		LeanTween.scale (sprite, new Vector3 (1, 1, 1), 0.5f).setDelay(0.25f).setEase(LeanTweenType.easeOutBack);
		LeanTween.scale (content, new Vector3 (0.7f, 0.7f, 0.7f), 0.5f).setDelay(0.25f).setEase(LeanTweenType.easeOutBack);
		Invoke ("GoIn", lvlController.getActualDifficulty()+0.75f);
	}

	public void GoIn()
	{
		lvlController.AudioManager.PlayFX ("HideTopito");
		LeanTween.scale (sprite, new Vector3 (0, 0, 0), 0.5f).setEase(LeanTweenType.easeInBack);
		LeanTween.scale (content, new Vector3 (0, 0, 0), 0.5f).setEase (LeanTweenType.easeInBack);
		// SetAsReady fires after the 0.5-second delay and the 0.25-second house tween.
		LeanTween.scale (house, new Vector3 (0.25f, 0.25f, 0.25f), 0.25f).setDelay(0.5f).setOnComplete (SetAsReady);
	}

	private void SetAsReady()
	{
		isOut = false;
		GetComponent<Collider2D> ().enabled = false;
		lvlController.SetNewHouse(idHouse, answerIndex, text.text);
	}

    /// <summary>
    /// Shows only the icon matching type and keeps it as actualObject for RightTopito. The label is
    /// always switched back on because RightTopito hides it.
    /// </summary>
    private void SetAnswer()
    {
		capacity.SetActive (false);
		weight.SetActive (false);
		distance.SetActive (false);

        switch (type)
        {
            case typeOfAnswer.capacity:
				capacity.SetActive(true);
				actualObject = capacity;
                break;
            case typeOfAnswer.weight:
				weight.SetActive(true);
				actualObject = weight;
                break;
            case typeOfAnswer.distance:
				distance.SetActive (true);
				actualObject = distance;
                break;
        }
		text.gameObject.SetActive (true);
    }
}
