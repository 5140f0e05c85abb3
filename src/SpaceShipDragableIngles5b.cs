/*
 * Adds steering and launching to a draggable object that has a SpaceShipControllerIngles5b
 * component. A touch turns its effects on. Dragging points the ship at the finger and records the
 * last touch. Releasing makes the body dynamic and fires it forward with an impulse scaled by how
 * far the finger moved since that last recorded touch.
 */
using UnityEngine;


public class SpaceShipDragableIngles5b : DragableController {

	public GameObject motorParticles;

	private Vector3 lastTouch = new Vector3();


	#region public methods

	void Awake () {
	}

	protected override void Start(){
		base.Start ();
        // The spring set up by the base Start is tuned here, so base.Start must run first.
        spring2d.distance = .2f;
        spring2d.dampingRatio = 0;
        spring2d.frequency = 0;
    }

	public override bool OnTouchStarted(Vector3 touchPosition){
        GetComponent<SpaceShipControllerIngles5b>().SetFX(true);
		return true;
	}

	public override bool OnTouchDragged(Vector3 touchPosition){
        if (GetComponent<SpriteRenderer>().enabled)
        {
            float angle = UtilsCustom.getInstance().GetAngleBetweenTwoPoints(transform.position, touchPosition);
            transform.rotation = Quaternion.Euler(Vector3.forward * angle);
            // lastTouch updates only while the sprite is visible.
            lastTouch = touchPosition;

            // These angles put the touch on the ship's left, so the Y scale is made negative to
            // keep the sprite from drawing upside down. Other angles restore a positive Y scale.
            if ((angle > 90 && angle < 270) || (angle < -50 && angle > -180))
            {
                if (transform.localScale.y > 0)
                {
                    transform.localScale = new Vector3(transform.localScale.x, -transform.localScale.y, transform.localScale.z);
                }
            }
            else if (transform.localScale.y < 0)
            {
                transform.localScale = new Vector3(transform.localScale.x, -transform.localScale.y, transform.localScale.z);
            }
        }
        return true;
    }

	public override bool OnTouchEnded(Vector3 touchPosition){

		rigid2d.isKinematic = false;

		// For example, a release 0.4 units from the last drag gives 2.0. A gap of 1 unit gives 5,
		// which is capped at 3.
		float power = (touchPosition - lastTouch).magnitude * 5;

		rigid2d.AddForce (transform.right * (power > 3f?3f:power), ForceMode2D.Impulse);
        GetComponent<SpaceShipControllerIngles5b>().SetFX(false);

        return true;
	}

	#endregion
}
