/*
 * Forwards the first touch's began, moved and ended phases to the ball controller's custom mouse
 * handlers, ignoring touches while an IMGUI control holds hotControl.
 */
using UnityEngine;

public class TouchBallControllerMatematicas3 : MonoBehaviour {
	public BallControllerMatematicas3 ballControllerMatematicas3;
	// Update is called once per frame
	void Update () {
		if(Input.touchCount>0 && GUIUtility.hotControl==0)
		{
			if(Input.GetTouch(0).phase==TouchPhase.Began)
				ballControllerMatematicas3.OnMouseDownCustom();
			else if (Input.GetTouch(0).phase==TouchPhase.Moved)
				ballControllerMatematicas3.OnMouseDragCustom();
			else if (Input.GetTouch(0).phase==TouchPhase.Ended)
				ballControllerMatematicas3.OnMouseUpCustom();
		}
	}
}
