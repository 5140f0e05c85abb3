/*
 * Shows a full-screen animation that awards one achievement medal, then puts the camera, music and
 * medal scales back as they were. ShowAlertMedal pauses the music and hands the view to this
 * alert. It fills in the texts, builds the medal sprite and starts the tweens and two coroutines;
 * fireworks, the label and the button appear once the spin ends. Update raycasts on each mouse
 * press, and a press on the button plays a short bounce before CloseMedals restores the saved
 * state and asks MenuAlertsUI to hide the alert. Start must run before any close, because it
 * records the scales that CloseMedals puts back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using System.Collections;

public class AlertMedal : MonoBehaviour {

	public AudioClip clipWinMedal;
	[Header ("GameObjects")]
	public GameObject geMedal;
	public GameObject geMedalShine;
	public GameObject geShine1;
	public GameObject geShine2;
	public GameObject geButton;
	public GameObject starBurst;
	public GameObject textLabel;
	public GameObject buttonText;
	public GameObject buttonOk;

	[Header ("TextMesh")]
	public TextMesh textMesTitle;
	public TextMesh textMesButton;

	[Header ("Others")]
	public ObjectLogro objectLogro;
	private Texture2D texture2DMedal;

	//** SINGLETON -----------------------------------------------------
	
	private static GameObject geAlertMedal;
	/// <summary>
	/// Culling mask saved by ShowAlertMedal and put back by RestoreCameraMain.
	/// </summary>
	private int oldMask;
	/// <summary>
	/// Z offset between this object and the camera, used by Update as the depth for
	/// ScreenToWorldPoint so clicks map onto the medal's plane.
	/// </summary>
	private float cameraDistance;

	private MenuUIManager Menu;
	
	private AudioManager audioManager;
	
	/// <summary>
	/// Looks for an object named GEAlertMedal in the scene and otherwise instantiates the prefab
	/// from Resources, renaming it so later Find calls match the clone.
	/// </summary>
	public static AlertMedal getInstance(){
		if (geAlertMedal == null){
			geAlertMedal = GameObject.Find("GEAlertMedal");
			if (geAlertMedal == null){
				geAlertMedal = Instantiate (Resources.Load("Prefabs/General/GEAlertMedal"), Vector3.zero, Quaternion.identity) as GameObject;
				geAlertMedal.name = "GEAlertMedal";
			}
		}
		return geAlertMedal.GetComponent<AlertMedal>();
	}
	
	//** FIN SINGLETON -------------------------------------------------
	
	private Vector3 oldgeMedalScale;
	private Vector3 oldgeMedalShineScale;
	private Vector3 oldCameraPosition;

	/// <summary>
	/// Records the resting scales before any tween runs; ShowAlertMedal grows the medal by 1.36 and
	/// the shine by 1.140556, and CloseMedals resets them to these values.
	/// </summary>
	private void Start(){
		oldgeMedalScale = geMedal.transform.localScale;
		oldgeMedalShineScale = geMedalShine.transform.localScale;
	}
	
	public void ShowAlertMedal(){ 

		GameObject gMenu = GameObject.Find("CanvasControllerMenuManager");
		
		// Menu is a field, so if the lookup fails, a manager found on an earlier call is still
		// used.
		if (gMenu != null) {
			Menu = gMenu.GetComponent<MenuUIManager>();
		}
		
		if (Menu != null) {
			Menu.ChangePanel(UIPanelScreenMenuManager.NuevaMedalla,true);
			audioManager = GameObject.Find("SoundManagerBackGround").GetComponent<AudioManager>();
		} else {
			audioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
			oldCameraPosition = Camera.main.transform.position;
			Camera.main.transform.position = new Vector3(-200,-200,0);
		}
		// The fireworks share this audio manager; they are enabled only in WaitForMedalToParty.
		GetComponent<FireworksController>().audioManager = audioManager;
		audioManager.PauseMusica();
		audioManager.AddFX("WinMedal",clipWinMedal,1.0f);
		cameraDistance = (transform.position - Camera.main.transform.localPosition).z;
		textMesTitle.text = LTController.getInstance().getText("alertHasObtained") + objectLogro.Nombre;
		textMesButton.text = LTController.getInstance().getText("buttonAccept");
		texture2DMedal = UtilsCustom.getInstance().GetLogroTexture(objectLogro);
		Camera.main.depth = -1;
		// The mask is saved before it is overwritten; the new mask renders every layer except
		// "alertmenu".
		oldMask = Camera.main.cullingMask;
		Camera.main.cullingMask = ~(1 << LayerMask.NameToLayer ("alertmenu"));
		// Near-zero-length tweens collapse all four objects so they can grow from nothing. The
		// scale reads that follow still see the resting size, because these tweens apply on a
		// later frame.
		LeanTween.scale(geShine1,new Vector3(0,0,0),0.00001f);
		LeanTween.scale(geShine2,new Vector3(0,0,0),0.00001f);
		LeanTween.scale(geMedalShine,new Vector3(0,0,0),0.00001f);
		LeanTween.scale(geMedal,new Vector3(0,0,0),0.00001f);
		geMedal.GetComponent<SpriteRenderer>().sprite = Sprite.Create(texture2DMedal, new Rect(0.0f, 0.0f, texture2DMedal.width, texture2DMedal.height), new Vector2(0.5f, 0.5f));
		float timeAnim = 2f;
		// 6 × 360 = 2160 degrees, six full turns over the 2 seconds, slowing toward the end.
		LeanTween.rotateAround(geMedal , new Vector3(0, 0, 1), 6.0f*360, timeAnim).setEase(LeanTweenType.easeOutCubic);
		LeanTween.rotateAround(geMedalShine , new Vector3(0, 0, 1), 6.0f*360, timeAnim).setEase(LeanTweenType.easeOutCubic);
		// The shine's alpha ping-pongs toward 0.2 with one-second legs and keeps looping until the
		// tween is cancelled.
		LeanTween.alpha(geMedalShine, 0.2f, 1.0f).setLoopPingPong();
		// The target is taken from the current scale: a resting scale of (1,1,1) grows to
		// (1.36,1.36,1.36) over 2 seconds.
		LeanTween.scale(geMedal, new Vector3(geMedal.transform.localScale.x*1.36f,geMedal.transform.localScale.y*1.36f,geMedal.transform.localScale.z*1.36f), timeAnim ).setEase(LeanTweenType.easeInCubic);
		LeanTween.scale(geMedalShine, new Vector3(geMedalShine.transform.localScale.x*1.140556f,geMedalShine.transform.localScale.y*1.140556f,geMedalShine.transform.localScale.z*1.140556f), timeAnim ).setEase(LeanTweenType.easeInCubic);
		// The shine rays pop to full size in 0.1 s after a 0.61 s delay and are then rotated with
		// opposite signs and different durations.
		LeanTween.scale(geShine1,new Vector3(1,1,1),0.1f).setDelay(0.61f);
		LeanTween.scale(geShine2,new Vector3(1,1,1),0.1f).setDelay(0.61f);
		LeanTweenController.getInstance().RotateAroundObjectLoopsClamp(geShine1,360,10);
		LeanTweenController.getInstance().RotateAroundObjectLoopsClamp(geShine2,-360,15);
		
		// Parenting to the camera and centring keeps the alert in view wherever the camera was
		// moved.
		transform.parent = Camera.main.transform;
		transform.localPosition = new Vector2(0,0);

		// Both coroutines run side by side: the sound starts after 1 s, and the fireworks and text
		// after the 2 s spin.
		StartCoroutine (WaitForMedalToParty(timeAnim));

		StartCoroutine (IniciarMusica());
	}

	IEnumerator IniciarMusica(){
		yield return new WaitForSeconds(1f);
		audioManager.PlayFX("WinMedal");
	}

	/// <summary>
	/// The label, button text and OK button are first made transparent. The label fades in over 1.5
	/// s, and the button text fades in after a 2 s delay, so it is fully shown 3.5 s after the
	/// spin. The OK button is activated at 1.5 s.
	/// </summary>
	IEnumerator WaitForMedalToParty( float secs){
		yield return new WaitForSeconds(secs);
		GetComponent<FireworksController>().enabled = true;
		starBurst.SetActive(true);
		textLabel.SetActive(true);
		float timeAnim = 1.5f;
		LeanTween.alpha (textLabel, 0, 0.01f);
		LeanTween.alpha (buttonOk, 0, 0.01f);
		LeanTween.alpha (buttonText, 0, 0.01f);
		LeanTween.alpha (textLabel, 1, timeAnim).setDelay(0.01f);
		LeanTween.alpha (buttonText, 1, timeAnim).setDelay(2f);
		yield return new WaitForSeconds(timeAnim);
		buttonOk.SetActive(true);
	}
	
	/// <summary>
	/// Runs every frame while this component is enabled; presses are ignored while an IMGUI control
	/// holds the hot control.
	/// </summary>
	private void Update () {
		Vector3 touchPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, cameraDistance));
		if (Input.GetMouseButtonDown(0)) {
			if (GUIUtility.hotControl != 0){
				return;
			}
			Onclick(touchPosition, GetTouchedObject(touchPosition));
		}

	}
	/// <summary>
	/// A raycast with zero direction acts as a point test; only hits that have a Rigidbody2D return
	/// an object, and others give null.
	/// </summary>
	private GameObject GetTouchedObject(Vector3 position) {
		RaycastHit2D hit = Physics2D.Raycast(position, Vector2.zero);
		return hit.rigidbody != null ? hit.rigidbody.gameObject : null;
	}

	/// <summary>
	/// Depth is set to 0 in both branches rather than to a saved value; the mask goes back to what
	/// ShowAlertMedal saved.
	/// </summary>
	void RestoreCameraMain(){
		if (Menu != null) {
			Menu.VolverDesdeMedalla();
		} else {
			Camera.main.transform.position = oldCameraPosition;
		}
		Camera.main.depth = 0;
		Camera.main.cullingMask = oldMask;
	}
	
	private void Onclick(Vector3 positionClick, GameObject geTouch){	
		
		// The button is matched by name, so any touched body with that name triggers the close.
		// Deactivating it at once stops later presses from hitting it.
		if(geTouch != null && geTouch.name.Equals(geButton.name)){
			audioManager.PlayFX("Siguiente");
			geButton.SetActive(false);
			LeanTween.cancel (buttonText);
			LeanTween.alpha (buttonText, 0, 0.5f);
			// The medal shrinks to 90% in 0.2 s, then returns to its size in 0.2 s after a 0.2 s
			// delay; the close waits 0.6 s, which is 0.2 s after the bounce ends.
			float timeAnim = 0.2f;
			Vector3 oldScaleMedallaMain = geMedal.transform.localScale;
			LeanTween.scale(geMedal, oldScaleMedallaMain*0.9f, timeAnim).setEase(LeanTweenType.easeOutQuad);
			Vector3 oldScaleMedallaShine = geMedalShine.transform.localScale;
			LeanTween.scale(geMedalShine, oldScaleMedallaShine*0.9f, timeAnim).setEase(LeanTweenType.easeOutQuad);
			LeanTween.scale(geMedal, oldScaleMedallaMain, timeAnim).setDelay(timeAnim).setEase(LeanTweenType.easeInQuad);
			LeanTween.scale(geMedalShine, oldScaleMedallaShine, timeAnim).setDelay(timeAnim).setEase(LeanTweenType.easeInQuad);
			StartCoroutine (WaitForClose(3.0f*timeAnim));
		}
	}
	
	IEnumerator WaitForClose( float secs){
		yield return new WaitForSeconds(secs);
		CloseMedals();
	}

	/// <summary>
	/// Resumes music, resets the scales recorded in Start, restores the camera and clears the
	/// cached reference before MenuAlertsUI hides the alert.
	/// </summary>
	void CloseMedals(){
		audioManager.PlayMusica();
		geMedal.transform.localScale = oldgeMedalScale;
		geMedalShine.transform.localScale = oldgeMedalShineScale;
		RestoreCameraMain();
		geAlertMedal = null;
		MenuAlertsUI.getInstance ().HideAlertAchievement ();
	}

	/// <summary>
	/// After CloseMedals the cached field is already null, so only this component's object remains
	/// to destroy.
	/// </summary>
	public void DestroyCustom(){
		Destroy (geAlertMedal);
		Destroy (gameObject);
	}
	
}
