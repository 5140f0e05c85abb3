/*
 * Shows the solution hint for the level just played, then hands over to the end-game screen. Awake
 * copies the per-level flags, messages and images from the scene's MenuSolutionsController.
 * ShowPanel reads the active level index 0 to 4, which selects the level 1 to 5 fields. It then
 * either calls MenuGames.ChangeScreen(EndGame) at once, or fills the view with an image or message
 * and plays the Open animation. OnClickSolutions moves on to the end screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MenuGamesPanelSolutions : PanelFragmentManagerMenuGames
{
    [Header("Variables NO TOCAR - Se autorellena desde - MenuSolutionscontroller")]
    public bool noSolutions;
    public bool englishLanguage;
    public bool showSolutionsLevel1;
    public bool showSolutionsLevel2;
    public bool showSolutionsLevel3;
    public bool showSolutionsLevel4;
    public bool showSolutionsLevel5;
    public string messagelevel1 = string.Empty ;
    public string messagelevel2 = string.Empty ;
    public string messagelevel3 = string.Empty ;
    public string messagelevel4 = string.Empty ;
    public string messagelevel5 = string.Empty;
    public Texture2D helpImagelevel1;
    public Texture2D helpImagelevel2;
    public Texture2D helpImagelevel3;
    public Texture2D helpImagelevel4;
    public Texture2D helpImagelevel5;
    public int _levelSolution;
    /// <summary>
    /// Only ever set to true by ShowPanel and never cleared on this instance.
    /// </summary>
    bool exitsolution = false;

    [Header("Panel Solutions")]
	public  Text uiTextTitle;
	public Text uiTouchText;
	public Text uiTextDescription;
	public Image uiImageSolutions;
    
	public Sprite[] listBitSprites;
	public Image spriteBit;

    private void Awake()
    {
        // Takes the first MenuSolutionsController found in the scene. The values are copied once,
        // so later changes to that controller are not seen here.
        MenuSolutionsController msc =  FindObjectOfType<MenuSolutionsController>();

        noSolutions = msc.noSolutions;
        englishLanguage = msc.englishLanguage;
        showSolutionsLevel1 = msc.showSolutionsLevel1;
        showSolutionsLevel2 = msc.showSolutionsLevel2;
        showSolutionsLevel3 = msc.showSolutionsLevel3;
        showSolutionsLevel4 = msc.showSolutionsLevel4;
        showSolutionsLevel5 = msc.showSolutionsLevel5;
        messagelevel1 = msc.messagelevel1;
        messagelevel2 = msc.messagelevel2;
        messagelevel3 = msc.messagelevel3;
        messagelevel4 = msc.messagelevel4;
        messagelevel5 = msc.messagelevel5;
        helpImagelevel1 = msc.helpImagelevel1;
        helpImagelevel2 = msc.helpImagelevel2;
        helpImagelevel3 = msc.helpImagelevel3;
        helpImagelevel4 = msc.helpImagelevel4;
        helpImagelevel5 = msc.helpImagelevel5;
    }

    private AudioManager audioManager;
	public override void ShowPanel() {

        // The audio manager is looked up by name on each show; if it is absent, no sound plays
        // here or in OnClickSolutions.
        GameObject geAudioManager = GameObject.Find("_AudioManager");
        if (geAudioManager != null)
        {
            audioManager = geAudioManager.GetComponent<AudioManager>();
        }
        if (audioManager != null)
        {
            audioManager.PlayFX("Siguiente");
        }
        // For non-Spanish system languages the end panel is requested here, and the checks below
        // are skipped.
        if (Application.systemLanguage != SystemLanguage.Spanish)
        {
            menuGames.ChangeScreen(StatusMenuGames.EndGame);
            return;
        }

        //Controlo el level en el que estoy antes de levantar Fragmento, y si no tiene que mostrar ayudas, paso directamente al Panel de fin de juego
        _levelSolution = GameController.getInstance().GetLevelActive();
        // Index 0 maps to level 1's flag, e.g. active level 2 checks showSolutionsLevel3. Indices
        // outside 0 to 4 set nothing, so the view is shown unless noSolutions is set.
        switch (_levelSolution)
        {
            case 0: 
                if (!showSolutionsLevel1)
                {
                    exitsolution = true;
                }
                break;
            case 1: 
                if (!showSolutionsLevel2)
                {
                    exitsolution = true;
                }
                break;
            case 2: 
                if (!showSolutionsLevel3)
                {
                    exitsolution = true;
                }
                break;
            case 3: 
                if (!showSolutionsLevel4)
                {
                    exitsolution = true;
                }
                break;
            case 4: 
                if (!showSolutionsLevel5)
                {
                    exitsolution = true;
                }
                break;
        }

        if (noSolutions || exitsolution)
        {
            menuGames.ChangeScreen(StatusMenuGames.EndGame);
        }
        else
        {
            LoadView();
        }
    }

    public void OnClickSolutions()
    {
        if (audioManager != null)
        {
            audioManager.PlayFX("Siguiente");
        }
        menuGames.ChangeScreen(StatusMenuGames.EndGame);
    }

    /// <summary>
    /// An image, when present, replaces the description text; with no image the level's message is
    /// shown. A random bit sprite is also picked, so listBitSprites must not be empty.
    /// </summary>
    private void LoadView()
    {
        Texture2D image = GetImage();
        if (uiTextTitle != null)
        {
			uiTextTitle.text = GetText(true);
        }
        if (image == null)
        {
            uiImageSolutions.gameObject.SetActive(false);
            uiTextDescription.gameObject.SetActive(true);
            uiTextDescription.text = GetText(false);
        }
        else
        {
            uiImageSolutions.gameObject.SetActive(true);
			uiImageSolutions.sprite = Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f));
            uiTextDescription.gameObject.SetActive(false);
        }

		//Random
		spriteBit.sprite = listBitSprites[(UnityEngine.Random.Range(0,listBitSprites.Length))];
		// The close hint label is chosen by the copied language flag.
		if(!englishLanguage){
			uiTouchText.text = LTController.getInstance().getText("LabelCloseSolutions");
		}
		else
		{
			uiTouchText.text = LTController.getInstance().getText("LabelCloseSolutionsIngles");
		}
		uiTextTitle.text = GetText(true);
        // Requires an Animator on this object; the Open trigger starts the panel animation.
        base.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// With true it returns the localized title label for the language flag; with false it returns
    /// the message for _levelSolution, or an empty string outside 0 to 4.
    /// </summary>
    string GetText(bool image)
    {
        string text = string.Empty;
        if (image)
        {
            if(!englishLanguage){
                return LTController.getInstance().getText("LabelRememberSolutions");
            }else{
                return LTController.getInstance().getText("LabelRememberSolutionsIngles");
            }
        }
        else
        {
            switch (_levelSolution)
            {
                case 0: 
                    text = messagelevel1;
                    break;
                case 1: 
                   text = messagelevel2;
                    break;
                case 2: 
                    text = messagelevel3;
                    break;
                case 3: 
                    text = messagelevel4;
                    break;
                case 4: 
                    text = messagelevel5; 
                    break;
            }
        }
        return text;
    }

    /// <summary>
    /// Returns the help image for _levelSolution, or null outside 0 to 4 or when none is assigned,
    /// which LoadView treats as text-only.
    /// </summary>
    Texture2D GetImage()
    {
        Texture2D res = null;
        switch (_levelSolution)
        {
            case 0: 
                res = helpImagelevel1;
                break;
            case 1: 
                res = helpImagelevel2;
                break;
            case 2: 
                res = helpImagelevel3;
                break;
            case 3: 
                res =  helpImagelevel4;
                break;
            case 4: 
                res = helpImagelevel5;
                break;
        }

        return res;
    }
}
