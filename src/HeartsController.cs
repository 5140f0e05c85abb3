/*
 * Tracks up to three lives and animates the heart icons on the game panel. RemoveLive takes a life
 * unless unlimited lives or unbreakable hearts are on. It shrinks the heart at the new count, and
 * at zero tells the level controller the game is over. It also shakes the camera, fades a
 * full-screen danger overlay and vibrates. RemoveLiveIngles2 does the same with no guard, and
 * AddLive regrows the next heart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeartsController : MonoBehaviour {
	
	GameObject[] geLivesInstantiate;
	/// <summary>
	/// Also serves as an index: hearts 0 to actualLives - 1 are shown.
	/// </summary>
	public int actualLives = 3;

	public LevelController levelcontroller;
	public Texture2D backgroundDanger;

	/// <summary>
	/// Full-screen overlay rect created in Start. RemoveLive fades its alpha, and
	/// WaitForExitBackground sets it back.
	/// </summary>
	LTRect bRectDanger;

	public bool unbreakableHearts = false;
	public Sprite unbreakableHeartSprite;

	void Start () {
		bRectDanger = new LTRect (0, 0, Screen.width, Screen.height, 1, 0);
	}

	/// <summary>
	/// Swaps every heart image to the unbreakable sprite and turns off life loss in RemoveLive.
	/// </summary>
	public void SetUnbreakableHearts()
	{
		if(unbreakableHeartSprite != null)
		{
			this.unbreakableHearts = true;
			foreach(GameObject go in levelcontroller.menuGames.menuGamesPanelGame.geLives)
			{
				go.GetComponent<UnityEngine.UI.Image>().sprite = unbreakableHeartSprite;
			}
		} else {
			Debug.Log("Unbreakable Sprite Missing");
		}
	}

	public void RemoveLive() {
		// Unlimited Lives
		if(!SystemConfig.getInstance().ModeUnlimitedLives && !this.unbreakableHearts) {
			actualLives--;
			// Going from 1 to 0 lives shrinks geLives[0]; going from 3 to 2 shrinks geLives[2].
			if(actualLives < 1) {
				LeanTween.scale(levelcontroller.menuGames.menuGamesPanelGame.geLives[0], new Vector3(0, 0, 0), 0.5f).setEase(LeanTweenType.easeOutSine);
				levelcontroller.FinishGameHearts();
			} else {
				LeanTween.scale(levelcontroller.menuGames.menuGamesPanelGame.geLives[actualLives], new Vector3(0, 0, 0), 0.5f).setEase(LeanTweenType.easeOutSine);
			}

			StartCoroutine (WaitForExitBackground (1.5f));

			// The shake tweens Z to 1.5 above, then below, the current value twice, returning to
			// the start after each swing. The eight 0.1 s tweens are spaced 0.1 s apart, about 0.8
			// s in all.
			float originalZ = Camera.main.transform.localRotation.z;
			LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z + 1.5f, 0.1f);
			LeanTween.rotateZ(Camera.main.gameObject, originalZ, 0.1f).setDelay(0.1f);
			LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z - 1.5f, 0.1f).setDelay(0.2f);
			LeanTween.rotateZ(Camera.main.gameObject, originalZ, 0.1f).setDelay(0.3f);
			LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z + 1.5f, 0.1f).setDelay(0.4f);
			LeanTween.rotateZ(Camera.main.gameObject, originalZ, 0.1f).setDelay(0.5f);
			LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z - 1.5f, 0.1f).setDelay(0.6f);
			LeanTween.rotateZ(Camera.main.gameObject, originalZ, 0.1f).setDelay(0.7f);

			// Fades the overlay to 0 over 1 s after a 0.5 s delay; the coroutine started above
			// sets it back to 1 at 1.5 s, just as the fade ends.
			LeanTween.alpha(bRectDanger, 0, 1).setDelay(0.5f);

			Handheld.Vibrate();
		}
	}

	public void RemoveLiveIngles2() {
		
		actualLives--;
		if(actualLives < 1) {
			LeanTween.scale(levelcontroller.menuGames.menuGamesPanelGame.geLives[0], new Vector3(0, 0, 0), 0.5f).setEase(LeanTweenType.easeOutSine);
			levelcontroller.FinishGameHearts();
		} else {
			LeanTween.scale(levelcontroller.menuGames.menuGamesPanelGame.geLives[actualLives], new Vector3(0, 0, 0), 0.5f).setEase(LeanTweenType.easeOutSine);
		}
		
		StartCoroutine (WaitForExitBackground (1.5f));
		
		float originalZ = Camera.main.transform.localRotation.z;
		LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z + 1.5f, 0.1f);
		LeanTween.rotateZ(Camera.main.gameObject, originalZ, 0.1f).setDelay(0.1f);
		LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z - 1.5f, 0.1f).setDelay(0.2f);
		LeanTween.rotateZ(Camera.main.gameObject, originalZ, 0.1f).setDelay(0.3f);
		LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z + 1.5f, 0.1f).setDelay(0.4f);
		LeanTween.rotateZ(Camera.main.gameObject, originalZ, 0.1f).setDelay(0.5f);
		LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z - 1.5f, 0.1f).setDelay(0.6f);
		LeanTween.rotateZ(Camera.main.gameObject, originalZ, 0.1f).setDelay(0.7f);
		
		LeanTween.alpha(bRectDanger, 0, 1).setDelay(0.5f);
		
		Handheld.Vibrate();
		
	}
	
	IEnumerator WaitForExitBackground(float sec)
	{
		yield return new WaitForSeconds (sec);
		LeanTween.alpha(bRectDanger, 1, 0.1f);
	}

	public void AddLive() {
		// Lenght lives
		if(actualLives < 3) {
			actualLives++;
			LeanTween.scale(levelcontroller.menuGames.menuGamesPanelGame.geLives[actualLives - 1], new Vector3(1, 1, 1), 0.5f).setEase(LeanTweenType.easeInSine);
		}
	}
}
