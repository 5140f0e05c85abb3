/*
 * Fills in and animates the end-of-game panel from a star count, score and level that other code
 * sets before ShowPanel. It plays a sound chosen by stars and builds a localized result message.
 * It then picks which button group to show from the platform, the purchase state and the level,
 * and triggers "Show" on the first child's Animator. Each click handler triggers "Close" and then
 * replays, advances, rates, quits or leaves the game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class MenuEndController : PanelFragmentManagerMenuGames {

	/// <summary>
	/// Set by other code before ShowPanel: whether the player leveled up, and the level just
	/// played.
	/// </summary>
	public bool _levelUp = false;
	public int _level = 0;
	private string[] congratulationMessage;
	public int star   = 0;
	public int score  = 0;
	public AudioClip victoryNormalSound;
	public AudioClip victoryBestSound;
	public AudioClip defeatSound;
	
	public Sprite[] starsTexture;
	[Header ("Panel End Game")]
	public UnityEngine.UI.Text labelTitle;
	public GameObject gePanelButtonsDrop;
	public GameObject gePanelButtonsNoDropNext;
	public GameObject gePanelButtonsNoDropRetry;
	public StarsManager starsManager;

	void Awake () {
	}
	
	public override void ShowPanel(){
		// Texts are fetched at each show, in ascending order from the lowest rating to the
		// highest.
		congratulationMessage = new string[]{LTController.getInstance().getText("alertMejorar"),LTController.getInstance().getText("alertRegular"),LTController.getInstance().getText("alertBien"),LTController.getInstance().getText("alertFantastico")};
		
		starsManager.ResetStars ();

		// Sound by stars: 0 plays defeat, 1–2 the normal victory, 3 or more the best victory.
		if (star == 0) {
		
			menuGames.gameObject.GetComponent<AudioSource>().PlayOneShot(defeatSound);
		}
		if (star > 0) {
			starsManager.ShowStars(star);
		}
		if (star > 0 && star  < 3){
		
			  menuGames.gameObject.GetComponent<AudioSource>().PlayOneShot(victoryNormalSound);
		}
		if (star > 2) {
			menuGames.gameObject.GetComponent<AudioSource>().PlayOneShot(victoryBestSound);
		}
		
		// The four messages are indexed by star count, so star is expected to be 0 to 3.
		string message = congratulationMessage[star];
		
		Debug.Log ("puntuacion " + score);

		message += "\n" + LTController.getInstance().getText("gameResult") + score + LTController.getInstance().getText("gameResultScore");

		// The level-up line is added only below level 4.
		if (_levelUp && _level < 4) {
			message += "\n" + LTController.getInstance().getText("alertLevelUpMessage");
		}

		labelTitle.text    = message;
		
		// Outside GamesDrop, the level is open if the player leveled up or their stored level is
		// higher. In PPD mode, Next also needs either pack bought. At level 4 only Retry shows.
		if (SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.GamesDrop){
			if (_levelUp || PlayerController.getInstance().dataSystem._level > _level) {
				gePanelButtonsDrop.SetActive(false);

				if(SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GamesPPD){
					if(StoreController.getInstance().CheckIsPurchasePPD(true) || StoreController.getInstance().CheckIsPurchasePPD(false)){
						if(_level < 4){
							gePanelButtonsNoDropNext.SetActive(true);
							gePanelButtonsNoDropRetry.SetActive(false);
						}else{
							gePanelButtonsNoDropNext.SetActive(false);
							gePanelButtonsNoDropRetry.SetActive(true);
						}
					}else{
						gePanelButtonsNoDropNext.SetActive(false);
						gePanelButtonsNoDropRetry.SetActive(true);
					}
				}else{
					if(_level < 4){
						gePanelButtonsNoDropNext.SetActive(true);
						gePanelButtonsNoDropRetry.SetActive(false);
					}else{
						gePanelButtonsNoDropNext.SetActive(false);
						gePanelButtonsNoDropRetry.SetActive(true);
					}
				}
			} else {
				gePanelButtonsNoDropNext.SetActive(false);
				gePanelButtonsNoDropRetry.SetActive(true);
			}
		}else{
			gePanelButtonsNoDropRetry.SetActive(false);
			gePanelButtonsNoDropNext.SetActive(false);
			gePanelButtonsDrop.SetActive(true);
		}

		gameObject.transform.GetChild(0).GetComponent<Animator>().SetTrigger ("Show");
	}
	
	public void OnClickReturn(){
		gameObject.transform.GetChild(0).GetComponent<Animator>().SetTrigger ("Close");
		starsManager.ResetStars ();
		Back();
	}
	
	/// <summary>
	/// With _level 2, Next calls ActiveLevel(2), while Repeat goes through StartLevel and calls
	/// ActiveLevel(1).
	/// </summary>
	public void OnClickNextLevel(){
		gameObject.transform.GetChild(0).GetComponent<Animator>().SetTrigger ("Close");
		starsManager.ResetStars ();
		GameController.getInstance ().ActiveLevel (_level);
		menuGames.ChangeScreen (StatusMenuGames.StartGame);
	}
	
	public void OnClickRepeat(){
		gameObject.transform.GetChild(0).GetComponent<Animator>().SetTrigger ("Close");
		starsManager.ResetStars ();
		StartLevel (_level);
		menuGames.ChangeScreen (StatusMenuGames.StartGame);
	}

	/// <summary>
	/// Stopping coroutines cancels any pending screen change; the 0.5 s wait lets the close
	/// animation play before the screen switches.
	/// </summary>
	public void OnClickRate(){
		StopAllCoroutines ();
		gameObject.transform.GetChild(0).GetComponent<Animator>().SetTrigger ("Close");
		StartCoroutine (WaitToHideToChange(0.5f, StatusMenuGames.RateGame));
	}

	IEnumerator WaitToHideToChange(float secs, StatusMenuGames newMenu){
		yield return new WaitForSeconds(secs);
		menuGames.ChangeScreen (newMenu);
	}
	
	public void OnClickExitGamesDrop(){
		gameObject.transform.GetChild(0).GetComponent<Animator>().SetTrigger ("Close");
		Application.Quit ();
	}

	private void StartLevel(int level)
	{
		GameController.getInstance().ActiveLevel(level - 1);
	}
	
	/// <summary>
	/// In developer-levels mode, the game stays in this scene and moves the camera to marker 3;
	/// otherwise the levels scene is loaded.
	/// </summary>
	private void Back () {
		gameObject.transform.GetChild(0).GetComponent<Animator>().SetTrigger ("Close");
		GameController.getInstance().SetExitGame();

		if(SystemConfig.getInstance ().ModeDeveloperLevels == true){
			menuGames.ChangeScreen(StatusMenuGames.MenuDisabled);
			CameraControllerGames.getInstance().moveToMarker(3);
		}else{
			SceneManager.LoadScene("SceneLevels");
		}
	}
}
