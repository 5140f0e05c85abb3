/*
 * Shows or hides the progress bar by toggling its whole GameObject; pBar, loading and timeValue
 * are set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Progress bar do jogo
/// </summary>
public class ProgressBarGame : MonoBehaviour {
	public Scrollbar pBar;
	public bool loading;
	public float timeValue = 60;

	public void ShowProgressBar(){
		gameObject.SetActive(true);
	}
	public void HideProgressBar(){
		gameObject.SetActive(false);
	}
}
