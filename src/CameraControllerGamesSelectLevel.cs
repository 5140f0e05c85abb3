/*
 * Drives the level-select camera, the gate animations and a loading overlay. Start takes working
 * copies of the animation arrays, resets the gate flags, places the camera and opens the gates for
 * the levels already reached. It also prepares the overlay text style and rectangles on a
 * 2048x1536 reference canvas. On each OnGUI call the camera either glides toward _otherMarker
 * while fading or snaps to _positionMarkers[_next]. Entering a 2D trigger shows the overlay and
 * starts the coroutine that records analytics and loads the selected game's scene.
 */
using UnityEngine;
using System.Collections;

public class CameraControllerGamesSelectLevel : MonoBehaviour
{
	[Header("GameObjects")]
	public GameObject[] _positionMarkers;
	public GameObject[] imageBlock;
    public GameObject[] imageShop;
	
	[Header("Levels")]
	public  ButtomControllerGamesSelectLevel[] listButtomControllerGamesSelectLevel;
	
	public Transform _otherMarker;
	
	[Header("Animations")] 
	public Animation[] gateLeft;
	public Animation[] gateRight;
	public Animation[] zurcos;

	/// <summary>
	/// Start assigns these from the serialized arrays. Arrays are reference types, so both names
	/// point to the same arrays, and OpenGate plays the animations through these.
	/// </summary>
	public Animation[] _gateLeft;
	public Animation[] _gateRight;
	public Animation[] _zurcos;
	
	[Header("Textures")] 
	public Texture backgroundLoadingGame;
	public Texture progressbarLoadingGameRight;
	public Texture progressbarLoadingGameLeft;
	
	[Header("Parameters")] 
	public float _speed = 1.0f;

	/// <summary>
	/// Reference resolution used by every OnGUI rectangle. ActualizarMatrizReescalado maps it to
	/// the real screen.
	/// </summary>
	public float originalWidth = 2048;
	public float originalHeight = 1536;
	
	/// <summary>
	/// _next is the index into _positionMarkers for the snap, _iMustMove requests that snap, and
	/// _startTime is the base for the glide timing.
	/// </summary>
	private int _next;
	private bool _iMustMove;
	private float _startTime;
	
	/// <summary>
	/// Holds one flag per gate, sized from gateLeft.Length. OpenGate skips a gate whose flag is
	/// already set, so each opening animation plays once.
	/// </summary>
	public bool[] _gateOpen;
	
	private GUIStyle EstiloTextoLoadingGame = new GUIStyle();
	
	private LTRect lRectLoadingGameProgressRight;
	private LTRect lRectLoadingGameProgressLeft;
	
	private float _alphaFadeValue = 0;
	
	public float goDarkSpeed;
	
	private Vector3 scale;

	private bool showLoading;
	
	private void Start () 
	{
		_gateLeft = gateLeft;
		_gateRight = gateRight;
		_zurcos = zurcos;
		_gateOpen = new bool[gateLeft.Length];
		
		for (int i=0;i<_gateOpen.Length;i++)
		{
			_gateOpen[i]=false;
		}
	
		// At _level 5 the camera is queued to snap to the first marker. Otherwise it is placed at
		// a fixed local position.
		if (PlayerController.getInstance().dataSystem._level==5)
		{
			moveToMarker(0);
		}
		else
		{
			Camera.main.transform.localPosition = new Vector3(0,-17.75f,-9);
		}
		
		OpenGatesByLevel();

		//Propiedades de los textos que se muestran en las alertas con aviso de descarga de nivel
		EstiloTextoLoadingGame.fontSize = 70;
		EstiloTextoLoadingGame.font = (Font)Resources.Load ("Fonts/Arial");
		EstiloTextoLoadingGame.normal.textColor = new Color(255,255,255);
		EstiloTextoLoadingGame.wordWrap = true;  
		EstiloTextoLoadingGame.alignment = TextAnchor.MiddleCenter;
		
		// Both rectangles are 700x500 and centred on the reference canvas. With 2048x1536 their
		// origin is (1024-350, 768-200) = (674, 568).
		lRectLoadingGameProgressRight = new LTRect(originalWidth/2-350, originalHeight/2-200, 700, 500);
		lRectLoadingGameProgressLeft = new LTRect(originalWidth/2-350, originalHeight/2-200, 700, 500);
		
		ActualizarMatrizReescalado();
	}

	private void ActualizarMatrizReescalado()
	{
		// Per-axis scale factors. For example, a 1024x768 screen gives (0.5, 0.5, 1).
		float diffWidth = Screen.width / originalWidth;
		float diffHeight = Screen.height / originalHeight;

		scale.x = diffWidth;
		scale.y = diffHeight;
		scale.z = 1;
	}

	private void OnGUI()
	{
        
		if(_otherMarker != null && _iMustMove == false)
		{
			// The lerp starts from the current position, and the fraction is elapsed distance over
			// remaining distance, so the step grows each frame. For example, with _speed 1, 2 s
			// elapsed and 10 units left, the fraction is 0.2 and the camera moves 2 units.
			float distCovered = (Time.time - _startTime) * _speed;
			float fracJourney = distCovered/Vector3.Distance(Camera.main.transform.position, _otherMarker.position); 
			
			Camera.main.transform.position  = Vector3.Lerp (Camera.main.transform.position, _otherMarker.position,fracJourney);
					
			if (Vector3.Distance (Camera.main.transform.position, _otherMarker.position) < 8f)
			{
				// Within 8 units the alpha rises by deltaTime/goDarkSpeed on each GUI call. The
				// clamp limits each increment, not the running total.
				_alphaFadeValue += Mathf.Clamp01(Time.deltaTime/goDarkSpeed);
				GUI.color = new Color(0,0,0,_alphaFadeValue);
			}
			
			// Under 1 unit the glide ends: the fade resets, the marker clears and _iMustMove is
			// set, so the block below snaps to _positionMarkers[_next] in the same call.
			if (Vector3.Distance (Camera.main.transform.position, _otherMarker.position) < 1f)
			{
				_alphaFadeValue = 0;
				_otherMarker = null;
				_iMustMove = true;
				_startTime = Time.time;
			}

		}
		
		// The snap runs only while no glide is active. moveToMarker sets the flag directly only
		// when _otherMarker is null.
		if(_iMustMove == true && _otherMarker == null)
		{
			Camera.main.transform.position = _positionMarkers[_next].transform.position;
			_iMustMove=false;
		}

		if (showLoading)
		{
			// Saves the GUI matrix so the scaling applies only to the overlay and is restored
			// after drawing.
			Matrix4x4 ____mat = GUI.matrix;

			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
			GUI.depth = -10;
			GUI.DrawTexture(new Rect(0f, 0f, originalWidth, originalHeight), backgroundLoadingGame, ScaleMode.StretchToFill);

			GUI.Label(new Rect(originalWidth*0.5f - 350,originalHeight*0.5f-100,700,80),LTController.getInstance().getText("alertLoadingGame"),EstiloTextoLoadingGame);

			GUI.DrawTexture(lRectLoadingGameProgressRight.rect, progressbarLoadingGameRight, ScaleMode.ScaleToFit);
			GUI.DrawTexture(lRectLoadingGameProgressLeft.rect, progressbarLoadingGameLeft, ScaleMode.ScaleToFit);

			GUI.matrix = ____mat;

		}       
	}
	
	public void moveToMarker(int pos)
	{ 
		// During a glide the snap is deferred. The end of the glide sets _iMustMove, and the snap
		// then uses this _next.
		_next = pos;
		_startTime = Time.time;

		if (_otherMarker == null)
		{
			_iMustMove = true;
		}
	}
	
	private void OpenGate(int gate)
	{
		// Gate indices outside the range and gates that are already open are ignored.
		if (gate < _gateOpen.Length && gate >= 0 && _gateOpen[gate] == false)
		{
			// Gate 0 plays no energy clip. Gate 2, for example, plays "Energia2".
			if (gate != 0)
			{
				_zurcos[gate].Play("Energia"+gate);
			}
			

			// Outside developer-levels mode on non-desktop builds, gates above 0 stay shut in two
			// cases: GamesPPD with both purchase checks false, or GameCenter with no subscription.
			// The early return leaves the flag false, so a later call can still open the gate.
			if (!SystemConfig.getInstance().ModeDeveloperLevels)
			{
				if (SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.PC && SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Mac && SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Linux)
				{
					//Si es de pago 1er nivel
					if (gate > 0 && SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GamesPPD && !StoreController.getInstance().CheckIsPurchasePPD(false) && !StoreController.getInstance().CheckIsPurchasePPD(true))
					{
						//No abrir compuerta porque es versión de pago
						return;
					}

					//Si SG y no es premium
					if (gate > 0 && SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter && !PlayerController.getInstance().dataSystem._enanoActual.Suscription)
					{
						//No abrir compuerta porque es versión de suscripción
						return;
					}
				}
			}


			_gateOpen[gate]=true;
			// Clip names are one-based, so gate 0 plays "Abrir Compuerta1 Der" and "Abrir
			// Compuerta1 Izq".
			_gateRight[gate].Play("Abrir Compuerta"+(gate+1)+" Der");
			_gateLeft[gate].Play("Abrir Compuerta"+(gate+1)+" Izq");
		}

	}
	
	public void OpenGatesByLevel()
	{
		if (PlayerController.getInstance().dataSystem != null)
		{
			// Shop icons appear only in GamesPPD on non-desktop builds outside developer mode.
			// They are shown when _level is above 1 and neither purchase check is true, and hidden
			// otherwise.
			if (!SystemConfig.getInstance().ModeDeveloperLevels && SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GamesPPD && SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.PC && SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Mac && SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Linux)
			{
				//Si es el primero, no mostrar Lock
				if (PlayerController.getInstance().dataSystem._level > 1 && !StoreController.getInstance().CheckIsPurchasePPD(false) && !StoreController.getInstance().CheckIsPurchasePPD(true))
				{
					ShowIconsShop();
				}
				else
				{
					HideIconsShop();
				}
			}

			// Visits gates 0 to _level-1; for example, _level 3 tries gates 0, 1 and 2. The same
			// restriction as in OpenGate returns at the first locked gate above 0, which skips the
			// later gates and their fades.
			for (int i = 0; i < PlayerController.getInstance().dataSystem._level; i++)
			{
				OpenGate(i);

				if (!SystemConfig.getInstance().ModeDeveloperLevels)
				{

					if (SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.PC && SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Mac && SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Linux)
					{
						//Si es de pago 1er nivel
						if (i > 0 && SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GamesPPD && !StoreController.getInstance().CheckIsPurchasePPD(false) && !StoreController.getInstance().CheckIsPurchasePPD(true))
						{
							//No abrir compuerta porque es versión de pago
							return;
						}

						//Si SG y no es premium
						if (i > 0 && SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter && !PlayerController.getInstance().dataSystem._enanoActual.Suscription)
						{
							//No abrir compuerta porque es versión de suscripción
							return;
						}
					}
				}

				// Only the first four levels fade their imageBlock. The delays of 0, 0.5, 1.5 and
				// 2.5 s stagger them, and each completed fade passes the matching button to
				// FinishAnimation.
				if (i == 0)
				{
					LeanTween.alpha(imageBlock[i], 0, 0.1f).setEase(LeanTweenType.easeOutExpo).setOnComplete(FinishAnimation).setOnCompleteParam(listButtomControllerGamesSelectLevel[i]);
				}else if (i==1)
				{
					LeanTween.alpha(imageBlock[i], 0, 0.5f).setDelay(0.5f).setEase(LeanTweenType.easeOutExpo).setOnComplete(FinishAnimation).setOnCompleteParam(listButtomControllerGamesSelectLevel[i]);
				}else if (i==2)
				{
					LeanTween.alpha(imageBlock[i], 0, 0.5f).setDelay(1.5f).setEase(LeanTweenType.easeOutExpo).setOnComplete(FinishAnimation).setOnCompleteParam(listButtomControllerGamesSelectLevel[i]);
				}else if (i==3)
				{
					LeanTween.alpha(imageBlock[i], 0, 0.5f).setDelay(2.5f).setEase(LeanTweenType.easeOutExpo).setOnComplete(FinishAnimation).setOnCompleteParam(listButtomControllerGamesSelectLevel[i]);
				}
			}
		}
		else
		{
			Debug.Log("NULL");
		}
		
	}

	void FinishAnimation(object go)
	{
		// The parameter is the button given through setOnCompleteParam. The cast expects that
		// type.
		ButtomControllerGamesSelectLevel b = (ButtomControllerGamesSelectLevel)go;
		b.finishAnimation = true;
	}

    /// <summary>
    /// Fades imageBlock[1] out and imageShop[0] in, and HideIconsShop reverses this. Both methods
    /// use fixed indices, so imageBlock needs at least two entries and imageShop at least one.
    /// </summary>
    private void ShowIconsShop()
    {
        LeanTween.alpha(imageBlock[1], 0, 0.1f).setEase(LeanTweenType.easeOutExpo);
        LeanTween.alpha(imageShop[0], 1, 0.5f).setEase(LeanTweenType.easeOutExpo);
    }

    private void HideIconsShop()
    {
        LeanTween.alpha(imageBlock[1], 1, 0.1f).setEase(LeanTweenType.easeOutExpo);
        LeanTween.alpha(imageShop[0], 0, 0.1f).setEase(LeanTweenType.easeOutExpo);
    }
	
	public void SetSpeed(float s)
	{
		_speed = s;
	}
	
	public void SetOtherMarker(Transform t)
	{
		// A non-null marker starts a glide on the next OnGUI call while _iMustMove is false.
		_otherMarker = t;
	}

	/// <summary>
	/// Any 2D collider entering the trigger starts loading. The two progress images pulse their
	/// alpha in ping-pong, and the left one starts 1 s later.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other) 
	{
		//Load level
		showLoading = true;
		LeanTween.alpha(lRectLoadingGameProgressRight, 0, 1).setLoopPingPong();
		LeanTween.alpha(lRectLoadingGameProgressLeft, 0, 1).setLoopPingPong().setDelay(1f);

		StartCoroutine(WaitForStartGame(0));
	}

	IEnumerator WaitForStartGame(float sec)
	{
		yield return new WaitForSeconds(sec);
		if (SystemConfig.getInstance().ModeDebug)
		{
			Debug.Log("Cargando escena "+GamesManager.getInstance().myGameSelect.Configscenegame);
		}

		GoogleAnalytics.getInstance().analytics.TrackSession(true);

		// The event action depends on whether the current battle has been accepted. The event
		// value is _levelActualPlay, and the session calls wrap the event.
		if (PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle.statusBattle == ObjectBattle.StatusBattle.BattleAccepted)
		{
			GoogleAnalytics.getInstance().analytics.TrackEvent(GoogleAnalytics.getInstance().GetCategory(), GamesManager.getInstance().myGameSelect.Nombre, "Start-Challenge", PlayerController.getInstance().dataSystem._levelActualPlay);
		}
		else
		{
			GoogleAnalytics.getInstance().analytics.TrackEvent(GoogleAnalytics.getInstance().GetCategory(), GamesManager.getInstance().myGameSelect.Nombre, "Start-SinglePlayer", PlayerController.getInstance().dataSystem._levelActualPlay);

		}

		GoogleAnalytics.getInstance().analytics.TrackSession(false);

		// Loads the scene named by the selected game's Configscenegame.
		SceneLoadController.getInstance().StartLoading(GamesManager.getInstance().myGameSelect.Configscenegame, true);
	}
}
