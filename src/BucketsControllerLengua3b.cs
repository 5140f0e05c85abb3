/*
 * Spawns one bucket per entry in answersID and keeps them cycling through six slots spread across
 * the level background. Each bucket rises from a low start point to its end point, stays for a
 * time set by difficulty, sinks back, frees its slot and then takes another slot. Slot occupancy
 * is shared through bucketsInUse and each bucket's AnswerControllerLengua3b.bucketPositionId,
 * which is -1 while the bucket holds no slot. Bucket clicks arrive from KeyListener and go to the
 * level controller with an answer id parsed from the object name. HideBuckets stops the cycle,
 * drops the buckets out of view and later destroys them and this object.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class BucketsControllerLengua3b : MonoBehaviour {

	Transform[] bucketsStartTransform;
	Transform[] bucketsEndPositon;
	public Sprite[] bucketsSprites;
	public Sprite[] bucketsInnerSprites;
	public string[] bucketsTexts;
	public int[] answersID;
	public GameObject GEBucketTemplate;

	List<GameObject> GEInstantiatedBuckets;
	List<int> bucketsInUse;

	LevelControllerLengua3b lvlController;

	/// <summary>
	/// Subscribes in OnEnable and unsubscribes in OnDisable, so a disabled controller receives no
	/// bucket clicks.
	/// </summary>
	void OnEnable(){
		KeyListener.onLeftPressedWithGameObject += OnClickBucket;
	}
	void OnDisable(){
		KeyListener.onLeftPressedWithGameObject -= OnClickBucket;
	}

	// Use this for initialization
	void Start () {

		GEInstantiatedBuckets = new List<GameObject> ();

		lvlController = GameObject.Find ("Level").GetComponent<LevelControllerLengua3b> ();

		int BUCKET_NUMBER = 6;

		bucketsStartTransform = new Transform[BUCKET_NUMBER];
		bucketsEndPositon = new Transform[BUCKET_NUMBER];
		// With 6 slots this is 1/7, so slot i sits at x = (i+1)/7: slot 0 at about 0.143 and slot
		// 5 at about 0.857, with equal margins on both sides.
		float horizontalPosInScene = 1f/(BUCKET_NUMBER+1f);
		for (int i = 0; i < bucketsStartTransform.Length; i++) {
			bucketsStartTransform[i] = new GameObject ("StartBucketPoint-" + i).transform;
			bucketsStartTransform[i].SetParent (this.transform);

			// Start points use y -0.5 and end points use y 0 at the same x, so each bucket moves
			// straight up to appear and straight down to hide.
			bucketsStartTransform [i].position = UtilsCustom.getInstance().ScreenPositionVP (horizontalPosInScene + horizontalPosInScene * i, -0.5f, "fondo_level");

			bucketsEndPositon [i] = new GameObject ("EndBucketPoint-" + i).transform;
			bucketsEndPositon[i].SetParent (this.transform);

			bucketsEndPositon [i].position = UtilsCustom.getInstance().ScreenPositionVP (horizontalPosInScene + horizontalPosInScene * i, 0, "fondo_level");
		}

		InstantiateBuckets ();

		// Fades the first child up to alpha 0.9 over one second; HideBuckets fades the same child
		// back to 0.
		LeanTween.alpha(this.transform.GetChild(0).gameObject, .9f, 1f);
	}

	void InstantiateBuckets() {
		int firstBucketIndex=0;
		// Above half difficulty, the sprite cycle starts at a random index from 1 to Length-1,
		// because the int Range excludes its maximum, so buckets don't always start with the first
		// sprite.
		if(lvlController.difficulty > .5f){
			firstBucketIndex = UnityEngine.Random.Range(1,bucketsSprites.Length);
		}else{
			firstBucketIndex=0;
		}

		// answersID is indexed in step with bucketsStartTransform and bucketsTexts, so it must
		// have at most six entries and no more entries than bucketsTexts.
		for (int i = 0; i < answersID.Length; i++) {
			GameObject bucket = Instantiator.getInstance ().InstantiateObjectAsChildrenAtPosition (GEBucketTemplate, this.gameObject, bucketsStartTransform [i].position);

			bucket.GetComponent<Collider2D>().enabled = false;

			// Wraps the sprite index, e.g. with 4 sprites and firstBucketIndex 2 the buckets get
			// sprites 2, 3, 0, 1.
			int urnIndex = (firstBucketIndex + i) % bucketsSprites.Length;

			bucket.transform.GetChild(0).GetComponent<SpriteRenderer> ().sprite = bucketsSprites [urnIndex];
			bucket.transform.GetChild(1).GetComponent<SpriteRenderer> ().sprite = bucketsInnerSprites [urnIndex];
			bucket.GetComponentInChildren<TextMesh> ().text = UtilsCustom.getInstance().ResolveTextSize(LTController.getInstance ().getText(bucketsTexts[i]), 10);

			// OnClickBucket reads the answer id back from the last character of this name, so only
			// single-digit ids come back unchanged.
			bucket.name = "Bucket_" + answersID[i];
			// Parks the bucket at the origin; ChangeBucketPosition later moves it to a start
			// point.
			bucket.transform.position = Vector3.zero;

			GEInstantiatedBuckets.Add (bucket);
		}

		// Turns on every collider after 0.5 s per bucket, e.g. 2 s for four buckets.
		Invoke("ActivateColliders",0.5f*GEInstantiatedBuckets.Count);

		// Must exist before StartBucketsAnimation, because ChangeBucketPosition reads and fills
		// it.
		bucketsInUse = new List<int> ();
		StartBucketsAnimation ();
	}

	void ActivateColliders(){
		foreach (GameObject bucket in GEInstantiatedBuckets) {
			bucket.GetComponent<Collider2D>().enabled = true;
		}
	}

	void StartBucketsAnimation(){
		for (int i = 0; i < GEInstantiatedBuckets.Count; i++) {
			// bucketId is the list index; the cycle coroutine uses it to call ChangeBucketPosition
			// for this bucket again.
			GEInstantiatedBuckets [i].GetComponent<AnswerControllerLengua3b> ().bucketId = i;
			ChangeBucketPosition (i, i*0.25f);
		}
	}


	void ChangeBucketPosition( int idBucket, float delay = 0){
		GameObject bucket = GEInstantiatedBuckets [idBucket];

		// Acts only when the bucket holds no slot (-1), so a bucket already placed is left alone.
		if (bucket.GetComponent<AnswerControllerLengua3b> ().bucketPositionId == -1) {
			// Requests one slot index from 0 up to the slot count, passing the occupied list; the
			// chosen index is added to bucketsInUse below.
			int uniqueBucketPositionId = UtilsCustom.getInstance ().GetUniqueRandomInt (1, 0, bucketsStartTransform.Length, bucketsInUse) [0];
			bucket.GetComponent<AnswerControllerLengua3b> ().bucketPositionId = uniqueBucketPositionId;

			bucket.transform.position = bucketsStartTransform [uniqueBucketPositionId].position;

			StartCoroutine (WaitThisBucketToChangePosition (bucket, bucketsEndPositon [uniqueBucketPositionId].position, lvlController.getActualDifficultyInversed (), delay));

			bucketsInUse.Add (uniqueBucketPositionId);
		}
	}

	IEnumerator WaitThisBucketToChangePosition(GameObject bucket, Vector3 newPosition, float time, float delay = 0){
		// The stagger delay lengthens the rise instead of postponing it, e.g. bucket 3 with delay
		// 0.75 rises over 1.25 s.
		float aparitionTime = 0.5f + delay;
		LeanTween.move(bucket, newPosition, aparitionTime).setEase(LeanTweenType.easeOutBack);
		yield return new WaitForSeconds (aparitionTime);
		bucket.GetComponent<Collider2D> ().enabled = true;

		// How long the bucket stays up comes from the level's inversed difficulty value.
		yield return new WaitForSeconds (time);

		float hideTime = 0.5f;
		LeanTween.move(bucket, bucketsStartTransform[bucket.GetComponent<AnswerControllerLengua3b> ().bucketPositionId].position, hideTime).setEase(LeanTweenType.easeInBack);
		yield return new WaitForSeconds (hideTime);


		// Releases the slot only if it is still registered; bucketPositionId is reset to -1 so
		// that ChangeBucketPosition will place the bucket again.
		if(bucket!=null && bucketsInUse != null && bucketsInUse.Contains(bucket.GetComponent<AnswerControllerLengua3b>().bucketPositionId)){
			bucketsInUse.Remove(bucket.GetComponent<AnswerControllerLengua3b>().bucketPositionId);
			bucket.GetComponent<AnswerControllerLengua3b> ().bucketPositionId = -1;

			bucket.transform.position = Vector3.zero;

			// The collider stays off while the bucket is being placed; it is turned on again when
			// the next rise ends.
			bucket.GetComponent<Collider2D> ().enabled = false;
			ChangeBucketPosition (bucket.GetComponent<AnswerControllerLengua3b> ().bucketId);
		}
	}

	public float HideBuckets( GameObject avoid=null){
		float hideTime = 0.5f;

		// Stops every slot cycle so that no bucket rises again while the buckets fall away.
		StopAllCoroutines ();

		LeanTween.alpha (this.transform.GetChild(0).gameObject, 0, hideTime * 3f);

		for (int i = 0; i < GEInstantiatedBuckets.Count; i++) {
			// The avoided bucket, such as the one just chosen, keeps its tweens and position.
			if (avoid && GEInstantiatedBuckets [i].Equals(avoid))
				continue;
			LeanTween.cancel (GEInstantiatedBuckets [i]);

			// Drops each bucket 10 units down over hideTime.
			LeanTweenController.getInstance ().MoveObjects (GEInstantiatedBuckets [i], GEInstantiatedBuckets[i].transform.position.x, GEInstantiatedBuckets[i].transform.position.y-10, hideTime, LeanTweenType.easeInBack);
		}

		// Destruction waits 4.5 s, well after the 1.5 s fade and the 0.5 s drop.
		StartCoroutine (DestroyBuckets (4.5f));

		// Returns the drop duration so the caller can time its next step.
		return hideTime;
	}

	IEnumerator DestroyBuckets(float delay){
		yield return new WaitForSeconds (delay);
		foreach (GameObject bucket in GEInstantiatedBuckets)
			Instantiator.getInstance ().DestroyGameObject (bucket, 0);

		Instantiator.getInstance ().DestroyGameObject (this.gameObject, 0);
	}

	void OnClickBucket(Vector3 touchPosition, GameObject touchedObject){
		// Any touched object whose name contains "Bucket" counts as a bucket.
		if (touchedObject == null || !touchedObject.name.Contains ("Bucket"))
			return;


		foreach (GameObject bucket in GEInstantiatedBuckets) {
			// Turns off every bucket collider so one answer can't be sent twice.
			bucket.GetComponent<Collider2D> ().enabled = false;
		}
		// Parses the last character of the name, e.g. "Bucket_3" gives 3.
		int bucketID = System.Int32.Parse(touchedObject.name.Substring (touchedObject.name.Length-1));

		lvlController.FishToBucket (bucketID, touchedObject);
	}

	void CalculateBucketsEndPositions(){
		int i = 0;
		foreach (Transform t in bucketsEndPositon) {
			t.position = CalculateBucketEnd (t.localPosition);
			i++;
		}
	}

	/// <summary>
	/// Maps a local position to a fixed screen point: positive x goes to the right edge (0.92) and
	/// negative x to the left edge (0.08), each at height 0.6 when y &gt; 0 and 0.25 otherwise; x
	/// equal to 0 goes to the bottom centre (0.5, 0.1).
	/// </summary>
	Vector3 CalculateBucketEnd (Vector3 position){
		if (position.x > 0) {
			if (position.y > 0) {
				return UtilsCustom.getInstance ().ScreenPositionVP (.92f, .6f , "fondo_level");
			}else {
				return UtilsCustom.getInstance ().ScreenPositionVP (.92f, .25f , "fondo_level");

			}

		} else if (position.x < 0) {
			if (position.y > 0) {
				return UtilsCustom.getInstance ().ScreenPositionVP (.08f, .6f , "fondo_level");
			}else{
				return UtilsCustom.getInstance ().ScreenPositionVP (.08f, .25f , "fondo_level");
			}
		} else if (position.x == 0) {
			return UtilsCustom.getInstance ().ScreenPositionVP (.50f, .1f , "fondo_level");
		}
		// Reached only when x is NaN, since NaN fails all three comparisons.
		return Vector3.zero;
	}
}
