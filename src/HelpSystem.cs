/*
 * Plays scripted tutorial gestures with a sprite. HelpSystemAction holds one step: a gesture,
 * start and end positions, optional text, a duration and an easing. PlayAnimation schedules each
 * step's handler by name with Invoke, delayed by the sum of the durations before it. The handlers
 * take the steps in order through animationPhase; each swaps the sprite, places or tweens the
 * object, toggles the press particle and shows a text bubble. The bubble's hide coroutine checks
 * textId, so newer text cancels an older hide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HelpSystemAction {
	
	/// <summary>
	/// As a struct holding only a string, two Gestures are equal when their strings are equal,
	/// which lets them key gestureMethods and be compared with Equals.
	/// </summary>
	public struct Gesture {		
		private string gesture;
		private Gesture(string gesture) {
			this.gesture = gesture;
		}

		public static Gesture IDLE = new Gesture("Idle");

		public static Gesture DOWN = new Gesture("Down");
		
		public static Gesture UP = new Gesture("Up");

		public static Gesture DRAG = new Gesture("Drag");
		
		public static Gesture MOVE = new Gesture("Move");

		public string GetGesture() {
			return this.gesture;
		}
	}
	
	private string text;
	private Gesture action;
	private Vector3 initPosition;
	private Vector3 endPosition;
	
	private float duration;
	private LeanTweenType ease;

	/// <summary>
	/// Without an end position, the end equals the start, so a move or drag step stays put; a null
	/// text shows no bubble.
	/// </summary>
	public HelpSystemAction(Gesture action, Vector3 initPosition, float duration, LeanTweenType ease = LeanTweenType.linear) :
			this(action, initPosition, initPosition, null, duration, ease) {	}
	
	public HelpSystemAction(Gesture action, Vector3 initPosition, string text, float duration, LeanTweenType ease = LeanTweenType.linear) :
			this(action, initPosition, initPosition, text, duration, ease) {	}
	
	public HelpSystemAction(Gesture action, Vector3 initPosition, Vector3 endPosition, float duration, LeanTweenType ease = LeanTweenType.linear) :
			this(action, initPosition, endPosition, null, duration, ease) {	}

	public HelpSystemAction(Gesture action, Vector3 initPosition, Vector3 endPosition, string text, float duration, LeanTweenType ease = LeanTweenType.linear) {
		this.text = text;
		this.action = action;
		this.initPosition = initPosition;
		this.endPosition = endPosition;
		this.duration = duration;
		this.ease = ease;
	}
	
	public string GetText() {
		return this.text;
	}
	
	public Gesture GetAction() {
		return this.action;
	}
	
	public Vector3 GetInitPosition() {
		return this.initPosition;
	}
	
	public Vector3 GetEndPosition() {
		return this.endPosition;
	}
	
	public float GetDuration() {
		return this.duration;
	}
	
	public LeanTweenType GetEase() {
		return this.ease;
	}
	
}

[RequireComponent(typeof(SpriteRenderer))]
public class HelpSystem : MonoBehaviour {

	public Sprite idleSprite;
	public Sprite downSprite;
	public Sprite upSprite;
	public Sprite moveSprite;
	public Sprite dragSprite;

	private List<HelpSystemAction> animation;
	private Dictionary<HelpSystemAction.Gesture, string> gestureMethods;
	
	private GameObject GEBubble;
	private GameObject GEDownParticle;

	private SpriteRenderer spriteRenderer;

	/// <summary>
	/// Index of the next step to play; every handler advances it by one.
	/// </summary>
	private int animationPhase;

	/// <summary>
	/// Bubble scale captured when it is first shown, and used again so a pop-in never starts from a
	/// half-tweened scale.
	/// </summary>
	private Vector3 bubbleScale;
	private bool bubbleShown;
	/// <summary>
	/// Increased on each CreateText; a pending DestroyText stops when the value it saved no longer
	/// matches.
	/// </summary>
	private int textId;
	
	/// <summary>
	/// Maps each gesture to the name Invoke calls, so these strings must match the handler method
	/// names below.
	/// </summary>
	private HelpSystem() {
		this.animation = new List<HelpSystemAction>();
		this.gestureMethods = new Dictionary<HelpSystemAction.Gesture, string> ();
		gestureMethods.Add(HelpSystemAction.Gesture.IDLE, "DoIdleAnimation");
		gestureMethods.Add(HelpSystemAction.Gesture.DOWN, "DoDownAnimation");
		gestureMethods.Add(HelpSystemAction.Gesture.UP, "DoUpAnimation");
		gestureMethods.Add(HelpSystemAction.Gesture.MOVE, "DoMoveAnimation");
		gestureMethods.Add(HelpSystemAction.Gesture.DRAG, "DoDragAnimation");
	}
	
	/// <summary>
	/// The object needs children named Bubble and DownParticle.
	/// </summary>
	void OnEnable() {
		this.spriteRenderer = this.GetComponent<SpriteRenderer>();
		this.GEBubble = this.transform.FindChild("Bubble").gameObject;
		this.GEDownParticle = this.transform.FindChild("DownParticle").gameObject;
	}
	
	public void AddAction(HelpSystemAction newAction) {
		this.animation.Add(newAction);
	}
	
	public void ClearAnimation() {
		this.animation.Clear();
	}
	
	/// <summary>
	/// With durations 1, 2 and 0.5, the handlers run at 0, 1 and 3 seconds, and 3.5 is returned as
	/// the total length.
	/// </summary>
	public float PlayAnimation() {
		animationPhase = 0;
		float duration = 0;
		foreach(HelpSystemAction action in animation) {
			Invoke(gestureMethods[action.GetAction()], duration);			
			duration += action.GetDuration();
		}
		return duration;
	}
	
	public void PlayAnimationOnLoop() {
		// Schedules itself again after the full sequence, so it repeats until StopAnimation
		// cancels every pending Invoke.
		Invoke("PlayAnimationOnLoop", PlayAnimation());
	}
	
	/// <summary>
	/// Cancels tweens on this object and every pending Invoke, including the loop.
	/// </summary>
	public void StopAnimation() {
		LeanTween.cancel(this.gameObject);
		base.CancelInvoke();
	}
	
	private void DoIdleAnimation() {
		// Takes the next step in list order; the index still advances when the gesture check
		// returns early.
		HelpSystemAction action = this.animation[this.animationPhase ++];
		if(!action.GetAction().Equals(HelpSystemAction.Gesture.IDLE)) {
			return;
		}
		
		this.spriteRenderer.sprite = this.idleSprite;
		this.transform.position = action.GetInitPosition();
		this.SetParticles(action.GetAction());

		if(action.GetText() != null) {
			this.CreateText(action.GetText(), action.GetDuration());
		}
	}
	
	private void DoDownAnimation() {
		HelpSystemAction action = this.animation[this.animationPhase ++];
		if(!action.GetAction().Equals(HelpSystemAction.Gesture.DOWN)) {
			return;
		}
		
		this.spriteRenderer.sprite = this.downSprite;
		this.transform.position = action.GetInitPosition();
		this.SetParticles(action.GetAction());

		if(action.GetText() != null) {
			this.CreateText(action.GetText(), action.GetDuration());
		}
	}
	
	private void DoUpAnimation() {
		HelpSystemAction action = this.animation[this.animationPhase ++];
		if(!action.GetAction().Equals(HelpSystemAction.Gesture.UP)) {
			return;
		}
		
		this.spriteRenderer.sprite = this.upSprite;
		this.transform.position = action.GetInitPosition();
		this.SetParticles(action.GetAction());

		if(action.GetText() != null) {
			this.CreateText(action.GetText(), action.GetDuration());
		}
	}
	
	private void DoMoveAnimation() {
		HelpSystemAction action = this.animation[this.animationPhase ++];
		if(!action.GetAction().Equals(HelpSystemAction.Gesture.MOVE)) {
			return;
		}
		
		this.spriteRenderer.sprite = this.moveSprite;
		this.transform.position = action.GetInitPosition();
		// Tweens from the start position to the end position's x and y over the step's duration.
		LeanTweenController.getInstance().MoveObjects(this.gameObject, action.GetEndPosition().x, action.GetEndPosition().y,
		                                              action.GetDuration(), action.GetEase());
		this.SetParticles(action.GetAction());

		if(action.GetText() != null) {
			this.CreateText(action.GetText(), action.GetDuration());
		}
	}
	
	private void DoDragAnimation() {
		HelpSystemAction action = this.animation[this.animationPhase ++];
		if(!action.GetAction().Equals(HelpSystemAction.Gesture.DRAG)) {
			return;
		}
		
		this.spriteRenderer.sprite = this.dragSprite;
		this.transform.position = action.GetInitPosition();
		LeanTweenController.getInstance().MoveObjects(this.gameObject, action.GetEndPosition().x, action.GetEndPosition().y,
		                                              action.GetDuration(), action.GetEase());
		this.SetParticles(action.GetAction());

		if(action.GetText() != null) {
			this.CreateText(action.GetText(), action.GetDuration());
		}
	}

	/// <summary>
	/// Increasing textId makes any pending DestroyText stop. The bubble scales up over the first
	/// eighth of lifeTime, and the text is wrapped at 12 by ResolveTextSize.
	/// </summary>
	private void CreateText(string text, float lifeTime) {
		this.textId++;
		LeanTween.cancel(this.GEBubble);
		if(!this.bubbleShown) {
			this.bubbleScale = this.GEBubble.transform.localScale;
			this.bubbleShown = true;
		}
		this.GEBubble.SetActive(true);
		Vector3 scale = this.bubbleScale;
		this.GEBubble.transform.localScale = Vector3.zero;
		LeanTweenController.getInstance().Scale(this.GEBubble, scale, lifeTime/8f, LeanTweenType.linear);
		this.GEBubble.GetComponentInChildren<TextMesh>().text = UtilsCustom.getInstance().ResolveTextSize(text, 12);
		StartCoroutine(this.DestroyText(scale, lifeTime));
	}

	/// <summary>
	/// With a delay of 4, it waits 3.5 s, shrinks the bubble over 0.5 s, then restores the scale
	/// and hides the bubble. Newer text at either wait ends it early.
	/// </summary>
	private IEnumerator DestroyText(Vector3 scale, float delay) {
		int id = this.textId;
		yield return new WaitForSeconds(delay - delay/8f);
		if(id != this.textId) {
			yield break;
		}
		LeanTweenController.getInstance().Scale(this.GEBubble, Vector3.zero, delay/8f, LeanTweenType.linear);
		yield return new WaitForSeconds(delay/8f);
		if(id != this.textId) {
			yield break;
		}
		this.GEBubble.transform.localScale = scale;
		this.GEBubble.SetActive (false);
		this.bubbleShown = false;
	}

	private void SetParticles(HelpSystemAction.Gesture gesture) {
		// The press particle shows only for DOWN and DRAG steps.
		this.GEDownParticle.SetActive(gesture.Equals(HelpSystemAction.Gesture.DOWN) || gesture.Equals(HelpSystemAction.Gesture.DRAG));
	}
}
