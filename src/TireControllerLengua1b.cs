/*
 * Drives one answer tire. While attached to a slot, it listens to the shared left-click event and
 * counts hammer clicks, shaking harder and recoloring its label as the clicks add up. Once the
 * click count equals nClicks, the tire spins, stops listening and calls TirePlaced on the level.
 * Detaching undoes the attach state and strips the label color.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(DragableLengua1B))]
public class TireControllerLengua1b : MonoBehaviour
{
    public LevelControllerLengua1b lvlController;
    public GameObject GEAttachedTrigger = null;
    private GameObject GEText;
    public List<int> answerIDs;
    public int nClicks;
    private int clicksDone = 0;
    public GameObject innerTrigger;
    private Vector3 originalScale;
    private bool readyToHammer = true;

    void Awake()
    {
        answerIDs = new List<int>();
        // Finds the level controller through the scene object named "Level", so that object must
        // exist when the tire spawns.
        this.lvlController = GameObject.Find("Level").GetComponent<LevelControllerLengua1b>();
        this.GEText = transform.FindChild("answertext").gameObject;
        readyToHammer = true;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Only impacts faster than 1 unit per second play the bounce sound.
        if(GetComponent<Rigidbody2D>().velocity.magnitude > 1.0f)
        {
            lvlController.AudioManager.PlayFX("Bounce");
        }
    }

    public void AttachToTrigger(GameObject trigger)
    {
        // The click event is shared by every tire, so each subscriber filters its own clicks in
        // OnClick.
        KeyListener.onLeftPressedWithGameObject += OnClick;
        GEAttachedTrigger = trigger;
        transform.parent = trigger.transform;
        this.originalScale = transform.localScale;
        GetComponent<Rigidbody2D>().isKinematic = true;
        transform.position = trigger.transform.position;
        GetComponent<SpringJoint2D>().enabled = false;
        GetComponent<DragableLengua1B>().enabled = false;
        innerTrigger.GetComponent<Collider2D>().enabled = false;
        clicksDone = 0;

        LeanTween.cancel(gameObject);
        LeanTween.scale(gameObject, originalScale * .85f, .2f);
        LeanTween.scale(gameObject, originalScale, .2f).setDelay(.2f);
        LeanTweenController.getInstance().RotateObjectToOrigin(gameObject, .5f, LeanTweenType.linear);
        // Precedence gives 0 + 1/nClicks, so the starting shake is 1/(3·nClicks); for 4 clicks
        // that is about 0.083.
        LeanTweenController.getInstance().Shake(gameObject, ((float)clicksDone + 1.0f / (float)nClicks) / 3.0f, Vector3.right * 0.02f);
    }

    public void DeAttachFromTrigger()
    {
        KeyListener.onLeftPressedWithGameObject -= OnClick;
        GEAttachedTrigger = null;
        innerTrigger.GetComponent<Collider2D>().enabled = false;
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<DragableLengua1B>().enabled = true;

        LeanTweenController.getInstance().StopShake(gameObject);
        TextMesh textContent = GEText.GetComponent<TextMesh>();
        textContent.text = UtilsCustom.getInstance().CleanWordColor(textContent.text);

    }

    void OnClick(Vector3 mousePosition, GameObject geTouched)
    {
        // Reacts only when the touched object is this tire or the slot it sits in.
        if (geTouched == null || GEAttachedTrigger == null || (!geTouched.transform.Equals(transform) && !geTouched.transform.Equals(GEAttachedTrigger.transform)))
            return;
        
        TouchObject();
    }

    void TouchObject()
    {
		// readyToHammer blocks further clicks until the 0.1 s squash tween completes.
		if(GEAttachedTrigger == null || !readyToHammer)
            return;

        readyToHammer = false;
        ++clicksDone;

        lvlController.AudioManager.PlayFX("Hammer");

        LeanTween.cancel(gameObject);
        LeanTween.scale(gameObject, originalScale * .9f, .1f).setOnComplete(() =>
        {
            readyToHammer = true;
        });
        LeanTween.scale(gameObject, originalScale, .1f).setDelay(0.1f);
        // The shake grows with progress: 2 of 4 clicks gives 0.5/3, about 0.167.
        LeanTweenController.getInstance().ModifyShake(gameObject, ((float)clicksDone / (float)nClicks) / 3.0f, Vector3.right * 0.02f);
        GEText.GetComponent<TextMesh>().text = UtilsCustom.getInstance().ChangeTextPartialColor(GEText.GetComponent<TextMesh>().text, "lime", 0, clicksDone == nClicks ? -1 : clicksDone);

        if (clicksDone == nClicks)
        {
            FinishTire();
        }
    }

    void FinishTire()
    {
        // Disabling the slot component unsubscribes it from releases and stops its discard
        // countdown.
        GEAttachedTrigger.GetComponent<TirePositionLengua1b>().enabled = false;
        KeyListener.onLeftPressedWithGameObject -= OnClick;
        this.enabled = false;

        LeanTween.cancel(gameObject);
        LeanTweenController.getInstance().RotateAroundObject(gameObject, -360, 4, 5, LeanTweenType.easeOutExpo);
        LeanTweenController.getInstance().StopShake(gameObject);

        lvlController.TirePlaced();
    }
}
