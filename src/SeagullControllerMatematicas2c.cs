/*
 * Flies one seagull across the balloon area. Start flips it to face right if needed and begins
 * StartFly, which first glides to the screen edge opposite its spawn side, then squashes and darts
 * 20 units onward before being destroyed. `velocity` acts as a duration: with 3, the glide takes 1
 * s, the dart 2 s, and destruction comes 2.2 s after the dart begins. A click on the seagull
 * destroys it at once with an effect.
 */
using UnityEngine;
using System.Collections;

public class SeagullControllerMatematicas2c : MonoBehaviour 
{
	/// <summary>
	/// LEFT is -1 and RIGHT is 1, so the value can be used directly as a sign; IDLE is 0.
	/// </summary>
	public enum Directions{LEFT = -1, IDLE, RIGHT} ;
	public float velocity = 2.0f;
	public Directions direction ;

	private LevelControllerMatematicas2c lvlController ;

	//EFFECTS
	[Header("EFFECTS")]
	public GameObject geEffect ;

	void Start()
	{
		KeyListener.onLeftPressedWithGameObject += OnClick ;
		lvlController = GameObject.Find ("Level").GetComponent<LevelControllerMatematicas2c> () ;
		if (direction.Equals (Directions.RIGHT)) 
		{
			// Rotating 180 degrees around y mirrors the sprite to face right.
			transform.localEulerAngles = new Vector3 (0, 180);
		}
		StartCoroutine (StartFly ());
	}

	void OnDestroy()
	{
		KeyListener.onLeftPressedWithGameObject -= OnClick ;
	}

	//CALLBACKS
	private void OnClick(Vector3 position, GameObject clickedObject)
	{
		// Every subscriber receives every click, so only a click on this seagull is handled.
		if(clickedObject == null || ! clickedObject.transform.Equals(transform))
		{
			return ;
		}
		gameObject.GetComponent<Collider2D> ().enabled = false ;
		lvlController.audioManager.PlayFX ("SeagullTouch") ;
		LeanTween.cancel (gameObject) ;
		Instantiator.getInstance().InstantiateAndDestroyAtPosition(geEffect, gameObject.transform.position, 0.8f) ;
		Instantiator.getInstance ().DestroyGameObject (gameObject, 0) ;
	}

	//BEHAVIOUR
	IEnumerator StartFly()
	{
		float xPositionTarget ;
		// A LEFT seagull targets the right edge (viewport x 1) and a RIGHT one the left edge; only
		// x is taken from the target, and y stays where the seagull spawned.
		if (direction < 0) 
		{
			xPositionTarget = UtilsCustom.getInstance ().ScreenPositionVP (1, 0.5f, "fondo_level").x;
		} 
		else
		{
			xPositionTarget = UtilsCustom.getInstance ().ScreenPositionVP (0, 0.5f, "fondo_level").x;
		}
		LeanTweenController.getInstance ().MoveObjects (gameObject, xPositionTarget, transform.position.y, velocity / 3, LeanTweenType.easeOutBack) ;
		yield return new WaitForSeconds (velocity / 3) ;
		lvlController.audioManager.PlayFX ("MoveSeagull") ;
		Vector3 finalScale = transform.localScale;
		finalScale.Scale (new Vector3 (1.2f, 0.8f));
		LeanTween.scale (gameObject, finalScale, 0.15f);
		// 20 times the direction sign moves it 20 world units left or right, out of view.
		LeanTweenController.getInstance ().MoveObjects (gameObject, transform.position.x + 20*(int)direction, transform.position.y, 2*(velocity) / 3) ;
		StartCoroutine (DestroySeagull (2.2f*(velocity) / 3)) ;
	}

	/// <summary>
	/// The extra wait beyond the dart time lets the move finish before the tweens are cancelled and
	/// the object is destroyed.
	/// </summary>
	IEnumerator DestroySeagull(float dealy)
	{
		yield return new WaitForSeconds (dealy);
		LeanTween.cancel (gameObject);
		Instantiator.getInstance ().DestroyGameObject (gameObject, 0);
	}
}
