/*
 * Drives one clickable character: the level controller sets whether it is correct, gives it answer
 * text and switches it into answering mode, and this component reports clicks back to that
 * controller. While answering above level 1, it keeps asking the controller to swap it with
 * another seat. Otherwise a click only plays a random reaction. A child speech bubble shows the
 * answer text using scale and fade tweens. The controller is looked up on the GameObject named
 * "Level" in OnEnable, before any other method uses it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BolinControllerIngles2b : MonoBehaviour {

	private LevelControllerIngles2b lvlController;
	private ClassPositionsIngles2b classPosition;
	private bool isCorrect = false;
	private bool isAnswering = false;

	private string text = string.Empty;

	public GameObject GETextBubble, GEText;

	private Vector3 textOriginalScale;

	void OnEnable ()
	{
		lvlController = GameObject.Find("Level").GetComponent<LevelControllerIngles2b>();

		// Captured only once, so re-enabling after the bubble was scaled to zero never records
		// zero as its full size.
		if (textOriginalScale == Vector3.zero)
			textOriginalScale = GETextBubble.transform.localScale;
		GETextBubble.transform.localScale = Vector3.zero;

		KeyListener.onLeftPressedWithGameObject += OnClick;
	}

	void OnDisable ()
	{
		KeyListener.onLeftPressedWithGameObject -= OnClick;
	}

	public void SetPosition (ClassPositionsIngles2b classPosition)
	{
		this.classPosition = classPosition;
	}

	public void SetIsCorrect (bool set)
	{
		this.isCorrect = set;
	}
	public bool GetIsCorrect ()
	{
		return isCorrect;
	}

	public void SetText (string text)
	{
		this.text = text;
	}
	public string GetText ()
	{
		return text;
	}

	public void SetIsAnswering (bool set)
	{
		isAnswering = set;

		// From level 2 on, answering starts a repeating swap at one interval drawn between 75% and
		// 100% of the difficulty; for example, difficulty 4 gives 3 to 4 seconds. Any other call
		// cancels every pending Invoke on this component.
		if(isAnswering && lvlController.level > 1)
		{
			float time = Random.Range(lvlController.getActualDifficulty()*0.75f, lvlController.getActualDifficulty());
			InvokeRepeating("ChangePosition", time, time);
		}
		else
		{
			CancelInvoke();
		}
	}
	public bool GetIsAnswering ()
	{
		return isAnswering;
	}

	public void EnableAnswerText (bool setActive)
	{
		StartCoroutine(SetBubbleActive(setActive, 0));
	}
	IEnumerator SetBubbleActive (bool set, float delay)
	{
		yield return new WaitForSeconds(delay);

		if(set)
		{
			GETextBubble.SetActive(true);

			LeanTweenController.getInstance().Scale(GETextBubble, textOriginalScale, 0.15f, LeanTweenType.linear).setEase(LeanTweenType.easeOutBack);
			GETextBubble.transform.eulerAngles = new Vector3(0, 0, Random.Range(-3f, 3f));

			// The text stays invisible at zero alpha while the bubble grows. After 0.5 seconds it
			// is filled in, wrapped to the child's collider and faded in as black.
			GameObject textZone = GETextBubble.transform.FindChild("answerText").gameObject;
			textZone.GetComponent<TextMesh>().color = new Color(1, 1, 1 , 0);

			yield return new WaitForSeconds(0.5f);

			textZone.GetComponent<TextMesh>().text = text;
			UtilsCustom.getInstance().WrapTextToCollider(textZone.GetComponent<TextMesh>(), textZone.GetComponent<BoxCollider2D>(), 0);
			LeanTween.value(textZone, (float val) => {
				textZone.GetComponent<TextMesh>().color = new Color(0, 0, 0 , val);
			}, 0, 1, 0.5f);
		}
		else
		{
			// Deactivated only when the shrink tween completes, so the shrink stays visible.
			LeanTweenController.getInstance().Scale(GETextBubble, Vector3.zero, 0.25f, LeanTweenType.linear).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
				GETextBubble.SetActive(false);
			});
		}
	}

	void OnClick (Vector3 touchPosition, GameObject GETouched)
	{
		// Ignores clicks that hit neither this object nor its bubble.
		if(GETouched == null || (!GETouched.transform.Equals(transform) && !GETouched.transform.Equals(GETextBubble.transform)))
		{
			return;
		}

		// Only answering mode scores; other clicks just play a reaction.
		if(isCorrect && isAnswering)
		{
			lvlController.RightPosition(gameObject);
		}
		else if(!isCorrect && isAnswering)
		{
			lvlController.FailExercise(gameObject);
		}
		else
		{
			PlayAnyAnimation();
		}
	}

	void ChangePosition ()
	{
		lvlController.SwitchBolines(classPosition);
	}

	void PlayAnyAnimation ()
	{
		// Skipped while any tween runs on this object, so reactions never stack.
		if(LeanTween.isTweening(gameObject))
		{
			return;
		}

		// Int Range excludes its maximum, so this plays Voice0 or Voice1.
		lvlController.AudioManager.PlayFX("Voice" + Random.Range(0,2));
		// The collider turns off now and back on after one second, or later if a tween is still
		// running, which blocks clicks during the reaction.
		StartCoroutine(EnableCollider(false, 0));
		StartCoroutine(EnableCollider(true, 1));
		
		// Equal chance of a fail hop, a right hop or a seat swap.
		switch(Random.Range(0,3))
		{
			case 0:
				AnimationFail();
				break;
			case 1:
				AnimationRight();
				break;
			case 2:
				lvlController.SwitchBolines(classPosition);
				break;
		}
	}

	public void Reset ()
	{
		CancelInvoke();
		// Stopping coroutines before EnableAnswerText keeps the new hide coroutine alive but drops
		// any pending collider re-enable, so the collider is enabled directly.
		StopAllCoroutines();

		isAnswering = false;
		text = string.Empty;

		GetComponent<Collider2D>().enabled = true;
		EnableAnswerText(false);
	}	

	IEnumerator EnableCollider (bool set, float delay)
	{
		yield return new WaitForSeconds(delay);

		// Only when enabling: polls every delay seconds until this object's tweens finish.
		while(LeanTween.isTweening(gameObject) && set)
		{
			yield return new WaitForSeconds(delay);
		}

		GetComponent<Collider2D>().enabled = set;
	}

	#region Animations

	/// <summary>
	/// Cumulative delays chain a dip, a stretched 0.25-unit jump, a settle, a stretched fall and a
	/// landing, about 1.3 seconds in total, all relative to the position and scale read at the
	/// call.
	/// </summary>
	public void AnimationRight ()
	{
		Vector3 position = transform.position;
		Vector3 scale = transform.localScale;

		float time1 = 0.2f;
		LeanTween.moveY(gameObject, position.y - 0.05f, time1);

		lvlController.AudioManager.PlayFX("Jump");
		float time2 = 0.2f;
		LeanTween.moveY(gameObject, position.y + 0.25f, time2).setDelay(time1).setEase(LeanTweenType.easeOutQuad);
		LeanTween.scale(gameObject, new Vector3(scale.x * 0.8f, scale.y * 1.2f, 0), time2).setDelay(time1);

		float time3 = 0.5f;
		LeanTween.scale(gameObject, new Vector3(scale.x * 1f, scale.y * 1f, 0), time3).setDelay(time1 + time2);
		
		float time4 = 0.2f;
		LeanTween.moveY(gameObject, position.y - 0.05f, time4).setDelay(time1 + time2 + time3).setEase(LeanTweenType.easeInQuad);
		LeanTween.scale(gameObject, new Vector3(scale.x * 0.8f, scale.y * 1.2f, 0), time4).setDelay(time1 + time2 + time3);
		
		float time5 = 0.2f;
		LeanTween.moveY(gameObject, position.y, time5).setDelay(time1 + time2 + time3 + time4);
		LeanTween.scale(gameObject, new Vector3(scale.x * 1f, scale.y * 1f, 0), time4 * 0.5f).setDelay(time1 + time2 + time3 + time4);
	}

	/// <summary>
	/// Dips and flattens, holds for time3 (1 second) with no tween, then recovers; the tweens end
	/// after 1.8 seconds.
	/// </summary>
	public void AnimationFail ()
	{
		Vector3 position = transform.position;
		Vector3 scale = transform.localScale;

		float time1 = 0.2f;
		LeanTween.moveY(gameObject, position.y + 0.05f, time1);
		float time2 = 0.2f;
		LeanTween.moveY(gameObject, position.y - 0.15f, time2).setDelay(time1);
		LeanTween.scale(gameObject, new Vector3(scale.x * 1.2f, scale.y * 0.8f, 0), time2).setDelay(time1);

		float time3 = 1f;

		float time4 = 0.2f;
		LeanTween.moveY(gameObject, position.y + 0.05f, time4).setDelay(time1 + time2 + time3);
		LeanTween.scale(gameObject, new Vector3(scale.x * 1f, scale.y * 1f, 0), time4).setDelay(time1 + time2 + time3);
		float time5 = 0.2f;
		LeanTween.moveY(gameObject, position.y, time5).setDelay(time1 + time2 + time3 + time4);
	}
	public void AnimationGoLittle ()
	{
		Vector3 position = transform.position;
		Vector3 scale = transform.localScale;

		float time1 = 0.2f;
		LeanTween.moveY(gameObject, position.y + 0.05f, time1);

		lvlController.AudioManager.PlayFX("Roll");
		float time2 = 0.5f;
		// Shrinks to nothing at once, then regrows with an elastic ease after 2.2 seconds
		// (0.2+0.5+1+0.5), taking time3, 1 second.
		LeanTween.scale(gameObject, new Vector3(scale.x * 0f, scale.y * 0f, 0), time2).setEase(LeanTweenType.easeInBack);
		float time3 = 1f;

		float time4 = 0.5f;
		LeanTween.scale(gameObject, new Vector3(scale.x * 1f, scale.y * 1f, 0), time3).setEase(LeanTweenType.easeOutElastic).setDelay(time1 + time2 + time3 + time4);
		lvlController.AudioManager.PlayFX("Bounce");
		float time5 = 0.2f;
		LeanTween.moveY(gameObject, position.y, time5).setDelay(time1 + time2 + time3 + time4);
	}

	#endregion
}
