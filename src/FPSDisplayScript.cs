/*
 * Counts frames over each second of level time and draws the last count at a fixed screen spot;
 * DontDestroyOnLoad keeps the counter alive across scene loads.
 */
using UnityEngine;

public class FPSDisplayScript : MonoBehaviour {
	private float timeA;
	public int fps;
	public int lastFPS;
	public GUIStyle textStyle;

	void Start () {
		timeA = Time.timeSinceLevelLoad;

		DontDestroyOnLoad(this);

	}
	
	void Update () {		
		if (Time.timeSinceLevelLoad - timeA <= 1) {
			fps++;
		} else {
			lastFPS = fps + 1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
		}
	}

	void OnGUI() {
		GUI.Label (new Rect (450, 5, 30, 30), "" + lastFPS, textStyle);
	}
}
