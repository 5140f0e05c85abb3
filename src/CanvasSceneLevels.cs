/*
 * Drives the level-selection screen: it lays out the header, medal counters, sound and music
 * toggles, the play-mode panel, the friend-challenge list and, in Freemium builds, the language
 * picker. Awake and Start configure the screen from SystemConfig's compile mode, the subscription
 * flag and whether ads are shown. A level button calls OnClickPlayGame, which either opens the
 * mode panel or plays at once. Network and alert replies come back through the interface callbacks
 * Request, RequestAlert, FinishLoadLT and FinishLoadJugadasLevels. State carried between those
 * calls is kept in fields: the chosen level button, the selected friend and the pending language
 * iso.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class CanvasSceneLevels : MonoBehaviour, MenuAlertsUIInterface, JugadasLevelsGeneralInterface, LTInterface, WebServiceInterface
{
	public Text titleDifficulty;
	public Text titleDifficultyFreemium;
	public Button[] difficultyButtons;

    public ButtonShopControllerSceneLevel buttonShopControllerSceneLevel;

	[Header("Juego Seleccionado")]
	public Image geLogoGame;
	public GameObject geMedalGold;
	public GameObject geMedalSilver;
	public GameObject geMedalBronze;
	public Image geLogoAsignatura;
	public Text geTitleGame;
    /// <summary>
    /// Vertical amount added to the title's world position when ads are shown, before the banner
    /// offset is applied.
    /// </summary>
    public float factorDistanceNameFreemium;
	public Sprite[] spriteListLogosAsignatura;
	public Sprite[] spriteListLogosPlanetas;
	public GameObject geBit;
	public GameObject geBitSpeak;

	[Header("Sprites Sound And Music")]
	public Sprite sprtButtonSoundOn;
	public Sprite sprtButtonSoundOff;
	public Sprite sprtButtonMusicOn;
	public Sprite sprtButtonMusicOff;
    public AudioClip musicaGalacticaFreemium;

	[Header("Panel Main")]
	public GameObject gePanelUI;
	public Image buttonImageSound;
	public Image buttonImageMusic;
	public GameObject gePanelMedals;
    public Image panelBottomSpriteRenderer;
    public Sprite bottomFreemium;
    public Sprite bottomGameCenter;

	[Header("Panel Mode Game")]
	public GameObject gePanelModeGame;
	public GameObject geLabelActualLevel;
	public float initDistanceTitleLevel;

	[Header("Panel Friends Challenger")]
	public GameObject gePanelFirendsModeChallenge;
	public ListViewController listViewFriendsChallenge;
	public GameObject geNoFriendsChallenge;
	public GameObject geLoadingFriendsChallenge;
	public GameObject geInnerFriendsPanelChallenge;

	public bool directToPlay;


	public AudioManager audioManager;

	/// <summary>
	/// Level button last passed to OnClickPlayGame; the play paths later call PlayGame on it, and
	/// each of them skips the call while it is still null.
	/// </summary>
	private ButtomControllerGamesSelectLevel buttomControllerGamesSelectLevel;

	/// <summary>
	/// Holds the friends from the last successful friends reply, in the same order as the list view
	/// items, so a selected index maps straight to an entry here.
	/// </summary>
	private List<Enano> myListFriendsChallenge = new List<Enano>();
	/// <summary>
	/// Friend picked in the challenge list; RequestAlert uses it as the rival once the confirmation
	/// alert is answered.
	/// </summary>
	private Enano enanoModeChallengeSelect;

	/// <summary>
	/// Tag passed with the challenge confirmation alert so RequestAlert can tell its reply apart
	/// from other alerts.
	/// </summary>
	private int alertOperation_SendBattle = 1;

	public RectTransform rctPanelSuperior;
	public RectTransform rctLabel;

	[Header("Panel Language")]
	public GameObject geButtonLanguage;
	public GameObject gePanelLanguage;
	public Text      uiTextLanguage;
	public GameObject prefabLanguageButton;
	public Transform contentLanguageButtons;
	public Sprite    sprtButtonOnLanguage;
	public Sprite    sprtButtonOffLanguage;
	public GameObject gePanelLoadingLanguage;

	[Header("Panel Info")]
	public GameObject gePanelInfo;
	public GameObject geButtonInfo;

	/// <summary>
	/// Iso code chosen in OnClickChangeLanguage, kept until FinishLoadLT leads into
	/// ConfirmChangeLanguage.
	/// </summary>
	private string preselectedLanguage = string.Empty;

    void Awake()
    {
        // When FeaturesController reports UnlockedAllLevels, the player's stored level is forced
        // to 5 before any UI reads it.
        if (FeaturesController.Instance != null && FeaturesController.Instance.UnlockedAllLevels)
        {
            PlayerController.getInstance().dataSystem._level = 5;
        }

        // Only Freemium builds show the language and info buttons; every other mode hides them and
        // uses the GameCenter bottom sprite.
        if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.Freemium)
		{
			geButtonLanguage.SetActive (true);
			geButtonInfo.SetActive (true);
            panelBottomSpriteRenderer.sprite = bottomFreemium;
		}
		else
		{
			geButtonLanguage.SetActive (false);
			geButtonInfo.SetActive (false);
            panelBottomSpriteRenderer.sprite = bottomGameCenter;
		}

	}
    void Start()
    {
        // The background audio manager is looked up by object name; if it is absent, audioManager
        // stays as assigned and each later use is guarded by a null check.
        GameObject goSoundManager = GameObject.Find("SoundManagerBackGround");
        if (goSoundManager != null)
        {
            audioManager = goSoundManager.GetComponent<AudioManager>();
        }

        if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.Freemium)
        {
            if (audioManager != null)
            {
                audioManager.AddMusica(musicaGalacticaFreemium);
            }
        }


        if (audioManager != null)
        {
            // Music state follows the saved MusicaActiva flag rather than whatever the manager was
            // doing when the scene loaded.
            if (SystemConfig.getInstance().MusicaActiva)
            {
                audioManager.ForcePlayMusica();
            }
            else
            {
                audioManager.PauseMusica();
            }
        }

        // Selecting a friend clears every highlight, lights the chosen row's first child image,
        // records the friend and asks for confirmation with the name in bold lime; the answer
        // arrives in RequestAlert with alertOperation_SendBattle.
        listViewFriendsChallenge.OnSelectionChanged += index =>
													  {
			RefreshViewItemsFriendsChallenge ();
			listViewFriendsChallenge.GetListItems ()[index].gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
			enanoModeChallengeSelect = myListFriendsChallenge[index];
			MenuAlertsUI.getInstance().ShowAlert2Buttons(LTController.getInstance().getText("labelChallengeModeGameConfirm").Replace("$_User","<b><color=lime>"+enanoModeChallengeSelect.FirstName+"</color></b>"),LTController.getInstance().getText("buttonYes"), LTController.getInstance().getText("buttonNo"), this,alertOperation_SendBattle,null);
		};

        SetGameLogo();

        // The child's messages are listed; Request shows each unread one.
        if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter)
        {
            WebServiceController.getInstance().GetListMessages(PlayerController.getInstance().dataSystem._enanoActual.Id, this);
        }

        Transform contentTitle = geTitleGame.transform.parent;
        Vector2 offsetMaxTitle = contentTitle.GetComponent<RectTransform>().offsetMax;

        // Both branches lower offsetMin and offsetMax by the same amount, which moves the title
        // box down without resizing it.
        float factorBanner;
        if (SystemConfig.getInstance().ShowAds())
        {
            RectTransform rctTitle = geTitleGame.GetComponent<RectTransform>();
            rctTitle.position = rctTitle.position + new Vector3(0, factorDistanceNameFreemium);

            factorBanner = GoogleMobileAdsCustom.getInstance().GetHeightSmartBanner();
            // Converts the banner height from pixels into units of a 600-high canvas; for example,
            // a 100 px banner on a 1200 px screen gives 600 * 100 / 1200 = 50.
            factorBanner = 600f * factorBanner / Screen.height;
            contentTitle.GetComponent<RectTransform> ().offsetMin = contentTitle.GetComponent<RectTransform> ().offsetMin - new Vector2 (0, factorBanner);
			contentTitle.GetComponent<RectTransform> ().offsetMax = contentTitle.GetComponent<RectTransform> ().offsetMax - new Vector2 (0, factorBanner);
		}
		else
		{
            Debug.Log("PO3 ");
            if (UtilsCustom.getInstance().IsSquaredScreen())
            {
                // Without ads the title box is lowered by 30 on squared screens and by 5 on all
                // other screens.
                factorBanner = 30f;
            }
            else
            {
                factorBanner = 5f;
            }

			contentTitle.GetComponent<RectTransform> ().offsetMin = contentTitle.GetComponent<RectTransform> ().offsetMin - new Vector2 (0, factorBanner);
			contentTitle.GetComponent<RectTransform> ().offsetMax = contentTitle.GetComponent<RectTransform> ().offsetMax - new Vector2 (0, factorBanner);
		}

		// Medals, subject logo, title and mascot animation are set up only for subscribed players.
		if (PlayerController.getInstance().dataSystem._enanoActual.Suscription)
		{
			InitData();
		}
		// The first difficulty button is applied as the default, so a difficulty is written into
		// the selected game even before the player taps one.
		SetDifficulty(difficultyButtons[0].gameObject);


		// Starts from the label parent's current top anchor. With ads it becomes 1.025 on squared
		// screens and 1.05 on others; without ads only squared screens change it to 1.05.
		float anchorAux = rctLabel.parent.GetComponent<RectTransform> ().anchorMax.y;

		if (SystemConfig.getInstance ().ShowAds ()) {
            if (UtilsCustom.getInstance().IsSquaredScreen())
            {
                anchorAux = 1.025f;
            }
            else
            {
			    anchorAux = 1.05f;
            }
		} else {
            if (UtilsCustom.getInstance().IsSquaredScreen())
            {
                anchorAux = 1.05f;
            }
		}

		// Setting anchorMin and anchorMax to the same y pins the label parent to one horizontal
		// line while it spans the full width.
		rctLabel.parent.GetComponent<RectTransform> ().anchorMax = new Vector2 (1f, anchorAux);
		rctLabel.parent.GetComponent<RectTransform> ().anchorMin = new Vector2 (0f, anchorAux);


		if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.Freemium)
		{
			// One button is built per entry in listLanguages. Scale is reset after reparenting
			// because assigning transform.parent keeps the world transform, which can leave a
			// changed local scale.
			foreach(var item in LTController.getInstance().listLanguages)
			{
				GameObject goLanguageButton = GameObject.Instantiate (prefabLanguageButton);
				goLanguageButton.transform.parent = contentLanguageButtons;
				goLanguageButton.transform.localScale = Vector3.one;

				goLanguageButton.GetComponent<LanguageButtonSelector> ().nameLanguage = item.Value.name;
				goLanguageButton.transform.GetChild (1).GetComponent<Text> ().text = item.Value.name;

				goLanguageButton.GetComponent<LanguageButtonSelector> ().idLanguage = item.Value.order;
				goLanguageButton.GetComponent<LanguageButtonSelector> ().iso = item.Value.iso;
				goLanguageButton.GetComponent<LanguageButtonSelector> ().controller = this.gameObject;

			}

			// Marks the button of the current language and hides the loading alert.
			RefershButtonLanguage ();
		}
    }

    /// <summary>
    /// Copies the difficulty value from the tapped button's DifficultyParamsSceneLevels into the
    /// selected game. It then tints the mode-specific title with the button's colour and writes a
    /// white localized prefix followed by the button's localized label.
    /// </summary>
    public void SetDifficulty(GameObject button)
    {
        float tmp = button.GetComponent<DifficultyParamsSceneLevels>().difficulty;
        GamesManager.getInstance().myGameSelect.ConfiggameDifficulty = tmp;

        Color color = button.GetComponent<Image>().color;

		Text titleDiff;

		if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter) {
			titleDiff = titleDifficulty;
		}
		else
		{
			titleDiff = titleDifficultyFreemium;
		}

        titleDiff.color = color;
		titleDiff.text = "<color=white>"+LTController.getInstance().getText("sceneLevelsTitleChooseTitle")+": </color>" +
		LTController.getInstance().getText(button.transform.GetChild(0).GetComponent<TextLanguage>().keyText);
    }

    /// <summary>
    /// Freemium builds load IconFreemium and every other mode loads Iconourl from Resources. If no
    /// texture is found, the current logo sprite is kept.
    /// </summary>
    private void SetGameLogo()
    {
		Texture2D txLogo;

		if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.Freemium)
		{
			txLogo = Resources.Load<Texture2D> (GamesManager.getInstance ().myGameSelect.IconFreemium);
		}
		else
		{
			txLogo = Resources.Load<Texture2D> (GamesManager.getInstance ().myGameSelect.Iconourl);
		}
			
        if (txLogo != null)
        {
            // The sprite covers the whole texture and has a centred pivot.
            geLogoGame.sprite = Sprite.Create(txLogo, new Rect(0f, 0f, txLogo.width, txLogo.height), new Vector2(0.5f, 0.5f));
        }
       
    }

    /// <summary>
    /// Counts medals over the first four entries of MyListTypeStars, where a higher tier also
    /// counts toward every lower one. For example, stars [3,2,1,0] give gold 1, silver 2 and bronze
    /// 3. It then animates the counters, the subject badge, the title and the mascot.
    /// </summary>
    private void InitData()
    {
        int goldMedals = 0;
        int silverMedals = 0;
        int bronzeMedals = 0;


        // Each tier's tally stays within 0 to 4 because one entry adds at most one to each tier.
        for (int i = 0; i < 4; ++i)
        {
            if (GamesManager.getInstance().myGameSelect.MyListTypeStars != null && GamesManager.getInstance().myGameSelect.MyListTypeStars.Count > 0)
                {
                    if (GamesManager.getInstance().myGameSelect.MyListTypeStars[i] >= 3)
                    {
                        goldMedals++;
                        silverMedals++;
                        bronzeMedals++;
                    }

                    if (GamesManager.getInstance().myGameSelect.MyListTypeStars[i] == 2)
                    {
                        silverMedals++;
                        bronzeMedals++;
                    }

                    if (GamesManager.getInstance().myGameSelect.MyListTypeStars[i] == 1)
                    {
                        bronzeMedals++;
                    }
                }           
        }


        // Counters start at zero scale. Those below 4 pop in after a delay: bronze at 1 s, silver
        // at 2 s and gold at 3 s, so they appear in rising order.
        geMedalGold.transform.GetChild(0).GetComponent<Text>().text = goldMedals + " / 4";
        geMedalGold.transform.GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
        if (goldMedals < 4)
        {
            LeanTween.scale(geMedalGold.transform.GetChild(0).GetComponent<RectTransform>(), new Vector3(1, 1, 1), 0.6f).setEase(LeanTweenType.easeOutBack).setDelay(3.0f);
        }
        geMedalGold.transform.GetChild(1).GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);


        geMedalSilver.transform.GetChild(0).GetComponent<Text>().text = silverMedals + " / 4";
        geMedalSilver.transform.GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
        if (silverMedals < 4)
        {
            LeanTween.scale(geMedalSilver.transform.GetChild(0).GetComponent<RectTransform>(), new Vector3(1, 1, 1), 0.6f).setEase(LeanTweenType.easeOutBack).setDelay(2.0f);
        }
        geMedalSilver.transform.GetChild(1).GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
       

        geMedalBronze.transform.GetChild(0).GetComponent<Text>().text =bronzeMedals + " / 4";
        geMedalBronze.transform.GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
        if (bronzeMedals < 4)
        {
            LeanTween.scale(geMedalBronze.transform.GetChild(0).GetComponent<RectTransform>(), new Vector3(1, 1, 1), 0.6f).setEase(LeanTweenType.easeOutBack).setDelay(1.0f);
        }
        geMedalBronze.transform.GetChild(1).GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);

        // A completed tier has its counter text cleared and its medal image popped in by
        // AddNewMedal. Reaching gold also runs the silver and bronze awards, so all three images
        // appear at 1 s, 2 s and 3 s.
        if (bronzeMedals == 4)
        {
            AddNewMedal(geMedalBronze, 1);
        }

        if (silverMedals == 4)
        {
            AddNewMedal(geMedalBronze, 1);
            AddNewMedal(geMedalSilver, 2);
        }

        if (goldMedals == 4)
        {
            AddNewMedal(geMedalBronze, 1);
            AddNewMedal(geMedalSilver, 2);
            AddNewMedal(geMedalGold, 3);
        }

        // Configsubject is treated as 1-based, so 1 selects the first sprite; 0 or less leaves the
        // default logo in place.
        if (GamesManager.getInstance().myGameSelect.Configsubject>0)
        {
            geLogoAsignatura.sprite = spriteListLogosAsignatura[GamesManager.getInstance().myGameSelect.Configsubject-1];
        }

        geLogoAsignatura.transform.GetChild(0).GetComponent<Text>().text = GamesManager.getInstance().myGameSelect.Configcourse.ToString();

        Transform contentTitle = geTitleGame.transform.parent;

        Vector2 offsetMaxTitle = contentTitle.GetComponent<RectTransform>().offsetMax;

        if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.Freemium)
		{
            string textFreemium = string.Empty;

			// English ("en_EN") uses NameFreemiumEn and every other language uses NameFreemium; in
			// Freemium a null name leaves the title text unchanged.
			if (SystemConfig.getInstance().actualLanguage.iso.Equals ("en_EN")) {
				textFreemium = GamesManager.getInstance ().myGameSelect.NameFreemiumEn;
			} else {
				textFreemium = GamesManager.getInstance ().myGameSelect.NameFreemium;
			}

			if (textFreemium != null) {
				geTitleGame.text = UtilsCustom.getInstance ().RemoveLSPfromName(textFreemium);
			}

            Debug.Log("PO ");
        }
		else
		{

			if (SystemConfig.getInstance().actualLanguage.iso.Equals ("en_EN")) {
            	geTitleGame.text = UtilsCustom.getInstance().RemoveLSPfromName(GamesManager.getInstance ().myGameSelect.NameFreemiumEn); 
			} else 
			{
				geTitleGame.text = UtilsCustom.getInstance().RemoveLSPfromName(GamesManager.getInstance().myGameSelect.NameFreemium);
			}
            Debug.Log("PO2 ");
        }

        // The mascot is dropped 200 units and springs back to its original height over 1.5 s. From
        // 1.5 s it bobs 20 units below that height forever.
        float medidaUpT = geBit.transform.position.y;
        geBit.transform.position = new Vector3(geBit.transform.position.x, geBit.transform.position.y - 200, geBit.transform.position.z);

        LeanTween.move(geBit, new Vector2(geBit.transform.position.x, medidaUpT), 1.5f).setEase(LeanTweenType.easeOutBack);
        LeanTween.move(geBit, new Vector2(geBit.transform.position.x, medidaUpT - 20f), 1.5f).setDelay(1.5f).setLoopPingPong();

        // The speech bubble grows to full size at 1.5 s, then from 2.1 s pulses between full size
        // and 0.95.
        LeanTween.scale(geBitSpeak, new Vector3(1, 1, 1), 0.6f).setEase(LeanTweenType.easeOutBack).setDelay(1.5f);
        LeanTween.scale(geBitSpeak, new Vector3(0.95f, 0.95f, 0.95f), 1.5f).setDelay(2.1f).setLoopPingPong();

    }

    /// <summary>
    /// Replaces a medal's counter text with its medal image, which grows from zero after a delay of
    /// order seconds. A null medal is ignored.
    /// </summary>
    private void AddNewMedal(GameObject medal, int order)
    {
        if (medal!=null)
        {
            medal.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
            medal.transform.GetChild(1).GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);

            medal.transform.GetChild(1).gameObject.SetActive(true);
            LeanTween.scale(medal.transform.GetChild(1).GetComponent<RectTransform>(), new Vector3(1, 1, 1), 0.6f).setEase(LeanTweenType.easeOutBack).setDelay(order);           
        }
    }

    public void OnClickSound()
    {
        // The toggle is skipped while DisableTouchOnGUI is set, but the icon below is still
        // refreshed from the stored flag so it always matches the real state.
        if (!SystemConfig.getInstance().DisableTouchOnGUI)
        {
            SystemConfig.getInstance().SoundFXActivos = !SystemConfig.getInstance().SoundFXActivos;          
        }
       
        if (!SystemConfig.getInstance().SoundFXActivos)
        {
            buttonImageSound.sprite = sprtButtonSoundOff;            
        }
        else
        {
            buttonImageSound.sprite = sprtButtonSoundOn;           
        }
    }

    public void OnClickMusic()
    {       
        // Like the Start method, this path checks audioManager for null before using it.
        if (!SystemConfig.getInstance().DisableTouchOnGUI)
        {
            SystemConfig.getInstance().MusicaActiva = !SystemConfig.getInstance().MusicaActiva;

            if (audioManager != null && SystemConfig.getInstance().MusicaActiva)
            {
                audioManager.PlayMusica();
            }
            else if (audioManager != null)
            {
                audioManager.PauseMusica();
            }
        }

        if (!SystemConfig.getInstance().MusicaActiva)
        {
            buttonImageMusic.sprite = sprtButtonMusicOff;

        }
        else
        {        
            buttonImageMusic.sprite = sprtButtonMusicOn;           
        }
    }

	/// <summary>
	/// Closes the friends, language and mode panels so that only the info panel is visible.
	/// </summary>
	public void OnClickInfo()
	{
		if (audioManager != null) {
			audioManager.PlayFX ("Siguiente");
		}
		gePanelFirendsModeChallenge.SetActive(false);
		gePanelLanguage.SetActive(false);
		gePanelModeGame.SetActive(false);

		gePanelInfo.SetActive(true);
		gePanelInfo.GetComponent<PanelInfoSceneLevels> ().ShowPanel ();
	}

    public void OnClickPlayGameModeGame()
    {
		if (audioManager != null) {
			audioManager.PlayFX ("Siguiente");
		}

		// Freemium builds first confirm a connection. The check is asynchronous, and when it
		// reports no internet this handler does nothing further.
		if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.Freemium)
		{
			InternetController.getInstance().CheckInternet((isInternet)=>
                                                         {
				if (isInternet)
				{
					gePanelModeGame.SetActive(false);
					if (buttomControllerGamesSelectLevel != null)
					{
						buttomControllerGamesSelectLevel.PlayGame();
					}
				}
			});
		}
		else
		{
			gePanelModeGame.SetActive(false);
			if (buttomControllerGamesSelectLevel != null)
			{
				buttomControllerGamesSelectLevel.PlayGame();
			}
		}
    }

    /// <summary>
    /// Undoes what OnClickPlayGame opened: it hides the panel, stops the inner panel's pop tween,
    /// shrinks that panel back to zero and hides the level label. It also unlocks the shop buttons
    /// that OnClickPlayGame blocked.
    /// </summary>
    public void OnClickClosePanelModeGame()
    {
		if (audioManager != null) {
			audioManager.PlayFX ("Siguiente");
		}

        gePanelModeGame.SetActive(false);


        GameObject goPanelModuleGame = gePanelModeGame.transform.GetChild(0).gameObject;
        LeanTween.cancel(goPanelModuleGame);
        goPanelModuleGame.transform.localScale = new Vector3(0, 0, 0);


        GameObject goPanelLevel = geLabelActualLevel.transform.parent.gameObject;
        LeanTween.cancel(goPanelLevel);
        goPanelLevel.SetActive(false);

        buttonShopControllerSceneLevel.UnlockButtons();
    }

    public void OnClickShowPanelFriendsChallenge()
    {
		if (audioManager != null) {
			audioManager.PlayFX ("Siguiente");
		}
		// In GameCenter mode, challenges need a subscription; without one, an advice alert is
		// shown instead of the panel.
		if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter && !PlayerController.getInstance().dataSystem._enanoActual.Suscription) {
			MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("alertAdviseSubscriptionGameCenter"), this, -1, false, string.Empty);
		} else {
			gePanelModeGame.SetActive (false);
			gePanelFirendsModeChallenge.SetActive (true);

			GameObject goPanelModuleGame = gePanelFirendsModeChallenge.transform.GetChild (0).gameObject;
			LeanTween.cancel (goPanelModuleGame);
			goPanelModuleGame.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			LeanTween.scale (goPanelModuleGame.GetComponent<RectTransform> (), new Vector3 (1f, 1f, 1f), 1.5f).setEase (LeanTweenType.easeOutBack);

			// The list is cleared and a loading state is shown until Request receives the friends
			// reply and fills the panel.
			geLoadingFriendsChallenge.SetActive (true);
			geNoFriendsChallenge.SetActive (false);
			geInnerFriendsPanelChallenge.SetActive (false);
			listViewFriendsChallenge.ClearItems ();
			WebServiceController.getInstance ().GetListFriends (this);
		}


    }

    /// <summary>
    /// Returns from the friends list to the mode panel rather than closing everything.
    /// </summary>
    public void OnClickClosePanelFriendsChallenge()
    {
		if (audioManager != null) {
			audioManager.PlayFX ("Siguiente");
		}
        gePanelFirendsModeChallenge.SetActive(false);
        gePanelModeGame.SetActive(true);
    }

    /// <summary>
    /// Stores the tapped level button for the later PlayGame call. When challenges are enabled, or
    /// FeaturesController is missing, the mode panel opens so the player can choose; otherwise the
    /// game starts straight away.
    /// </summary>
    public void OnClickPlayGame(ButtomControllerGamesSelectLevel buttomControllerGamesSelectLevelAux)
    {
        buttomControllerGamesSelectLevel = buttomControllerGamesSelectLevelAux;
        
        if (FeaturesController.Instance == null || FeaturesController.Instance.enableChallenges) {
            
			// A tap while the mode panel is already open is ignored, which keeps its tweens from
			// restarting.
			if (gePanelModeGame.activeSelf == false) {



				GameObject goPanelLevel = geLabelActualLevel.transform.parent.gameObject;
				goPanelLevel.SetActive (true);
				LeanTween.cancel (gePanelModeGame);
				// The panel's alpha is set to 0 and then tweened to 0.65 over 1.5 s, so the
				// backdrop fades in partly transparent.
				gePanelModeGame.GetComponent<Image> ().color = new Color (gePanelModeGame.GetComponent<Image> ().color.r, gePanelModeGame.GetComponent<Image> ().color.g, gePanelModeGame.GetComponent<Image> ().color.b, 0f);
				LeanTween.alpha (gePanelModeGame.GetComponent<RectTransform> (), 0.65f, 1.5f).setEase (LeanTweenType.easeOutCubic);
				gePanelModeGame.SetActive (true);

				GameObject goPanelModuleGame;

				// Freemium and GamesPPD use the second child layout, with its anchorMax set to
				// (0.8, 0.8); all other modes use the first. Either way, the title shows the
				// localized level label followed by startLevel.
				if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.Freemium ||
					SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GamesPPD)
				{
					goPanelModuleGame = gePanelModeGame.transform.GetChild (1).gameObject;
					gePanelModeGame.transform.GetChild(0).gameObject.SetActive(false);
					gePanelModeGame.transform.GetChild(1).gameObject.SetActive(true);
					gePanelModeGame.transform.GetChild (1).GetChild (0).GetChild (0).GetComponent<Text> ().text = LTController.getInstance ().getText ("labelTitleLevelPlayModeGame") + " " + buttomControllerGamesSelectLevelAux.startLevel;
					gePanelModeGame.transform.GetChild(1).GetComponent<RectTransform>().anchorMax = new Vector2(0.8f,0.8f);
				}
				else
				{
					goPanelModuleGame = gePanelModeGame.transform.GetChild (0).gameObject;
					gePanelModeGame.transform.GetChild(1).gameObject.SetActive(false);
					gePanelModeGame.transform.GetChild(0).gameObject.SetActive(true);
					gePanelModeGame.transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Text> ().text = LTController.getInstance ().getText ("labelTitleLevelPlayModeGame") + " " + buttomControllerGamesSelectLevelAux.startLevel;
				}

				LeanTween.cancel (goPanelModuleGame);
				goPanelModuleGame.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
				LeanTween.scale (goPanelModuleGame.GetComponent<RectTransform> (), new Vector3 (1f, 1f, 1f), 1.5f).setEase (LeanTweenType.easeOutBack);

                // Shop buttons stay blocked while the mode panel is open;
                // OnClickClosePanelModeGame unlocks them again.
                buttonShopControllerSceneLevel.BlockButtons(false);
            }
        } else
		{
			OnClickPlayGameModeGame ();
		}


    }

    /// <summary>
    /// Disables the selection highlight, which is the first child image, on every row.
    /// </summary>
    private void RefreshViewItemsFriendsChallenge()
    {
        foreach (GameObject item in listViewFriendsChallenge.GetListItems())
        {
			item.gameObject.transform.GetChild (0).GetComponent<Image> ().enabled = false;
        }
    }

    /// <summary>
    /// Freemium builds quit the application; every other mode returns to SceneMain.
    /// </summary>
    public void OnClickBack()
    {
		if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.Freemium)
		{
			Application.Quit();
		}
		else
		{
			SceneManager.LoadScene("SceneMain");
		}
    }

	/// <summary>
	/// Shows a loading alert and stores the chosen iso. Only a different iso triggers a download
	/// through LTController, which replies in FinishLoadLT. Choosing the current language just
	/// hides the loading alert again.
	/// </summary>
	public void OnClickChangeLanguage(string language)
	{
		MenuAlertsUI.getInstance ().ShowAlertLoading (this, -1, false);
		bool change = false;
		preselectedLanguage = language;

		if (audioManager != null) {
			audioManager.PlayFX ("Siguiente");
		}

		if (!SystemConfig.getInstance ().actualLanguage.iso.Equals (language)) {
			change = true;
		}

		if (change) {
			LTController.getInstance().ChangeLanguage(language, this, -1);
		} else {
			MenuAlertsUI.getInstance ().HideAlertLoading ();
		}

		gePanelLanguage.SetActive(false);
	}

	/// <summary>
	/// A successful language load goes on to ConfirmChangeLanguage; a failed one shows an error
	/// alert.
	/// </summary>
	public void FinishLoadLT(bool error, int operation) {
		if (!error)
		{

			ConfirmChangeLanguage ();
		}
		else
		{
			MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("errorDownloadingLanguage"), null, -1, false, string.Empty);
		}
	}



	/// <summary>
	/// Applies the stored language. When change is set, it reloads the game list and server levels
	/// and then restarts this scene through SceneLoadController. Otherwise it only refreshes the
	/// language buttons, which also hides the loading alert.
	/// </summary>
	void ConfirmChangeLanguage()
	{
		bool change = false;

		if (audioManager != null) {
			audioManager.PlayFX ("Siguiente");
		}

		if (!SystemConfig.getInstance ().actualLanguage.Equals (preselectedLanguage)) {
			change = true;
		}
		LTController.getInstance().ForeceChangeLanguage(preselectedLanguage);
		if (change) {
			GamesManager.getInstance ().LoadMyListSystemGames ();
			JugadasLevelsGeneral.getInstance ().LoadLevelsGameServer (GamesManager.getInstance ().myGameSelect, this);
		}
		gePanelLanguage.SetActive(false);

		if (change) {
			SceneLoadController.getInstance ().StartLoading ("SceneLevels", true);
		} else {
			RefershButtonLanguage ();
		}

	}

	/// <summary>
	/// Receives web service replies, tagged by operation, and checks the HTTP status code.
	/// </summary>
	public void Request(object myobject, int operation, int HTTP_StatusCode)
	{

		switch (operation)
		{
		case WebServiceController.SIOperation_GetListMessages:
			if (HTTP_StatusCode == 200)
			{
				// Every unread message opens its own notification, so several unread messages
				// produce several alerts.
				foreach (ObjectMessage message in (List<ObjectMessage>)myobject)
				{
					if (!message.Readed)
					{
						MenuAlertsUI.getInstance().ShowAlertNotification(message, null, -1);
					}
				}
			}
			break;
		// Hides the loading alert shown by RequestAlert. Status 200 closes both panels and starts
		// the stored level, 402 shows the localized battleExist text, and any other status shows a
		// server-problem alert.
		case 17:
			MenuAlertsUI.getInstance().HideAlertLoading();	
			if (HTTP_StatusCode == 200) {
				gePanelModeGame.SetActive(false);
				gePanelFirendsModeChallenge.SetActive(false);
				if (buttomControllerGamesSelectLevel != null)
				{
					buttomControllerGamesSelectLevel.PlayGame();
				}
			} 
			else if (HTTP_StatusCode == 402)
			{
				MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("battleExist"), null, -1, false, string.Empty);
			}
			else
			{
				MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("alertServerProblems"), null, -1, false, string.Empty);
			}
			break;
		case 22:
			if (HTTP_StatusCode == 200)
			{
				// A 200 reply that is not a List<Enano> changes nothing, so the loading indicator
				// stays on.
				if (myobject is List<Enano>)
				{							
					myListFriendsChallenge = (List<Enano>)myobject;
					geLoadingFriendsChallenge.SetActive(false);
					if (myListFriendsChallenge.Count == 0)
					{
						geNoFriendsChallenge.SetActive(true);
					}
					else
					{
						geInnerFriendsPanelChallenge.SetActive(true);						
						// Rows are added to match the friend count and then filled by index: the
						// name in child 1, the school in child 2 and the avatar in child 3. A null
						// or empty school shows the localized unknown-school label.
						listViewFriendsChallenge.AddItems(myListFriendsChallenge.Count);
						for (int i = 0; i < myListFriendsChallenge.Count; ++i)
						{
							listViewFriendsChallenge.GetListItems()[i].gameObject.transform.GetChild(1).GetComponent<Text>().text = myListFriendsChallenge[i].FirstName;
							if (myListFriendsChallenge[i].School!=null)
							{
								listViewFriendsChallenge.GetListItems()[i].gameObject.transform.GetChild(2).GetComponent<Text>().text = myListFriendsChallenge[i].School.Equals(string.Empty) ? LTController.getInstance().getText("labelUnknownSchool") : myListFriendsChallenge[i].School;
							}else
							{
								listViewFriendsChallenge.GetListItems()[i].gameObject.transform.GetChild(2).GetComponent<Text>().text = LTController.getInstance().getText("labelUnknownSchool");
							}							
							Texture2D img = UtilsCustom.getInstance().GetAvatarTexture(myListFriendsChallenge[i]);
							listViewFriendsChallenge.GetListItems()[i].gameObject.transform.GetChild(3).GetComponent<Image>().sprite = Sprite.Create(img, new Rect(0f, 0f, img.width, img.height), new Vector2(0.5f, 0.5f));
						}
					}
				}
			}
			else if (HTTP_StatusCode == 402)
			{
				MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("labelErrorUserBattle"), null, -1, false, string.Empty);
			}
			else
			{
				MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("alertServerProblems"), null, -1, false, string.Empty);
			}
			break;
		}
	}

	/// <summary>
	/// Only button 1 on the challenge confirmation acts. It builds a new battle on the current
	/// player, with this player as master, the selected friend as rival, the current level and the
	/// game's Configtitle, and posts it. The reply returns to Request.
	/// </summary>
	public void RequestAlert(object myobject, int operationAlert, int button)
	{
        if (operationAlert == alertOperation_SendBattle)
        {
            if (button == 1)
            {
                // The loading alert is shown before posting; Request hides it when the reply
                // arrives.
                MenuAlertsUI.getInstance().ShowAlertLoading(this, -1, true);

                PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle = new ObjectBattle();
                PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle.MasterEnano = PlayerController.getInstance().dataSystem._enanoActual;
                PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle.GameLevel = PlayerController.getInstance().dataSystem._levelActualPlay;
                PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle.GameSlug = GamesManager.getInstance().myGameSelect.Configtitle;
                PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle.statusBattle = ObjectBattle.StatusBattle.BattleAccepted;

                PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle.RivalEnano = enanoModeChallengeSelect;
                WebServiceController.getInstance().PostStartBattle(PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle, this);               
            }
        }
	}

	public void ShowPanelLanguage()
	{
		if (audioManager != null) {
			audioManager.PlayFX ("Siguiente");
		}
		gePanelLanguage.SetActive(true);

		LeanTween.cancel (gePanelLanguage);
		gePanelLanguage.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		LeanTween.scale(gePanelLanguage.GetComponent<RectTransform>(), new Vector3(1, 1, 1), 1.5f).setEase(LeanTweenType.easeOutBack);
	}

	/// <summary>
	/// Gives the on sprite and text outline to the button whose iso matches the current language
	/// and the off style to every other button. It then shows the language code in the header.
	/// </summary>
	private void RefershButtonLanguage()
	{
		foreach (Transform child in contentLanguageButtons) {
			if (child.GetComponent<LanguageButtonSelector>().iso.Equals(SystemConfig.getInstance().actualLanguage.iso)) {
				child.GetChild (0).GetComponent<Image> ().sprite = sprtButtonOnLanguage;
				child.GetChild (1).GetComponent<Outline> ().enabled = true;
			} else {
				child.GetChild (0).GetComponent<Image> ().sprite = sprtButtonOffLanguage;
				child.GetChild (1).GetComponent<Outline> ().enabled = false;
			}
		}

		// Takes the two characters after the first underscore; for "en_EN", IndexOf gives 2, so
		// indexS is 3 and the text is "EN". Without an underscore, IndexOf returns -1 and the
		// first two characters are used.
		int indexS = SystemConfig.getInstance().actualLanguage.iso.IndexOf("_") + 1;
		uiTextLanguage.text = SystemConfig.getInstance().actualLanguage.iso.Substring(indexS,2);

		// Every mode except GameCenter saves the game state here.
		if (SystemConfig.getInstance ().modeCompile != SystemConfig.ModeCompile.GameCenter) {
			PlayerController.getInstance ().SaveGamePPD ();	
		}

		MenuAlertsUI.getInstance ().HideAlertLoading ();
	}

	/// <summary>
	/// Callback from JugadasLevelsGeneral once levels are loaded; it reloads this scene so the new
	/// data is shown.
	/// </summary>
	public void FinishLoadJugadasLevels()
	{
        SceneManager.LoadScene ("SceneLevels");
	}
}
