/*
 * Touch-draggable animal that takes the same name prefix as its animator script, to pick its
 * sound. Touching sets it scared, lifts its sort order and plays the sound; releasing makes the
 * body kinematic and ends the scared animation. Under a "Mark" grandparent, while the level is not
 * moving, dragging past the screen edges hides it, then returns it to initPos after resetTime.
 * Init and Disappear tween its scale in and out. Their delayed forms re-enable the collider or
 * move it back to initPos when done.
 */
using UnityEngine;
using System.Collections;

public class DraggableIngles3c : DragableController 
{
	public Vector3 initPos;
	public Vector3 initScale;
	public LevelControllerIngles3c lvl;
	public float resetTime = 1.2f;

	string animalStr;    
	bool resetting;

	void Awake(){
		if(transform.parent.name.Contains ("Ingles3c")){							
			int index = transform.parent.name.IndexOf ("Ingles3c");
			animalStr = transform.parent.name.Substring (0, index); 
		}
	}

	protected override void Update ()
	{
		base.Update ();
		if(transform.parent.transform.parent.name.StartsWith("Mark")&&lvl.moving==false)
		{
			// The limits lie 0.2 viewport units beyond each edge (-0.2 and 1.2), measured through
			// "fondo_level".
			if (gameObject.transform.position.y < UtilsCustom.getInstance().ScreenPositionVP(0.5f, -0.2f, "fondo_level").y ||
				gameObject.transform.position.y > UtilsCustom.getInstance().ScreenPositionVP(0.5f, 1.2f, "fondo_level").y ||
				gameObject.transform.position.x < UtilsCustom.getInstance().ScreenPositionVP(-0.2f, -0.2f, "fondo_level").x||	//menor (izquierda)
				gameObject.transform.position.x > UtilsCustom.getInstance().ScreenPositionVP(1.2f, -0.2f, "fondo_level").x)
			{				
				// resetting stops Update from starting a second SetObject while one is waiting.
				if (!resetting) {
					resetting = true;
					StartCoroutine (SetObject (resetTime));
				}
			}	
		}
		if(transform.parent.transform.parent.name.StartsWith("Van"))
		{
			GetComponent<SpriteRenderer>().sortingOrder=1;
		}
	}

	public override bool OnTouchStarted (Vector3 touchPosition)
	{
		// The animator script's Update sees this flag and starts the scared animation.
		GetComponent<AnimalAnimatorControllerIngles3c> ().scared = true;
		GetComponent<SpriteRenderer> ().sortingOrder = 5;

		lvl.AudioManager.PlayFX (animalStr);



		return true;
	}

	public override bool OnTouchEnded (Vector3 touchPosition){

		GetComponent<Rigidbody2D>().isKinematic = true;
		GetComponent<AnimalAnimatorControllerIngles3c> ().StopScaredAnimation ();

		return true;
	}

	IEnumerator SetObject(float sec){

		GetComponent<Rigidbody2D>().isKinematic = true;
		// Zero scale hides the object during the wait, and Init scales it back to initScale.
		transform.localScale=Vector3.zero;
		GetComponent<SpriteRenderer>().sortingOrder=0;
		yield return new WaitForSeconds (sec);
		transform.position = initPos;
		Init ();
		resetting = false;
	}

	public void Init(bool delay = false)
	{
		if(delay)
		{
			// Only this delayed form re-enables the collider on completion.
			LeanTween.scale(gameObject, initScale, 0.8f)
				.setEase(LeanTweenType.easeOutBounce)
				.setDelay(Random.Range(1f,1.3f)).setOnComplete (ResetCollider);
		}
		else
		{
			LeanTween.scale(gameObject, initScale, 0.8f).setEase(LeanTweenType.easeOutBounce);
		}
	}

	public void Disappear(bool delay = false)
	{	
		if(delay)
		{
			LeanTween.scale(gameObject, Vector3.zero, 0.8f)
				.setEase(LeanTweenType.easeInBounce)
				.setDelay(Random.Range(0f,0.3f)).setOnComplete (ChangePos);
		}
		else
		{
			LeanTween.scale(gameObject, Vector3.zero, 0.8f).setEase(LeanTweenType.easeInBounce);
		}
	}

	void ChangePos()
	{
		transform.position = initPos;
	}

	void ResetCollider(){
		GetComponent<Collider2D> ().enabled = true;
	}
}
