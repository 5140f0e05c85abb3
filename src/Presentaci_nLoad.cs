/// <summary>
/// On start, has the robot object found by name move right to left saying a greeting, then after
/// two seconds scales the GESpeak object down to zero over one second.
/// </summary>
public class PresentaciónLoad : UnityEngine.MonoBehaviour {

	private UnityEngine.GameObject GEPackRobot;
	private Robot robot;

	// Use this for initialization
	void Start () {

		GEPackRobot = UnityEngine.GameObject.Find ("PackRobotCustomSpeakFloat");
		robot = GEPackRobot.GetComponent<Robot> ();
		robot.MoveRightToLeft(true, "¡HOLA!");

		StartCoroutine (CloseSpeak(2.0F));
	}

	private System.Collections.IEnumerator CloseSpeak(float sec){
		yield return new UnityEngine.WaitForSeconds (sec);
		UnityEngine.GameObject GEPackRobot = UnityEngine.GameObject.Find ("GESpeak");	
		LeanTween.scale (GEPackRobot.gameObject, new UnityEngine.Vector3(0f, 0f, 0f), 1f);
	}
}
