/*
 * Moves a fishing hook toward taps and drags below topLimit and marks a fish or bad object it
 * overlaps as the candidate; a tap while a candidate exists catches it and reels in. While an
 * object is attached, the hook follows it each frame: above topLimit the level controller is told
 * via SomethingWentOutOfTheWater, otherwise after initLifeTime seconds the object is released.
 * FishIt and RetrieveHook unsubscribe the input handlers, and ReactivateClickAtWater subscribes
 * them again after a delay and turns the collider back on. OnMoveAtWater is subscribed only there,
 * not in OnEnable. A thread object is stretched each game frame from threadOrigin to threadEnd.
 */
using System.Collections;
using UnityEngine;

public class HookControllerLengua3b : MonoBehaviour {

	/// <summary>
	/// Seconds an attached object may stay underwater before it is released.
	/// </summary>
	float initLifeTime = 5;
	Vector3 hookOrigin;

	LevelControllerLengua3b lvlController;
	bool clickAtWaterPC = true;
	bool moveAtWaterPC = true;

	GameObject candidateFish;
	GameObject attachedFish;

	public GameObject GEBell;
	public Transform threadOrigin;
	public Transform threadEnd;
	public GameObject GEThread;
	GameObject GEInstantiatedThread;
	public GameObject helpParticle;
	Vector3 lastTouchPosition;
	GameObject boat;

	float actualLifeTime;

	// Use this for initialization
	void Start () {
		// Rest position of the hook; each retrieve ends here.
		hookOrigin = transform.position;
		lvlController = GameObject.Find ("Level").GetComponent<LevelControllerLengua3b> ();
		boat = transform.parent.gameObject;
		GEInstantiatedThread = Instantiator.getInstance ().InstantiateObjectAsChildren (GEThread, gameObject);
		GEInstantiatedThread.transform.localScale = Vector3.zero;
		GEInstantiatedThread.transform.position = threadEnd.position;
		ActivateHelpParticle (false);
	}

	void OnEnable() {
		KeyListener.onLeftPressed += OnClickAtWater;
		KeyListener.onLeftPressedWithGameObject += OnClickOnTheShip;
	}

	void OnDisable() {
		KeyListener.onLeftPressed -= OnClickAtWater;
		KeyListener.onLeftPressedWithGameObject -= OnClickOnTheShip;
		KeyListener.onLeftMoved -= OnMoveAtWater;
	}

	void OnClickOnTheShip(Vector3 touchPosition, GameObject touchedObject){
		if (touchedObject == null || !touchedObject.name.Contains ("BoatTemplate") || attachedFish == null)
			return;
	}

	void OnClickAtWater(Vector3 touchPosition){
		// A tap above topLimit, or while something is caught or current, doesn't move the hook; if
		// a candidate exists, that tap catches it.
		if (touchPosition.y > lvlController.topLimit || lvlController.GECurrentFish != null || attachedFish != null) {
			if (candidateFish) {
				FishIt ();
				candidateFish = null;
			}
			return;
		}
		lastTouchPosition = touchPosition;
			
		LeanTween.cancel (gameObject);
		LeanTweenController.getInstance ().MoveObjects (gameObject, touchPosition.x, touchPosition.y, 0.3f);
		// Detaches from the boat so that the hook moves in world space.
		if (transform.parent != null)
			transform.parent = null;
	}

	void OnMoveAtWater(Vector3 touchPosition){
		// An unchanged touch position is skipped so the tween isn't restarted each frame.
		if (touchPosition.y > lvlController.topLimit || lvlController.GECurrentFish != null || attachedFish != null || lastTouchPosition == touchPosition)
			return;
		lastTouchPosition = touchPosition;
		LeanTween.cancel (gameObject);
		// Uses a one-frame duration so that the hook closely tracks the drag.
		LeanTweenController.getInstance ().MoveObjects (gameObject, touchPosition.x, touchPosition.y, Time.deltaTime);
	}


	// Update is called once per frame
	void Update () {
		if (lvlController.menuGames.actualScreen == StatusMenuGames.Game)
			CalculateThreadScale ();

		if (!attachedFish)
			return;

		// The hook follows the attached object instead of the reverse.
		transform.position = attachedFish.transform.position;
		actualLifeTime -= Time.deltaTime;

		// The object has been pulled above the water line: the hook goes back to the boat, the
		// level controller takes the object, and the bell and hook rotation are reset.
		if (transform.position.y > lvlController.topLimit) {
			RetrieveHook ();

			transform.parent = boat.transform;

			lvlController.SomethingWentOutOfTheWater (attachedFish);
			ActivateHelpParticle (false);
			LeanTween.cancel (GEBell);
			LeanTween.rotateLocal (GEBell, new Vector3(0,0,0), 0.5f);
			LeanTween.rotateLocal (gameObject, new Vector3(0,0,0), 0.5f);
			attachedFish = null;

		} else {
			if (transform.parent != null)
				transform.parent = null;
			// Time ran out underwater, so the object swims off again.
			if (actualLifeTime <= 0)
				UnattachFish ();
		}
	}

	void CalculateThreadScale() {
		if (threadOrigin != null && threadEnd != null) {

			// Atan2 takes x first and then y here, so the angle is measured from the vertical; the
			// rotation below adds 180 degrees.
			float angle = Mathf.Atan2 (threadOrigin.transform.position.x - threadEnd.gameObject.transform.position.x, threadOrigin.transform.position.y - threadEnd.gameObject.transform.position.y);

			Vector2 vectorBetweenBoatAndWater = threadOrigin.transform.position - threadEnd.gameObject.transform.position;
			// The thread length scales with the distance, e.g. 4 units gives a y scale of 1.8.
			GEInstantiatedThread.transform.localScale = new Vector3 (1, vectorBetweenBoatAndWater.magnitude * .45f, 1);

			GEInstantiatedThread.gameObject.transform.eulerAngles = new Vector3 (0, 0, -angle*Mathf.Rad2Deg + 180);
		}
	}

	void OnTriggerStay2D( Collider2D other){
		// Ignores objects whose names contain neither "Fish" nor "Bad", and anything while an
		// object is attached, a fish is current or the boat collider is off.
		if (! (other.name.Contains ("Fish") || other.name.Contains ("Bad")) || (attachedFish != null || lvlController.GECurrentFish != null || !boat.GetComponent<Collider2D>().enabled))
			return;

		if (other.GetComponent<FishControllerLengua3b> ()) {
			other.GetComponent<FishControllerLengua3b> ().preSelected = true;
		}
		ActivateHelpParticle (true);
		// Runs every frame of the overlap; RingBell skips the swing while the bell is already
		// tweening.
		StartCoroutine (RingBell ());
		candidateFish = other.gameObject;
	}

	void OnTriggerEnter2D( Collider2D other){
		if(other.name.Contains("WaterSurface")){
			GameObject splash = Instantiator.getInstance ().InstantiateAndDestroyAtPosition (lvlController.splashEffect, new Vector3(transform.position.x, other.transform.position.y, transform.position.z), 3);
			splash.transform.eulerAngles = Vector3.right * -90;
			lvlController.AudioManager.PlayFX ("Splash");
		}
	}

	void ActivateHelpParticle( bool active){
		if (helpParticle != null) {
			foreach (Transform t in helpParticle.transform) {
				var em = t.GetComponent<ParticleSystem> ().emission;
				em.enabled = active;
			}
		}
	}
		
	void FishIt() {
		KeyListener.onLeftPressed -= OnClickAtWater;

		LeanTween.cancel (gameObject);

		AttachFish (candidateFish);
		HuntOnClick ();

		// Starts the underwater countdown that Update runs down.
		actualLifeTime = initLifeTime;
	}

	void HuntOnClick() {

		// Plays the boat's fishing animation while the hook is reeled in.
		boat.GetComponent<Animator> ().SetTrigger ("Pesca");
		RetrieveHook ();
	}

	void OnTriggerExit2D( Collider2D other){
		if (other.GetComponent<FishControllerLengua3b> ()) {
			other.GetComponent<FishControllerLengua3b> ().preSelected = false;
		}
		ActivateHelpParticle (false);
		StopCoroutine (RingBell ());
		LeanTween.cancel (GEBell);
		LeanTween.rotateLocal(GEBell, new Vector3(0,0,0), 0.5f);
		candidateFish = null;
	}

	IEnumerator RingBell(){
		if (GEBell != null && !LeanTween.isTweening (GEBell)) {
			lvlController.AudioManager.SetToggle ("Bell", true);
			GEBell.transform.eulerAngles = new Vector3 (0, 0, 10);
			LeanTweenController.getInstance ().RotateAroundObjectLoopsPingPong (GEBell, -20, 0.15f);
			yield return new WaitForSeconds (0.3f);
			lvlController.AudioManager.SetToggle ("Bell", false);
			if(GEBell!=null)
				LeanTween.cancel (GEBell);
		}
	}

	void AttachFish(GameObject other) {
		attachedFish = other;
		// The name picks the controller: "Fish" uses FishControllerLengua3b, and anything else
		// uses BadObjectControllerLengua3b.
		if(attachedFish.name.Contains("Fish"))
			attachedFish.GetComponent<FishControllerLengua3b> ().StopSwim ();
		else
			attachedFish.GetComponent<BadObjectControllerLengua3b> ().StopSwim ();
		
		attachedFish.transform.position = threadEnd.position;
		// Parented to the hook with a non-kinematic body, so physics moves it while it is
		// attached.
		attachedFish.transform.parent = this.transform;

		attachedFish.GetComponent<Rigidbody2D> ().isKinematic = false;
	}
	void UnattachFish() {
		// Resumes swimming 0.1 s after release.
		if(attachedFish.name.Contains("Fish"))
			attachedFish.GetComponent<FishControllerLengua3b> ().StartSwim (0.1f);
		else
			attachedFish.GetComponent<BadObjectControllerLengua3b> ().StartSwim (0.1f);


		attachedFish.transform.parent = null;

		attachedFish.GetComponent<Rigidbody2D> ().isKinematic = true;

		attachedFish = null;
		RetrieveHook ();
	}
	void RetrieveHook(){
		KeyListener.onLeftPressed -= OnClickAtWater;
		KeyListener.onLeftMoved -= OnMoveAtWater;
		// The collider and input stay off until ReactivateClickAtWater runs 5 s later.
		GetComponent<Collider2D> ().enabled = false;

		// Reels up to threadOrigin over 1.25 s and then returns to hookOrigin over 0.5 s.
		LeanTweenController.getInstance().MoveObjects(this.gameObject, threadOrigin.position.x, threadOrigin.position.y, 1.25f, LeanTweenType.easeInOutQuad).setOnComplete (()=>{ 
			LeanTween.cancel(gameObject);

			LeanTween.move (this.gameObject, hookOrigin, 0.5f);

		});
		StartCoroutine (ReactivateClickAtWater (5));
	}
	void ThrowingHookAnimation( Vector3 touchPosition){

		KeyListener.onLeftPressed -= OnClickAtWater;
		// Taps come back after 0.5 s, sooner than after a retrieve.
		StartCoroutine (ReactivateClickAtWater (.5f));

		transform.parent = null;

		LeanTween.cancel (gameObject);

		LeanTweenController.getInstance ().MoveObjectsWithDelay (gameObject, touchPosition.x, touchPosition.y, 0.5f, 0, LeanTweenType.linear);
	}

	IEnumerator ReactivateClickAtWater(float delay){
		yield return new WaitForSeconds (delay);
		GetComponent<Collider2D> ().enabled = true;
		// Removing each handler before adding it keeps them from being subscribed twice.
		KeyListener.onLeftPressed -= OnClickAtWater;
		KeyListener.onLeftPressed += OnClickAtWater;
		KeyListener.onLeftMoved -= OnMoveAtWater;
		KeyListener.onLeftMoved += OnMoveAtWater;
	}
}
