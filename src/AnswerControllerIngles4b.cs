/*
 * Drives one answer word that floats down on parachutes. CreateAnswer sets the text and outline,
 * then hands off to CreateParachute. CreateParachute hangs one or two coloured parachute sprites,
 * wraps the word in a swinging kinematic "Word" pivot, clamps it inside the level's drop range
 * and, after a delay, lets gravity pull the pivot down. When answerindex is -99, CreateAnswer
 * skips the text and parachutes and only schedules a fall on the word's own body. A ship-head
 * contact hands the word to lvl, while reaching the bottom or DestroyDrop respawns it with fresh
 * parachutes. CreateWings and RestartAgain replace or blow away whatever myListInstantiated
 * tracks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnswerControllerIngles4b : MonoBehaviour {

	public int answerindex;
	public bool downEarth;
	/// <summary>
	/// Set on the first ship-head contact so the word is reported to lvl only once; cleared again
	/// whenever the word respawns.
	/// </summary>
	bool intoship;
	public int bonusType;
	public bool isStar;
	public GameObject geParachute;
	public Transform parachutesParent;
	public GameObject geWings;
	public string textAnswer;
	public GameObject geEffectExplosion;
	public GameObject geEffectExplosionWater;
	public GameObject geEffectWordInWater;
	public LevelControllerIngles4b lvl;
	/// <summary>
	/// Set when two parachutes are hung for a long word and never cleared here, so every later
	/// pivot of this word gets the larger collider.
	/// </summary>
	bool big;
	public bool autoDestroy = true;

	/// <summary>
	/// Parachutes or wings currently attached to this word, kept so they can all be destroyed
	/// together when the word changes state.
	/// </summary>
	List<GameObject> myListInstantiated = new List<GameObject>();
	/// <summary>
	/// CreateParachute picks one entry per call, so both parachutes of a long word share the same
	/// colour.
	/// </summary>
	public Color[] myListColors = new[] {
		new Color(0,0,255,255),
		new Color(0,255,255,255),
		new Color(323,255,255,255),
		new Color(212,255,255,255),
		new Color(123,255,255,255),
		new Color(43,255,255,255),
	};

	public void CreateAnswer() {
		if (answerindex != -99) {
			this.gameObject.GetComponent<TextMesh>().text = textAnswer;
			// The text is set first because CreateParachute sizes and places everything from the
			// renderer bounds, which depend on the text.
			CreateParachute();
			gameObject.AddComponent<OutlineText>();
		}else {
			StartCoroutine(StartParachutes(UnityEngine.Random.Range(1.7f, 2.5f)));
		}

		// The trigger collider is added in both branches so ship-head and bottom contacts reach
		// OnTriggerEnter2D.
		this.gameObject.AddComponent<BoxCollider2D>();
		this.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
	}

	private void CreateParachute(bool forceDown = false) {

		if(answerindex != -99) {
			int randomColor = UnityEngine.Random.Range(0, myListColors.Length);
			// Parachutes are hung only while the word has exactly one child transform; otherwise
			// this block is skipped but the pivot below is still built.
			if (this.gameObject.transform.childCount == 1) {

				// Words over five characters get two parachutes, one at each horizontal edge with
				// tilts of 348 and 8 degrees. Shorter words get a single centred parachute one
				// bounds height above.
				if (textAnswer.Length > 5) {
					GameObject instance = Instantiator.getInstance().InstantiateObjectAtPosition(geParachute, new Vector3(transform.position.x + gameObject.GetComponent<Renderer>().bounds.size.x * .5f, transform.position.y + gameObject.GetComponent<Renderer>().bounds.size.y, transform.position.z));
					instance.transform.parent = parachutesParent;
					instance.transform.localEulerAngles = new Vector3(0, 0, 348);
					
					instance.GetComponent<SpriteRenderer>().color = myListColors[randomColor];
					myListInstantiated.Add(instance);
					GameObject instance2 = Instantiator.getInstance().InstantiateObjectAtPosition(geParachute, new Vector3(transform.position.x - gameObject.GetComponent<Renderer>().bounds.size.x * .5f, transform.position.y + gameObject.GetComponent<Renderer>().bounds.size.y, transform.position.z));
					instance2.transform.parent = parachutesParent;
					instance2.transform.localEulerAngles = new Vector3(0, 0, 8);
					
					instance2.GetComponent<SpriteRenderer>().color = myListColors[randomColor];
					myListInstantiated.Add(instance2);
					big = true;
				}else {
					GameObject instance = Instantiator.getInstance().InstantiateObjectAtPosition(geParachute, new Vector3(transform.position.x, transform.position.y + gameObject.GetComponent<Renderer>().bounds.size.y, transform.position.z));
					instance.transform.parent = parachutesParent;
					
					instance.GetComponent<SpriteRenderer>().color = myListColors[randomColor];
					myListInstantiated.Add(instance);
				}
				
			}
		}

		// Rotation is zeroed before reparenting so the word enters the pivot upright and only the
		// pivot's swing sets its angle.
		transform.eulerAngles = Vector3.zero;
		GameObject pivot = Instantiator.getInstance().InstantiateEmptyObject();
		pivot.name = "Word";
		// The pivot sits 0.4 units above the word, so the word hangs below the point it swings
		// around.
		pivot.transform.position = new Vector3(transform.position.x, transform.position.y + 0.4f, transform.position.z);
		transform.parent = pivot.transform;
		
		// The pivot body starts kinematic so the word stays in place until StartParachutes
		// releases it, and drag 3.5 keeps the later fall slow.
		pivot.AddComponent<Rigidbody2D>();
		pivot.GetComponent<Rigidbody2D>().isKinematic = true;
		pivot.GetComponent<Rigidbody2D>().mass = .5f;
		pivot.GetComponent<Rigidbody2D>().drag = 3.5f;
		pivot.GetComponent<Rigidbody2D>().angularDrag = 0.05f;
		pivot.AddComponent<BoxCollider2D>();
		// The pivot collider grows 2.3 times for a two-parachute word and 1.5 times otherwise.
		// DisableCollider2D turns it into a trigger one second later.
		if (big) {
			pivot.GetComponent<BoxCollider2D>().size *= 2.3f;
		}else {
			pivot.GetComponent<BoxCollider2D>().size *= 1.5f;
		}
		StartCoroutine(DisableCollider2D(1f,pivot));
		// A coin flip picks the starting side, then the pivot ping-pongs to the mirrored angle
		// every 3 seconds. The swing is ±10 degrees for long words and ±25 for short ones, so
		// longer words sway less.
		int randomAngle = UnityEngine.Random.Range(0, 2);
		if(randomAngle == 0) {
			if (textAnswer.Length > 5) {
				pivot.transform.eulerAngles = new Vector3(0, 0, -10);
				LeanTween.rotate(pivot, new Vector3(0, 0, 10f), 3f).setLoopPingPong();
			}else {
				pivot.transform.eulerAngles = new Vector3(0, 0, -25);
				LeanTween.rotate(pivot, new Vector3(0, 0, 25), 3f).setLoopPingPong();
			}
		}else {
			if (textAnswer.Length > 5) {
				pivot.transform.eulerAngles = new Vector3(0, 0, 10);
				LeanTween.rotate(pivot, new Vector3(0, 0, -10), 3f).setLoopPingPong();
			}else {
				pivot.transform.eulerAngles = new Vector3(0, 0, 25);
				LeanTween.rotate(pivot, new Vector3(0, 0, -25), 3f).setLoopPingPong();
			}
		}

		// Keeps the word between lvl.instantiateDropsStart and instantiateDropsFinish by pushing
		// it a full width inward. For example, with width 2, start 0 and centre 0.5, the left edge
		// is -0.5, so the centre moves to 0 + 2 = 2.
		if(transform.position.x - gameObject.GetComponent<Renderer>().bounds.size.x * .5f < lvl.instantiateDropsStart) {
			transform.position = new Vector3(lvl.instantiateDropsStart + gameObject.GetComponent<Renderer>().bounds.size.x, transform.position.y, transform.position.z);
		}else if(transform.position.x + gameObject.GetComponent<Renderer>().bounds.size.x * .5f > lvl.instantiateDropsFinish) {
			transform.position = new Vector3(lvl.instantiateDropsFinish - gameObject.GetComponent<Renderer>().bounds.size.x, transform.position.y, transform.position.z);
		}

		// A respawn after reaching the bottom passes forceDown, so the fall resumes immediately
		// instead of after one second.
		if (forceDown) {
			StartCoroutine(StartParachutes(0f));
		}
		else {
			StartCoroutine(StartParachutes(1f));
		}
	}
    /// <summary>
    /// Swaps the parachutes for two wings and sends the word away. The collider is disabled so no
    /// further contacts fire. Wings sit at the edges for words over three characters and 1.2 widths
    /// out for shorter ones, the second mirrored by a 180 degree Y turn. The word then leaves its
    /// parent and tweens for 2 seconds toward the ScreenPositionVP point for x -0.1 or 1.1 at y 1,
    /// side chosen at random.
    /// </summary>
    public void CreateWings() {

		foreach (GameObject item in myListInstantiated) {
			Instantiator.getInstance().DestroyGameObject(item, 0);
		}
		GetComponent<Collider2D>().enabled = false;
		myListInstantiated = new List<GameObject>();

		GameObject wing1 = null;
		GameObject wing2 = null;

		if (textAnswer.Length > 3) {
			wing1 = Instantiator.getInstance().InstantiateObjectAtPosition(geWings, new Vector3(transform.position.x + gameObject.GetComponent<Renderer>().bounds.size.x * .5f, transform.position.y + gameObject.GetComponent<Renderer>().bounds.size.y * .5f, transform.position.z));
			wing1.transform.parent = transform;
			myListInstantiated.Add(wing1);
			wing2 = Instantiator.getInstance().InstantiateObjectAtPosition(geWings, new Vector3(transform.position.x - gameObject.GetComponent<Renderer>().bounds.size.x * .5f, transform.position.y + gameObject.GetComponent<Renderer>().bounds.size.y * .5f, transform.position.z));
			wing2.transform.parent = transform;
			wing2.transform.localEulerAngles = new Vector3(0, 180, 0);
			myListInstantiated.Add(wing2);
		}else {
			wing1 = Instantiator.getInstance().InstantiateObjectAtPosition(geWings, new Vector3(transform.position.x + gameObject.GetComponent<Renderer>().bounds.size.x * 1.2f, transform.position.y + gameObject.GetComponent<Renderer>().bounds.size.y * .5f, transform.position.z));
			wing1.transform.parent = transform;
			myListInstantiated.Add(wing1);
			wing2 = Instantiator.getInstance().InstantiateObjectAtPosition(geWings, new Vector3(transform.position.x - gameObject.GetComponent<Renderer>().bounds.size.x * 1.2f, transform.position.y + gameObject.GetComponent<Renderer>().bounds.size.y * .5f, transform.position.z));
			wing2.transform.parent = transform;
			wing2.transform.localEulerAngles = new Vector3(0, 180, 0);
			myListInstantiated.Add(wing2);
		}


		gameObject.transform.parent = null;
		int side = UnityEngine.Random.Range(0, 2);

		if (side == 0) {
			Vector3 vpEndNormal = UtilsCustom.getInstance().ScreenPositionVP(-0.1f,1f,"fondo_level");
			LeanTweenController.getInstance().MoveObjects(gameObject,vpEndNormal,2f);
        }else {
			Vector3 vpEndNormal = UtilsCustom.getInstance().ScreenPositionVP(1.1f, 1f, "fondo_level");
			LeanTweenController.getInstance().MoveObjects(gameObject, vpEndNormal.x, vpEndNormal.y, 2f);

		}

	}

	/// <summary>
	/// On the first ship-head contact the word freezes, drops to sorting order 0 and plays a
	/// splash. It then becomes a child of the ship head and is reported to lvl with its
	/// answerindex.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.name.Equals("GEShipHead") && !intoship) {
			intoship = true;
			GetComponent<Rigidbody2D>().isKinematic = true;
			GetComponent<Reubicador>().SortingOrder = 0;
			lvl.audioManager.PlayFX("Salpica");


			// Objects whose name starts with "star" keep their parent. Any other word has its
			// pivot detached and destroyed first, so the pivot's swing no longer moves it.
			if (!this.name.StartsWith("star")) {
				GameObject parentThis = this.gameObject.transform.parent.gameObject;
				this.gameObject.transform.parent = null;
				Instantiator.getInstance().DestroyGameObject(parentThis, 0f);
			}


			this.gameObject.transform.parent = other.gameObject.transform;
			lvl.OnClickButton(this.gameObject, answerindex);
		
		}

		// Reaching the bottom resets both flags, discards the pivot (or, for a star, the object
		// itself) and moves the word to lvl.GetPosition. It then clears its bubbles and rebuilds
		// parachutes with forceDown so it falls again at once.
		if (other.gameObject.name.Equals("GEBottomEarth")) {
			GetComponent<Rigidbody2D>().isKinematic = true;
			downEarth = false;
			intoship = false;

			if (!this.name.StartsWith("star")) {
				GameObject parentThis = this.gameObject.transform.parent.gameObject;
				this.gameObject.transform.parent = null;
				Instantiator.getInstance().DestroyGameObject(parentThis, 0f);
			}else {
				Instantiator.getInstance().DestroyGameObject(this.gameObject,0f);
			}

			gameObject.transform.position = lvl.GetPosition(gameObject.GetComponent<Renderer>().bounds.size.x);

			gameObject.GetComponent<BubblesIngles4b>().DestroyCustomBubbles();
			CreateParachute(true);

		}

	}

	/// <summary>
	/// Called by CreateParachute with a one-second delay, after which the pivot collider stops
	/// blocking and only reports overlaps.
	/// </summary>
	private IEnumerator DisableCollider2D(float sec, GameObject pivot) {
		yield return new WaitForSeconds(sec);
		pivot.GetComponent<Collider2D>().isTrigger = true;
	}

	/// <summary>
	/// Runs only when autoDestroy is set and the object is not a star. It freezes the word, leaves
	/// a two-second water explosion and respawns it at lvl.GetPosition with new parachutes and the
	/// normal one-second delay.
	/// </summary>
	public void DestroyDrop() {
		if (autoDestroy && !isStar) {
			GetComponent<Rigidbody2D>().isKinematic = true;
			Instantiator.getInstance().InstantiateAndDestroyAtPosition(geEffectExplosionWater, transform.position, 2f);

			downEarth = false;
			intoship = false;
			// The name check skips parents that are not a pivot, such as GEShipHead after a ship
			// contact. The pivot's swing tween is cancelled before the pivot is destroyed.
			if (transform.parent != null && transform.parent.name == "Word") {
				GameObject parentThis = transform.parent.gameObject;
				transform.parent = null;
				LeanTween.cancel(parentThis);
				Instantiator.getInstance().DestroyGameObject(parentThis, 0f);
			}
			gameObject.transform.position = lvl.GetPosition(gameObject.GetComponent<Renderer>().bounds.size.x);
			lvl.audioManager.PlayFX("GolpeNave");
			CreateParachute();
		}
	}

	/// <summary>
	/// Explodes and destroys each tracked parachute or wing, then hands the word's own body to
	/// physics. A (±5, 5) impulse throws it up and to a random side.
	/// </summary>
	public void RestartAgain() {
		foreach (GameObject item in myListInstantiated) {
			Instantiator.getInstance().InstantiateObjectAtPosition(geEffectExplosion, item.transform.position);
			Instantiator.getInstance().DestroyGameObject(item, 0f);
		}
		Instantiator.getInstance().InstantiateAndDestroyAtPosition(geEffectExplosionWater, transform.position, 2f);
		myListInstantiated = new List<GameObject>();
		
		gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
		
		int side = UnityEngine.Random.Range(0, 2);
		if (side == 0) {
			gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(5, 5), ForceMode2D.Impulse);
		}else {
			gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-5, 5), ForceMode2D.Impulse);
		}

	}

	/// <summary>
	/// After the delay, releases whichever body carries the word, with gravity scaled to 0.3 for a
	/// slow descent. For answerindex -99 that is the word's own Rigidbody2D; otherwise it is the
	/// pivot's.
	/// </summary>
	private IEnumerator StartParachutes(float sec) {
		yield return new WaitForSeconds(sec);
        if (answerindex == -99){
			this.GetComponent<Rigidbody2D>().gravityScale = 0.3f;
			this.GetComponent<Rigidbody2D>().isKinematic = false;
		}else {
			this.transform.parent.GetComponent<Rigidbody2D>().gravityScale = 0.3f;
			this.transform.parent.GetComponent<Rigidbody2D>().isKinematic = false;
		}
	}
}
