/*
 * Runs the in-play HUD: score, multiplier and question counter, the question text, the lives
 * group, a two-digit countdown and the player's avatar. MenuGames calls ShowPanel when the game
 * screen opens, but not when resuming from pause. ShowPanel resets the lives, question and
 * counter, and records the question panel position that HidePanel later restores. The countdown
 * keeps its value only in the two digit Text fields, so every timer method reads and writes those.
 * Other methods turn HUD positions into world coordinates, to place invisible colliders or to give
 * height limits.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuGamesPanelGame: PanelFragmentManagerMenuGames
{
	#region Enum
	public enum PositionScreen: int
	{
		Custom,
		TopCenter,
		ButtomCenter,
	}
	
	#endregion
   
	#region PanelGame
	[Header("Panel Game")]
    public ProgressBarGame progressBarGame;
    
	#endregion

	#region PanelStatus
	[Header("Panel Status")]
	public Text uiTextScore;
    public Text uiTextBonus;
	public Text uiTextNumberQuestion;
	public Image uiImageUser;
	#endregion

	#region PanelQuestion
	[Header("Panel Question")]
	public GameObject gePanelQuestion;
	public Text uiTextQuestion;
	/// <summary>
	/// Captured in ShowPanel and restored by HidePanel; a HidePanel before any ShowPanel sets the
	/// zero vector.
	/// </summary>
	private Vector3 initPositionQuestion;
	#endregion

	#region PanelLives
	[Header("Panel Lives")]
	public GameObject[] geLives;
	public GameObject geGroupLives;
	#endregion

	#region PanelStatus
	[Header("Panel Counter")]
	public GameObject gePanelCounter;
	public Text uiTextUnid ;
	public Text uiTextTen;
	public float DuracionMovimiento;
	#endregion

	#region Others
	public GameObject uiPauseButton;
    public Color colorNumeros = Color.white;
	private GameObject colliderUnderPoints;
	private GameObject colliderUnderPause;
	#endregion
	
	#region BLock
	public RectTransform rctImagePanelInfo;
	private Transform timeBox;
	
	#endregion

	public override void ShowPanel(){
        initPositionQuestion = gePanelQuestion.GetComponent<RectTransform>().anchoredPosition;
		// Lives are reset to full scale, undoing any scaling applied to them during play.
		foreach( GameObject item in geLives){
			item.transform.localScale = new Vector3(1f,1f,1f);
		}
        
		HidePanelCounter();
		ShowPanelLives();
		ShowPanelQuestion();
		SetTextQuestion(string.Empty);

        //Avatar
		Texture2D texture = UtilsCustom.getInstance().GetAvatarTexture(PlayerController.getInstance().dataSystem._enanoActual);
		// Builds a sprite covering the whole avatar texture with a centred pivot; a new sprite is
		// created every time the panel opens.
		uiImageUser.sprite  = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}

	public override void HidePanel(){
		gePanelQuestion.GetComponent<RectTransform>().anchoredPosition = initPositionQuestion;
	}
	
	/// <summary>
	/// ChangeScreen(GamePausa) calls SetPause(true) again, which is ignored because the state is
	/// already paused.
	/// </summary>
	public void OnClickMenuPause(){
		menuGames.SetPause(true);
		menuGames.ChangeScreen(StatusMenuGames.GamePausa);
	}

	#region Collider
	/// <summary>
	/// Creates the colliders lazily on the first call with true. Later calls only activate or
	/// deactivate the score collider, and the pause-button collider stays as created. A first call
	/// with false creates nothing.
	/// </summary>
	public void SetColliderPoints(bool activate){
		if (SystemConfig.getInstance().ModeDebug)
		{
			Debug.Log("Activando Collider en Panel Game: " + activate);
		}
		if (colliderUnderPoints!= null)
		{
			colliderUnderPoints.SetActive(activate);

		}
		else if (activate)
		{
			colliderUnderPoints = new GameObject();
			colliderUnderPoints.name = "ColliderPanelStatus";
			GameObject geScreen = uiTextScore.transform.parent.gameObject;
						
			// Treats the UI element's transform position as screen coordinates. A depth of minus
			// the camera z lands on the z = 0 plane, e.g. a camera at z = -10 gives depth 10.
			colliderUnderPoints.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(geScreen.transform.position.x,geScreen.transform.position.y,Camera.main.transform.position.z * -1f));
			colliderUnderPoints.transform.localScale = new Vector3(.35f,.4f,.4f);
			// Kinematic, so physics never moves it.
			colliderUnderPoints.AddComponent<Rigidbody2D>().isKinematic = true;
			colliderUnderPoints.AddComponent<SpriteRenderer>().sprite = geScreen.transform.GetChild(0).GetComponent<Image>().sprite;
			// Added after the sprite is assigned so the box sizes itself to the sprite; the
			// renderer is then hidden, leaving only the collider.
			colliderUnderPoints.AddComponent<BoxCollider2D>();


			colliderUnderPoints.GetComponent<SpriteRenderer>().enabled = false;


			colliderUnderPause = new GameObject();
			colliderUnderPause.name = "ColliderButtonPause";
			geScreen = uiPauseButton;
			colliderUnderPause.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(geScreen.transform.position.x,geScreen.transform.position.y,Camera.main.transform.position.z * -1f));
			colliderUnderPause.transform.localScale = new Vector3(.35f,.4f,.4f);
			colliderUnderPause.AddComponent<Rigidbody2D>().isKinematic = true;
			colliderUnderPause.AddComponent<SpriteRenderer>().sprite = geScreen.GetComponent<Image>().sprite;
			colliderUnderPause.AddComponent<CircleCollider2D>();
			colliderUnderPause.GetComponent<SpriteRenderer>().enabled = false;


		}
	}
	#endregion

	#region PanelQuestion
	public void SetTextQuestion(string textAux){
		ShowPanelQuestion();
		// Caps the best-fit font size at 25 each time text is set.
		uiTextQuestion.resizeTextMaxSize = 25;
		uiTextQuestion.text = textAux;
		
	}

	public string GetTextQuestion(){
		return uiTextQuestion.text;
	}

	/// <summary>
	/// Re-enables the panel and every direct child, undoing a partial HidePanelQuestion(false).
	/// </summary>
	public void ShowPanelQuestion(bool showAnimation = true){
		gePanelQuestion.SetActive(true);

		foreach (Transform item in gePanelQuestion.transform) {
			item.gameObject.SetActive(true);

		}
    }

	public void HidePanelQuestion(bool hideAll = true, bool showAnimation= true)
	{

		if (hideAll)
		{
			gePanelQuestion.SetActive(false);
		}
		else
		{
			// Keeps the first child and hides the rest, e.g. children A, B, C leave only A
			// visible.
			int count = 0;
			foreach (Transform item in gePanelQuestion.transform) {
				if(count!=0){
					item.gameObject.SetActive(false);
				}
				count++;
			}			
		}
	}
	#endregion

	#region Panel Lives
	public void ShowPanelLives()
	{
        geGroupLives.SetActive(true);
	}

	public void HidePanelLives()
	{
		if (geGroupLives.activeSelf)
		{
			geGroupLives.SetActive(false);
		}
	}
	#endregion
	
	#region Update Status
	
	/// <summary>
	/// Shows the counter as finished/total, e.g. 3/10, or 3/-- for the level-5 bonus; the
	/// multiplier gets an x prefix, e.g. x2.
	/// </summary>
	public void UpdateStatus( int newNivel, int newMultiplicador, int newScore, int exerciseFinish,int exerciseTotal,bool isIngles=false, bool level5Bonus=false){
        string text = exerciseFinish + "/" + exerciseTotal;
        if (level5Bonus)
        {
            text = exerciseFinish + "/--";
        }
        uiTextNumberQuestion.text = text;
        uiTextBonus.text = "x" + newMultiplicador;
        uiTextScore.text = newScore + "";
	}
	
	#endregion
	
	#region Mouse Events
	public void MouseEnterButtonPause(){
		
	}
	
	public void MouseExitButtonPause(){
		
	}
	#endregion
	
	#region PanelCounter
	public void ShowPanelCounter(){
		gePanelCounter.SetActive(true);
	}

	public void HidePanelCounter(){
		if (gePanelCounter.activeSelf)
		{
			gePanelCounter.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Clamps the start time to 99 and splits it into digits: 30 gives tens 3 and units 0, and 7
	/// gives 0 and 7. It then schedules BajaSegundo by name every second after a one-second delay.
	/// InvokeRepeating does not cancel earlier schedules, so each call adds one.
	/// </summary>
	public void Create(int InitTime = 30)
    {
        if (InitTime > 99) InitTime = 99;
        string aux = InitTime + "";
        if (aux.Length > 1)
        {
            uiTextUnid.text = aux[1].ToString();
            uiTextTen.text = aux[0].ToString();
        }
        else
        {
            uiTextTen.text = "0";
            uiTextUnid.text = aux[0].ToString();
        }
        InvokeRepeating("BajaSegundo", 1, 1);
    }
    
    public int GetActualTime()
    {
        // Rebuilds the number from the two digit texts, e.g. "3" and "0" give 30.
        return int.Parse(uiTextTen.text + uiTextUnid.text);
    }
    
    public void AddTime(int Cuanto)
    {
        int tiempoActual = GetActualTime();
        tiempoActual = tiempoActual + Cuanto;
        // Clamped to the two-digit maximum, e.g. 95 plus 10 shows 99.
        if (tiempoActual > 99) tiempoActual = 99;
        string aux = tiempoActual + "";
        if (aux.Length > 1)
        {
            uiTextUnid.text = aux[1].ToString();
            uiTextTen.text = aux[0].ToString();
        }
        else
        {
            uiTextTen.text = "0";
            uiTextUnid.text = aux[0].ToString();
        }
    }

    public void SetTime(int Cuanto)
    {
        // No clamp here; the digits are the first two characters of the value, so only 0 to 99
        // display as given.
        string aux = Cuanto + "";
        if(aux.Length > 1) {
            uiTextUnid.text = aux[1].ToString();
            uiTextTen.text = aux[0].ToString();
        } else {
            uiTextTen.text = "0";
            uiTextUnid.text = aux[0].ToString();
        }
    }

    /// <summary>
    /// Example: 5 minus 8 shows 00.
    /// </summary>
    public void RemoveTime(int Cuanto)
    {
        int tiempoActual = GetActualTime();
        // Values below zero are clamped to zero.
        tiempoActual = tiempoActual - Cuanto;
        if (tiempoActual < 0) tiempoActual = 0;
        string aux = tiempoActual + "";
        if (aux.Length > 1)
        {
            uiTextUnid.text = aux[1].ToString();
            uiTextTen.text = aux[0].ToString();
        }
        else
        {
            uiTextTen.text = "0";
            uiTextUnid.text = aux[0].ToString();
        }
    }
    #endregion

    #region Getters
    /// <summary>
    /// World y of the progress bar's position, taken as a screen point at the same camera depth
    /// used for the colliders.
    /// </summary>
    public float GetMaxHeightScreenLimitPanelQuestion()
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(progressBarGame.gameObject.transform.position.x, progressBarGame.gameObject.transform.position.y, Camera.main.transform.position.z * -1f)).y;
    }

    /// <summary>
    /// World y of the info panel's lower edge: centre minus half its rect height.
    /// </summary>
    public float GetMaxHeightScreenPanelScore()
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(rctImagePanelInfo.gameObject.transform.position.x, rctImagePanelInfo.gameObject.transform.position.y- rctImagePanelInfo.rect.height*.5f, Camera.main.transform.position.z * -1f)).y;
    }

    /// <summary>
    /// World y of the info panel's upper edge: centre plus half its rect height.
    /// </summary>
    public float GetMinHeightScreenPanelScore()
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(rctImagePanelInfo.gameObject.transform.position.x, rctImagePanelInfo.gameObject.transform.position.y + rctImagePanelInfo.rect.height*.5f, Camera.main.transform.position.z * -1f)).y;
    }
    
    #endregion
}
