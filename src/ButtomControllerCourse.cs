/*
 * Drives one course button in the course-selection menu: on platforms other than PC, Mac, Linux
 * and WebGL it tracks whether the course's asset bundle is stored locally, downloading, queued or
 * being deleted, and offers download, cancel, delete or open. It does not fetch anything itself:
 * it queues itself through assetsBundleController and asks AssetsBundleManager to download, check
 * or delete. The download side reports back through StarDownload, UpdateStatusDownload and
 * FinishDownload. CheckIfDownloaded turns the flags into one visible child behaviour, so any flag
 * change is followed by a call to it. On the four listed platforms the course is treated as local
 * and a tap loads it at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// The two interfaces let it act as the target of MenuAlertsUI alerts, answered in RequestAlert,
/// and as the object handed to AssetsBundleManager.DownloadGames.
/// </summary>
public class ButtomControllerCourse : MonoBehaviour
,MenuAlertsUIInterface
,AssetsBundleInterface
{
    public MenuUIManager menuUIManager;
    public GameObject uiFrontInvisibleWall;
    
    public AssetsBundleController assetsBundleController;

    [Header ("Parameters")]
	public bool isLocal = false;
    /// <summary>
    /// These flags form the button's state, and CheckIfDownloaded reads them in priority order: a
    /// local course shows deleting before idle before loading, and a non-local one shows
    /// downloading or queued before deleting before not-downloaded.
    /// </summary>
    public bool isDownloading = false;
    public bool isLocalLoading = false;
    public bool isOnQueue = false;
    public bool isDeleting = false;
    /// <summary>
    /// Only ever set to false in this class.
    /// </summary>
    public bool isDestroyed = false;
    
	public int idCourse = 0;
    public GamesManager.Cursos CursoActual = GamesManager.Cursos.Primaria1;
    
    [Header ("GameObject")]
    public GameObject noLocalBehaviour;
    public GameObject downloadingBehaviour;
    public GameObject actualCourseBehaviour;
    public GameObject deletingBehaviour;
    public GameObject initBehaviour;
    
    public GameObject trashIcon;
    public GameObject deleteText;
    public GameObject downloadBar;
    public GameObject loadingBar;
    public GameObject geSoundManagerBackGround;

    public GameObject downloadingWaitText;
    public GameObject spaceSpeed;

    [Header ("TextMesh")]
    public TextMesh downloadingText;
    public TextMesh loadingText;

    /// <summary>
    /// Fraction from 0 to 1 set by UpdateStatusDownload; Update turns it into the download bar's
    /// width.
    /// </summary>
    private float downloadProgress = 0.0f;

    public AudioClip soundFlyShip;

    //Alert Control
    private int alertOperation_Download = 1;
    private int alertOperation_Delete = 0;
    private int alertOperation_Error = 2;
    private int alertOperation_CancelDownload = 3;

    //Delete System
    public float timeToDelete;
    private float timeClick;
    private bool isClicking;

    /// <summary>
    /// Static, so it is shared by every course button; LoadCourse sets it to true when a course
    /// finishes loading.
    /// </summary>
    public static bool isLoaded = false;

    // Callback para las opciones del Alert
    public void RequestAlert (object myobject, int operationAlert, int button)
    {
        if(operationAlert == alertOperation_Delete) //Borrar mundo
        {
            assetsBundleController.canTouch = true;

            if(button == 1)
            {
                DeleteLocalData ();
            }
        }

        if(operationAlert == alertOperation_Error) //Error de conexion
        {
            assetsBundleController.canTouch = true;
        }

        if(operationAlert == alertOperation_Download) //Descargar mundo
        {
            assetsBundleController.canTouch = true;

            if(button == 1)
            {
                EnqueueDownload ();
            }
        }

        if(operationAlert == alertOperation_CancelDownload) //Cancelar Descarga
        {
            if(button == 1)
            {
                CancelDownload ();
            }
        }
    }

    void Start()
    {
        // The sound object is found by name and can be missing, which is why the FX registration
        // is null-checked; several later PlayFX calls use it without a check.
        geSoundManagerBackGround = GameObject.Find ("SoundManagerBackGround");

        if(geSoundManagerBackGround != null)
        {
            geSoundManagerBackGround.GetComponent<AudioManager>().AddFX("FlyShip", soundFlyShip, 1);
        }
        
		// Every platform outside PC, Mac, Linux and WebGL uses downloadable bundles, so all
		// behaviours are hidden until the local state is known.
		if (SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.PC && SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Mac && SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Linux && SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.WebGl) 
		{
			actualCourseBehaviour.SetActive (false);
			downloadingBehaviour.SetActive (false);
			noLocalBehaviour.SetActive (false);
			deletingBehaviour.SetActive (false);
			GetComponent<SpriteRenderer> ().enabled = false;

			CheckIfLocal ();

			if (!isLocal) {
				//Caso que no sea local, pregunto si se esta en el curso actual
				if (PlayerController.getInstance ().dataSystem._enanoActual.Suscription && this.isActualCourseForDownload ()) {

					if (SystemConfig.getInstance ().ModeDebug) {
						Debug.Log ("Confirmando Descarga");
					}

                    if(GamesManager.getInstance().myGameSelect.Configtitle == null)
                    {
                        assetsBundleController.canTouch = false;
                        MenuAlertsUI.getInstance ().ShowAlert2Buttons (LTController.getInstance ().getText ("alertDownloadActualCourse"), LTController.getInstance ().getText ("buttonYes"), LTController.getInstance ().getText ("buttonNo"), this, alertOperation_Download);
                    }
				}
			}

			// Rechecked after the prompt, then the matching behaviour is shown.
			CheckIfLocal ();
            CheckIfDownloaded ();
		} 
		else 
		{
			isLocal = true;
		}
    }
        
    void Update()
    {
        if(SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.PC && SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Mac && SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Linux && SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.WebGl)
        {
     		if(isDownloading || isLocalLoading || isOnQueue)
    		{
    			// Lerps the bar's x scale from 0 to 0.95 with the height fixed at 0.7; for example
    			// a progress of 0.5 gives an x scale of 0.475.
    			downloadBar.transform.localScale = Vector3.Lerp (new Vector3 (0.0f, 0.7f, 0), new Vector3 (0.95f, 0.7f, 0), downloadProgress);
    		}
            
            // Long-press detection: once the press started in OnMouseDown has lasted timeToDelete
            // and the pointer is still over this button's collider, the menu enters deleting mode.
            // The depth of 9 is the distance ScreenToWorldPoint projects to.
            if(isClicking)
            {
                if(assetsBundleController.isDeletingMode == false)
                {
                    Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 9.0f));
                    Vector2 touchPos = new Vector2(mousePos.x, mousePos.y);

                    Collider2D thisCollider = GetComponent<CircleCollider2D>();

                    if(Time.time - timeClick >= timeToDelete)
                    {
                        if(thisCollider == Physics2D.OverlapPoint(touchPos))
                        {
                            assetsBundleController.DeletingMode(true);

                            LeanTween.scale(gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.1f).setDelay(0.1f);
                        }
                    }
                }
            }
        }
    }

    private void CheckIfLocal ()
	{
        // The course id is the only key; the empty string fills the third argument.
        isLocal = AssetsBundleManager.getInstance().CheckIfLocal(ObjectAssetsBundleRequest.TypeDownload.Course, idCourse, string.Empty);
    }

    private void DeleteLocalData ()
    {
        if (SystemConfig.getInstance ().ModeDebug) {
			Debug.Log ("Borrar Assets Bundle: " + idCourse);
		}

        AssetsBundleManager.getInstance().DeleteLocalData(ObjectAssetsBundleRequest.TypeDownload.Course, idCourse, string.Empty);

        // The interface is refreshed a quarter second later rather than at once, so
        // RefreshInterface reads the local state after the delete call has returned.
        Invoke("RefreshInterface", 0.25f);
    }

    /// <summary>
    /// Clears the download and queue flags, leaves deleting mode for the whole menu and rebuilds
    /// the view from the stored state.
    /// </summary>
    private void RefreshInterface ()
    {                
        isLocal = false;
        isOnQueue = false;

        assetsBundleController.DeletingMode(false);

		LeanTween.cancel(downloadingBehaviour);
		isDownloading = false;
        
        CheckIfLocal();

        CheckIfDownloaded();
    }
    
    /// <summary>
    /// Plays the fly-in and then opens the course: 0.5 s plus 2.5 s of waits match the 3 s loading
    /// bar tween. isLocalLoading is set before CheckIfDownloaded so that it shows the travel view,
    /// and cleared before the second call so that the normal view comes back.
    /// </summary>
    IEnumerator LoadCourse ()
    {        
        // Bundles already loaded are released before another course is opened.
        AssetsBundleManager.getInstance().UnloadAssetBundles();

        if (SystemConfig.getInstance ().ModeDebug) {
    		Debug.Log("Cargando AssetBundle desde local: " + this.idCourse);
        }

        this.isLocalLoading = true;

        // The camera moves to just in front of this button while the other planets shrink.
        LeanTween.move(Camera.main.gameObject, transform.position - new Vector3(0, 0.19f, 4), 1.0f).setEase(LeanTweenType.easeInBack);
        assetsBundleController.ScaleDownPlanets();

        spaceSpeed.SetActive(true);
        
        CheckIfDownloaded();
        
        loadingBar.transform.localScale = new Vector3 (0.0f, 0.7f, 0);
        
        LeanTween.scale(loadingBar, new Vector3 (0.95f, 0.7f, 0), 3.0f);

        yield return new WaitForSeconds(0.5f);

        if(geSoundManagerBackGround != null)
        {
            geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX("FlyShip");
        }
        
        yield return new WaitForSeconds(2.5f);

        this.isLocalLoading = false;
        isLoaded = true;
        
        Resources.UnloadUnusedAssets();
        
        CheckIfDownloaded();
        
        // The invisible wall raised before the coroutine started keeps out other taps during the
        // flight and is dropped here.
        uiFrontInvisibleWall.SetActive(false);
        
        OpenCourse ();

        assetsBundleController.ResetScalePlanets();
    }
        
    void OpenCourse ()
    {
        spaceSpeed.SetActive(false);
        
        if(geSoundManagerBackGround != null)
        {
            geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX("Siguiente");
        }

        // The selected course is stored as the integer value of the CursoActual enum, not as
        // idCourse.
        GamesManager.getInstance ().CourseSelect = (int)CursoActual;

        GamesManager.getInstance ().GetGamesSubject ();

        CameraControllerMain.getInstance().OpenCourse();
        
        menuUIManager.UnlockAllButons();

        if(menuUIManager != null)
        {
            menuUIManager.ChangeScreenPlanets();
        }
        
        geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX("Siguiente");
    }
    
    public void StartDeleting()
    {
        if(!isActualCourse())
        {
            isDeleting = true;
            
            // A random delay of up to half a second keeps the buttons from wobbling in step with
            // each other.
            float offset = Random.Range(0.0f, 0.5f);
            
            // A short first tween sets the starting angle, then a ping-pong loop swings between -5
            // and 5 degrees (±4 for the text) and fades the overlay between 0.15 and 0.45 alpha.
            LeanTween.rotateZ(trashIcon, -5.0f, 0.01f);
            LeanTween.rotateZ(trashIcon, 5.0f, 0.3f).setDelay(0.01f + offset).setLoopPingPong();
            LeanTween.rotateZ(deleteText, -4.0f, 0.01f);
            LeanTween.rotateZ(deleteText, 4.0f, 0.2f).setDelay(0.01f + offset).setLoopPingPong();
            LeanTween.alpha(deletingBehaviour, 0.15f, 0.01f);
            LeanTween.alpha(deletingBehaviour, 0.45f, 0.5f).setDelay(0.1f + offset).setLoopPingPong();
            
            CheckIfDownloaded();
        }
        
    }

    public void StopDeleting()
    {
        isDeleting = false;

        // Cancelling the tweens stops the looping wobble and fade begun in StartDeleting.
        LeanTween.cancel(trashIcon);
        LeanTween.cancel(deleteText);
        LeanTween.cancel(deletingBehaviour);
        
        CheckIfDownloaded();
    }

    /// <summary>
    /// Shrinks the button to zero and fades it to 0.3 alpha after a random stagger, unless this
    /// button's own course is loading.
    /// </summary>
    public void ScaleDown()
    {
        if (!isLocalLoading) 
        {
            float offset = Random.Range(0.0f, 0.5f);

            LeanTween.scale (gameObject, new Vector3 (0, 0, 0), 1.0f).setEase (LeanTweenType.easeOutCubic).setDelay (offset);
            LeanTween.alpha (gameObject, 0.3f, 1.0f).setEase (LeanTweenType.easeOutCubic).setDelay (offset);

            if (isActualCourse ()) {
                actualCourseBehaviour.SetActive (false);
            }
        }
    }

    private void StopVibratingDownloadingWaitText()
    {
        downloadingWaitText.transform.localScale = new Vector3(5.0f, 5.0f, 0.0f);
    }
    
    /// <summary>
    /// Makes the visible child behaviour and sprite match the current flags. A non-local course
    /// never shows its sprite unless deleting is set, and then shows it at half alpha. A local
    /// course that is loading goes to initTravel.
    /// </summary>
    void CheckIfDownloaded ()
	{
		if (!isLocal) {

			GetComponent<SpriteRenderer> ().enabled = false;

            if(isDownloading || isOnQueue)
            {
                downloadingBehaviour.SetActive(true);

                if(isDownloading)
                {
                    downloadingText.text = LTController.getInstance ().getText ("asset_bundle_download");
                }
                else
                {
                    downloadingText.text = LTController.getInstance ().getText ("asset_bundle_wait");
                }

                noLocalBehaviour.SetActive(false);
                deletingBehaviour.SetActive(false);
                initBehaviour.SetActive(false);
            }
            else if (isDeleting) 
			{
				// A non-local button in deleting mode stays visible at half alpha but does not
				// show the deleting overlay.
				GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
				GetComponent<SpriteRenderer> ().enabled = true;
                
                noLocalBehaviour.SetActive(false);
                downloadingBehaviour.SetActive(false);
                initBehaviour.SetActive(false);
            }
            else 
			{
                noLocalBehaviour.SetActive(true);
                downloadingBehaviour.SetActive(false);
                deletingBehaviour.SetActive(false);
                initBehaviour.SetActive(false);
			}
		}
        else if (isDeleting) 
		{
            deletingBehaviour.SetActive(true);

            GetComponent<SpriteRenderer> ().enabled = false;
            
            noLocalBehaviour.SetActive(false);
            downloadingBehaviour.SetActive(false);
            initBehaviour.SetActive(false);
        }
        else if (!isLocalLoading) 
		{
			GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1f);

            if(isActualCourse())
            {
                actualCourseBehaviour.SetActive(true);
            }
            
            GetComponent<SpriteRenderer> ().enabled = true;
            
            noLocalBehaviour.SetActive(false);
            downloadingBehaviour.SetActive(false);
            deletingBehaviour.SetActive(false);
            initBehaviour.SetActive(false);
		} 
		else 
		{
            initTravel();
		}
    }
    
    /// <summary>
    /// Shows the travel view with the fly text during LoadCourse.
    /// </summary>
    private void initTravel()
    {
		GetComponent<SpriteRenderer> ().enabled = true; 
		loadingText.text = LTController.getInstance ().getText ("asset_bundle_fly");

        downloadingBehaviour.SetActive(false);
        noLocalBehaviour.SetActive(false);
        deletingBehaviour.SetActive(false);
        initBehaviour.SetActive(true);
    }

    private bool isActualCourseForDownload ()
    {
        return idCourse == PlayerController.getInstance().dataSystem._enanoActual.Course;
    }

    private bool isActualCourse ()
    {
        return false;
    }

    /// <summary>
    /// Marks the button as queued with a reset bar and hands it to assetsBundleController, which
    /// keeps the queue; the download itself starts later through Download.
    /// </summary>
    private void EnqueueDownload ()
    {
        isOnQueue = true;
        downloadProgress = 0.0f;

        assetsBundleController.NewAssetDownload(gameObject);

        CheckIfDownloaded();
    }

    /// <summary>
    /// Passes this button to AssetsBundleManager so progress and completion can be reported to it.
    /// </summary>
    public void Download ()
    {
        AssetsBundleManager.getInstance().DownloadGames(this, ObjectAssetsBundleRequest.TypeDownload.Course, idCourse, string.Empty);
    }

    /// <summary>
    /// Does nothing unless a download is running or queued. It tells AssetsBundleManager to stop,
    /// resets the flags and tells assetsBundleController the slot is free.
    /// </summary>
    private void CancelDownload ()
    {
        if (isDownloading || isOnQueue) 
		{
			if(!isActualCourse())
            {
				if(SystemConfig.getInstance ().ModeDebug)
                {
                    Debug.Log("Cancelando Descarga: " + idCourse);
                }

                AssetsBundleManager.getInstance().CancelDownload(ObjectAssetsBundleRequest.TypeDownload.Course, idCourse, string.Empty);
                
                isLocal = false;
				isOnQueue = false;
                
                LeanTween.cancel(downloadingBehaviour);
		        isDownloading = false;
                
                CheckIfDownloaded();

                assetsBundleController.FinishedAssetDownload();
		    }
        }
    }

	/// <summary>
	/// A release that is not a click still ends the press and restores the scale, so Update stops
	/// checking for a long press.
	/// </summary>
	void OnMouseUp()
	{
		if(isClicking)
		{
			isClicking = false;
			timeClick = Time.time;
			
			LeanTween.scale(gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.1f).setDelay(0.1f);
		}
	}

	/// <summary>
	/// Taps are ignored while an alert is open or touch is locked. On download platforms only a
	/// press shorter than timeToDelete counts; for example with timeToDelete 1.0, a release after
	/// 0.4 s calls Clicked, while one after 1.2 s does not, since Update has already entered
	/// deleting mode.
	/// </summary>
	void OnMouseUpAsButton()
	{
		if(!MenuAlertsUI.getInstance().IsShowAlert() && assetsBundleController.canTouch)
		{
            if (SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.PC && SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Mac && SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Linux && SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.WebGl) 
	        {
				if(isClicking && assetsBundleController.canTouch)
				{
					if (Time.time - timeClick < timeToDelete)
					{
						Clicked ();
					}
					
					isClicking = false;
					timeClick = Time.time;
							
					LeanTween.scale(gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.1f).setDelay(0.1f);
				}
			}
			else
			{
				if (!isLocalLoading) 
		      	{
					geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX("Anterior");
		      		uiFrontInvisibleWall.SetActive(true);
					StartCoroutine (LoadCourse ());
			      		
		      		LeanTween.scale(gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.1f).setDelay(0.1f);
				}
			}
		}
	}

    //This works with AssetsBundle Version
    public void Clicked ()
    {
        // Taps are ignored while help is shown, while a Unity IMGUI control holds the pointer, or
        // while a course is initializing.
        if (!MenuUIManager.showHelp && GUIUtility.hotControl == 0 && !assetsBundleController.isInitializingCourse())
        {
            if (isLocal) 
			{
                if (isDeleting) 
                {
                    if(assetsBundleController.canTouch)
                    {
                        assetsBundleController.canTouch = false;

                        MenuAlertsUI.getInstance().ShowAlert2Buttons(LTController.getInstance ().getText ("alertDeleteCourse"), LTController.getInstance ().getText ("buttonYes"), LTController.getInstance ().getText ("buttonNo"), this, alertOperation_Delete);
                        
                        geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX("Anterior");
                    }
				} 
                else if (isLocalLoading) 
				{
                    geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX("Anterior");
                } 
                else 
				{
                    uiFrontInvisibleWall.SetActive(true);
                    StartCoroutine (LoadCourse ());
                }
			}
			else if (isDeleting) 
			{
                assetsBundleController.DeletingMode(false);
				geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX("Anterior");	
            }
			else if (!isDownloading) 
			{
                geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX("Siguiente");
                
                if(isOnQueue)
                {
                    CancelDownload();
                }
                else
                {
                    if (SystemConfig.getInstance ().ModeDebug) {
    				    Debug.Log ("Confirmando Descarga");
    			    }

                    if(assetsBundleController.canTouch)
                    {
                        assetsBundleController.canTouch = false;
                        MenuAlertsUI.getInstance().ShowAlert2Buttons (LTController.getInstance ().getText ("alertDownloadCourse"), LTController.getInstance ().getText ("buttonYes"), LTController.getInstance ().getText ("buttonNo"), this, alertOperation_Download);
                    }
                }
			} 
			else 
			{
                geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX("Anterior");

                StopVibratingDownloadingWaitText();
                
				if(!isActualCourse())
                {
					if (SystemConfig.getInstance ().ModeDebug) {
    				    Debug.Log ("Cancelando Descarga");
    			    }

					MenuAlertsUI.getInstance ().ShowAlert2Buttons (LTController.getInstance ().getText ("alertCancelDownload"), LTController.getInstance ().getText ("buttonYes"), LTController.getInstance ().getText ("buttonNo"), this, alertOperation_CancelDownload);
				}			
            }
        }
    }

	void OnMouseDown()
	{		
		if(!MenuAlertsUI.getInstance().IsShowAlert())
		{
			// On download platforms the press records its start time for the long-press check in
			// Update and the click check in OnMouseUpAsButton.
			if (SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.PC && SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Mac && SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Linux && SystemConfig.getInstance ().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.WebGl) 
			{
				if (!MenuUIManager.showHelp && GUIUtility.hotControl == 0 && ! assetsBundleController.isInitializingCourse())
				{
					isClicking = true;
					timeClick = Time.time;
					
					LeanTween.scale(gameObject, new Vector3(0.19f, 0.19f, 0.19f), 0.1f).setEase(LeanTweenType.easeOutExpo);
				}
				
				
				if (!MenuUIManager.showHelp && GUIUtility.hotControl == 0  && !assetsBundleController.isInitializingCourse())
				{
					isClicking = true;
					timeClick = Time.time;
					
					LeanTween.scale(gameObject, new Vector3(0.19f, 0.19f, 0.19f), 0.1f).setEase(LeanTweenType.easeOutExpo);
				}
			}
			else
			{
				LeanTween.scale(gameObject, new Vector3(0.19f, 0.19f, 0.19f), 0.1f).setEase(LeanTweenType.easeOutExpo);
			}
		}
	}

    /// <summary>
    /// Called when the queued download really starts: moves the button from queued to downloading
    /// and starts a pulsing fade on the downloading view.
    /// </summary>
    public void StarDownload ()
    {  
        downloadProgress = 0.0f;
        
        isOnQueue = false;
        isDestroyed = false;
        isDownloading = true;
		
		if (this.downloadingBehaviour != null) {
			LeanTween.alpha (this.downloadingBehaviour, 0.25f, 0.01f);
			LeanTween.alpha (this.downloadingBehaviour, 0.35f, 0.75f).setDelay (0.1f).setLoopPingPong ();
		}
		
        CheckIfDownloaded ();
    }
	
    /// <summary>
    /// Only stores the value; Update draws it.
    /// </summary>
    public void UpdateStatusDownload (float progress)
    {
        downloadProgress = progress;
    }
    
    /// <summary>
    /// On error the partly stored data is deleted, touch stays locked until the error alert is
    /// dismissed, and the queue slot is released. With moreDownloads set the button goes back to
    /// queued. Otherwise the course is marked local and the queue slot is released.
    /// </summary>
    public void FinishDownload (bool error, bool moreDownloads)
    {
        if (error) {
            isLocal = false;
            assetsBundleController.canTouch = false;
			
            isDownloading = false;
            isOnQueue = false;
			
            this.DeleteLocalData();
            
            isDestroyed = false;
			
			LeanTween.cancel(downloadingBehaviour);
			
            MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("alertBadAssetBundleErrorInternet"), this, alertOperation_Error, false, string.Empty);
            
            assetsBundleController.FinishedAssetDownload();
        }
        else 
		{

			if (moreDownloads) {
				isOnQueue = true;
			} else {
				
				if (!error) {
				    isLocal = true;
				}

				LeanTween.cancel (this.downloadingBehaviour);
				isDownloading = false;

				isDestroyed = false;

				Resources.UnloadUnusedAssets ();

				CheckIfDownloaded ();

				assetsBundleController.FinishedAssetDownload();
			}
        }
    }
}
