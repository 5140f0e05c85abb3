/*
 * Lets the player click a calendar to toggle a zoomed view of it. Start hooks the shared
 * left-release event, stores the resting scale and position, creates a darkening background at the
 * screen centre and starts an endless pulse. ShowZoom stops the pulse, blocks the level's touch
 * input, pauses game time and tweens the calendar to destinationPositionScreen while fading the
 * background in. HideZoom tweens it back, and only when that move finishes does
 * PutOriginSortingLayer restore input, time and the pulse.
 */
using UnityEngine;
using System;

public class CalendarControllerIngles3b : MonoBehaviour {

	
	private bool zoomEnable = false;
	private Vector3 originalScale;
	public Vector3 destinationPositionScreen;
	private Vector3 originPositionScreen;
	public SpriteRenderer sprtBackGround;
	private bool canTouchPC = true;
	public LevelControllerIngles3b levelControllerIngles3b;

	public float scaleCalendar;
	public GameObject geBlackBackground;
	private GameObject geInstantiatedBlackBackground;

	public bool canTouch = true;

	void Start()
	{
		// Unsubscribed in OnDisable, so the handler stops firing once the object is disabled.
		KeyListener.onLeftReleasedWithGameObject += OnMouseUpCustom;

		originalScale = this.gameObject.transform.localScale;
		originPositionScreen = this.gameObject.transform.position;
		geInstantiatedBlackBackground = Instantiator.getInstance().InstantiateObjectAtPosition(geBlackBackground,UtilsCustom.getInstance().ScreenPositionVP(0.5f, 0.5f, "fondo_level"));

		IdleMoveCalendar(true);
	}

	void OnDisable()
	{
		KeyListener.onLeftReleasedWithGameObject -= OnMouseUpCustom;
	}
	
	private void OnMouseUpCustom(Vector3 position, GameObject geObject)
	{
		if (geObject != null)
		{

			if (canTouch)
			{
				// Reacts only when the released object is this calendar itself, compared by
				// instance ID, and each such click flips between zoomed and resting.
				if (geObject.GetInstanceID().Equals(this.gameObject.GetInstanceID()))
				{	
					if(zoomEnable == false)
						ShowZoom();
					else
						HideZoom();

				}
			}
			
		}
	}

	void ShowZoom()
	{

		IdleMoveCalendar(false);
		zoomEnable = true;
		levelControllerIngles3b.canTouch = false;
		levelControllerIngles3b.DisableCardsTouch();
		LeanTween.cancel(this.gameObject);

		levelControllerIngles3b.PauseGameTime(false);
		// The target is the current scale times scaleCalendar, and the current scale may lie
		// anywhere from originalScale to 1.05 times it because the pulse was just stopped.
		LeanTween.scale(this.gameObject, this.gameObject.transform.localScale * scaleCalendar, 0.5f).setEase(LeanTweenType.easeOutElastic);

		// Cancelling first keeps a running fade from fighting the new one.
		LeanTween.cancel(geInstantiatedBlackBackground);
		LeanTween.alpha(geInstantiatedBlackBackground, 0.83f, 0.2f);
		LeanTween.move(this.gameObject, destinationPositionScreen, 0.5f).setEase(LeanTweenType.easeOutElastic);
		sprtBackGround.sortingOrder = -2;
	}

	private void ResetTouchPC()
	{
		canTouchPC = true;
	}

	void HideZoom()
	{
		zoomEnable = false;
		LeanTween.cancel(this.gameObject);
		LeanTween.scale(this.gameObject, originalScale, 0.5f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.move(this.gameObject, originPositionScreen, 0.5f).setEase(LeanTweenType.easeOutElastic).setOnComplete(PutOriginSortingLayer);

		LeanTween.cancel(geInstantiatedBlackBackground);
		LeanTween.alpha(geInstantiatedBlackBackground, 0, 0.1f);

		levelControllerIngles3b.EnableCardsTouch();
	}

	private void IdleMoveCalendar(bool activate)
	{
		if (activate)
		{
			float time = 1;
			// One pulse cycle grows to 105% over one second and shrinks back over one second, then
			// calls itself again until cancelled.
			LeanTween.scale(this.gameObject, originalScale * 1.05f, time).setEase(LeanTweenType.easeInCirc).setOnComplete(() => {
				LeanTween.scale(this.gameObject, originalScale, time).setEase(LeanTweenType.easeOutCirc).setOnComplete(() => {
					IdleMoveCalendar(true);
				});
			});
		}
		else
		{
			LeanTween.cancel(this.gameObject);
		}
	}


	private void PutOriginSortingLayer()
	{
		sprtBackGround.sortingOrder = -92;
		IdleMoveCalendar(true);
		levelControllerIngles3b.canTouch = true;
		levelControllerIngles3b.ContinueGameTime();
	}

}
