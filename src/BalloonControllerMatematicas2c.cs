/*
 * Drives one answer balloon from spawn to removal. Start gives it a random colour and tail
 * animation, a slight negative gravity so it rises, and idle tweens, then subscribes it to the
 * shared left-click event. A click on this balloon detaches it from its group, disables its
 * collider and, after a short pause, reports its answerIndex to the level controller. The
 * controller then calls RightBalloon (pop and fade) or FailBalloon (deflate and shrink), and
 * either path ends by destroying the object. Seagull hits and reaching the top border send the
 * balloon back to a fresh spawn point below the screen.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CircleCollider2D))]

public class BalloonControllerMatematicas2c : MonoBehaviour {

	//VARIABLES
	public LevelControllerMatematicas2c lvlController ;
	/// <summary>
	/// Set by the level controller at spawn; OnClickButton compares it with the correct index of
	/// the current move.
	/// </summary>
	public int answerIndex ;
	private float forceFactor ;

	//COMPONENTS
	public TextMesh textMesh ;

	//EFFECTS
	[Header("EFFECTS")]
	public GameObject geEffectSmoke;
	public GameObject geTailBallon;
	public GameObject explosionParticulas;
	/// <summary>
	/// False until FailBalloon runs; while false, Update pins the rotation upright.
	/// </summary>
	private bool death ;

	[Header("COLOURS")]
	public Color[] myListColors = new Color[]{new Color(0,0,255,255 ),
										 new Color(0,255,255,255),
										 new Color(323,255,255,255),
										 new Color(212,255,255,255),
										 new Color(123,255,255,255),
										 new Color(43,255,255,255) };

	void Start () 
	{
		KeyListener.onLeftPressedWithGameObject += OnClick ;
		gameObject.GetComponent<SpriteRenderer> ().color = myListColors [Random.Range (0, myListColors.Length)];
		// Negative gravity makes the balloon drift upward, faster on higher levels: at level 2 the
		// range is -0.004 to -0.002.
		GetComponent<Rigidbody2D> ().gravityScale = Random.Range (-0.003f-lvlController.level*0.0005f, -0.001f-lvlController.level*0.0005f);
		UtilsCustom.getInstance ().WrapTextToCollider (textMesh, GetComponent<Collider2D> ());
		// The integer overload of Random.Range excludes its upper bound, so type is 0, 1 or 2 and
		// each tail trigger is equally likely.
		int type = Random.Range (0, 3);
		if (type == 0) 
		{
			geTailBallon.GetComponent<Animator> ().SetTrigger ("type1");
		} 
		else if (type == 1) 
		{
			geTailBallon.GetComponent<Animator> ().SetTrigger ("type2");
		}
		else 
		{
			geTailBallon.GetComponent<Animator> ().SetTrigger ("type3");
		}
		// forceFactor in [-1, 1] varies the sideways bubble motion between balloons.
		forceFactor = Random.Range (-1f, 1f);
		LeanTweenController.getInstance ().StartBubbleMovement (gameObject, forceFactor);
		float randomScale = Random.Range (1.2f, 1.4f);
		// Stretches x and shrinks y by the same factor, e.g. 1.25 gives 1.25 times the width and
		// 0.8 times the height, for a squash-and-stretch pulse.
		Vector3 finalScale = new Vector3 (transform.localScale.x*randomScale, transform.localScale.y/randomScale);
		LeanTweenController.getInstance ().ScalePingPong (gameObject, finalScale, 2, LeanTweenType.linear) ;
		// Upward kick on start; the balloon only moves once the level controller clears
		// isKinematic.
		GetComponent<Rigidbody2D> ().AddForce (Vector2.up * 0.8f, ForceMode2D.Impulse);
	}

	/// <summary>
	/// The click event is static, so without this the destroyed balloon would stay subscribed.
	/// </summary>
	void OnDestroy()
	{
		KeyListener.onLeftPressedWithGameObject -= OnClick ;
	}

	void Update () 
	{
		// Keeps physics collisions from tilting the balloon; after death it may rotate freely
		// while deflating.
		if (!death) 
		{
			transform.rotation = Quaternion.identity ; 
		}
	}

	//CALLBACKS
	private void OnClick(Vector3 position, GameObject clickedObject)
	{
		// Every subscriber receives every click, so each balloon ignores clicks that hit another
		// object.
		if(clickedObject == null || ! clickedObject.transform.Equals(transform))
		{
			return ;
		}
		StartCoroutine (ClickBehaviour ());
	}

	//BEHAVIOUR
	IEnumerator ClickBehaviour()
	{
		// Stops the idle bubble and scale tweens so they do not fight the right or fail animation.
		LeanTween.cancel (gameObject) ;
		// Detaching from the group keeps the level controller's loops over the group from
		// disabling or failing this balloon again.
		transform.parent = null ;
		// Blocks a second click during the delay.
		GetComponent<Collider2D> ().enabled = false ;
		yield return new WaitForSeconds (0.15f) ;
		lvlController.OnClickButton (gameObject, answerIndex) ;
	}

	/// <summary>
	/// Correct answer: smoke, a quick grow-and-fade, and particles tinted with the balloon's own
	/// colour.
	/// </summary>
	public void RightBalloon()
	{
		Instantiator.getInstance ().InstantiateAndDestroyAtPosition (geEffectSmoke, gameObject.transform.position, 0.5f);	
		LeanTween.scale (gameObject, transform.localScale * 1.5f, 0.1f).setEase (LeanTweenType.easeOutExpo);
		// Destruction waits for the fade to finish through the completion callback.
		LeanTween.alpha (gameObject, 0, 0.1f).setEase (LeanTweenType.easeOutExpo).setOnComplete (InstaDestroyBalloon);
		GameObject geaux = Instantiator.getInstance ().InstantiateObjectAtPosition (explosionParticulas, gameObject.transform.position);
		geaux.GetComponent<ParticleSystem>().startColor=gameObject.GetComponent<SpriteRenderer> ().color ;
	}

	private void InstaDestroyBalloon()
	{
		Instantiator.getInstance ().DestroyGameObject (gameObject, 0) ;
	}

	public void FailBalloon()
	{
		Vector3 currentScale = transform.localScale ;
		// A much stronger negative gravity makes the deflating balloon shoot upward.
		GetComponent<Rigidbody2D> ().gravityScale = -0.5f ;
		death = true ;
		LeanTween.scale (gameObject, currentScale * 0.75f, 0.15f) ;
		gameObject.GetComponent<Animator> ().SetTrigger ("Deflating") ;
		StartCoroutine (DestroyBalloon (false)) ;
	}

	/// <summary>
	/// Matches by object name, so a seagull or border object must keep that word in its name.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.name.Contains ("Seagull"))
		{
			Instantiator.getInstance ().InstantiateAndDestroyAtPosition (geEffectSmoke, gameObject.transform.position, 0.5f);
			lvlController.audioManager.PlayFX ("BallonExplosion2");
			GameObject geaux = Instantiator.getInstance().InstantiateObjectAtPosition (explosionParticulas, gameObject.transform.position);
			geaux.GetComponent<ParticleSystem>().startColor=gameObject.GetComponent<SpriteRenderer> ().color ;
			// Kinematic is set around the teleport so the body is moved directly, then it is made
			// dynamic again and given a small upward push.
			gameObject.GetComponent<Rigidbody2D> ().isKinematic = true ;
			gameObject.transform.position = lvlController.GetPositionBalloon () ;
			gameObject.GetComponent<Rigidbody2D> ().isKinematic = false ;
			gameObject.GetComponent<Rigidbody2D> ().AddForce (new Vector2(0, 50)) ;
		}
		else if (other.gameObject.name.Contains ("TopBorder"))
		{
			gameObject.GetComponent<Rigidbody2D> ().isKinematic = true ;
			gameObject.transform.position = lvlController.GetPositionBalloon () ;
			gameObject.GetComponent<Rigidbody2D> ().isKinematic = false ;
			gameObject.GetComponent<Rigidbody2D> ().AddForce (new Vector2(0, 50)) ;
		}
	}

	/// <summary>
	/// Unsubscribes first so no click can reach the balloon while it disappears; both branches wait
	/// 0.5 s, the length of the tween, before destroying it.
	/// </summary>
	public IEnumerator DestroyBalloon(bool explosion)
	{
		KeyListener.onLeftPressedWithGameObject -= OnClick ;
		if (!explosion)
		{
			LeanTweenController.getInstance ().ScaleToZeroAndDissapear (textMesh.gameObject, 0.2f) ;
			LeanTweenController.getInstance ().ScaleToZeroAndDissapear (gameObject, 0.5f) ;
		}
		else
		{		
			LeanTweenController.getInstance ().ScaleAndDissapear (gameObject, 0.5f) ;
		}
		yield return new WaitForSeconds (0.5f) ;
		Instantiator.getInstance ().DestroyGameObject (gameObject, 0) ;
	}

	/// <summary>
	/// Used by the level controller to clear unanswered balloons one by one with staggered delays;
	/// disabling the collider stops clicks during the wait.
	/// </summary>
	public IEnumerator FailBallonAndDestroy(float delay = 0.5f)
	{
		gameObject.GetComponent<Collider2D> ().enabled = false ;
		yield return new WaitForSeconds (delay) ;
		FailBalloon () ;
	}
}
