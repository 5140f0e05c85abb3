/*
 * Spins the minute hand one clockwise turn every 6 seconds and the hour hand every 72, forever.
 */
using UnityEngine;

public class ClockControllerIngles2b : MonoBehaviour {

	public GameObject minutes, hours;

	void Start ()
	{
		float time = 6;
		
		LeanTween.rotateAround(minutes, new Vector3(0 , 0 ,1), -360, time).setLoopClamp();
		LeanTween.rotateAround(hours, new Vector3(0 , 0 ,1), -360, time * 12).setLoopClamp();
	}
}
