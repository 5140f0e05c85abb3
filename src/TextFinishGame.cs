using UnityEngine;

/// <summary>
/// Banner that LevelController puts in front of the camera when a level ends before its last
/// exercise; it shows the finish text (time up or no lives left).
/// </summary>
public class TextFinishGame : MonoBehaviour {

	public void SetText(string text) {
		GetComponentInChildren<TextMesh>().text = text;
	}
}
