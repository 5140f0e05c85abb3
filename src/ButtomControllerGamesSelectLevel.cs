using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  Clase con el control de uno de los botones para seleccionar nivel setas, mostrar ventana de imformación y compra en tienda
/// </summary>
public class ButtomControllerGamesSelectLevel : MonoBehaviour
{
    /// <summary>
    /// The final position to.
    /// </summary>
    [Header("Parameters")]
    public int toScreen;
    /// <summary>
    /// The start level.
    /// </summary>
    public int startLevel = -1;
    /// <summary>
    /// Posición del boton para la cámara.
    /// </summary>
    public Transform thisPosition;
    /// <summary>
    /// The speed.
    /// </summary>
    public float speed = 10;
    /// <summary>
    /// The change alpha.
    /// </summary>
    private bool changeAlpha;

    /// <summary>
    /// The camera controller games select level.
    /// </summary>
    [Header("Others")] public CameraControllerGamesSelectLevel cameraControllerGamesSelectLevel;

    /// <summary>
    /// The buttons controller ga buttons select level.
    /// </summary>
    public ButtonShopControllerSceneLevel buttonShopControllerSceneLevel;

    /// <summary>
    /// The block button.
    /// </summary>
    public bool blockButton;
    /// <summary>
    /// The canvas scene level.
    /// </summary>
    public CanvasSceneLevels canvasSceneLevels;
    /// <summary>
    /// The move planets.
    /// </summary>
    private bool movePlanets;
    /// <summary>
    /// The ge sound manager back ground.
    /// </summary>
    private GameObject GESoundManagerBackGround;

    /// <summary>
    /// The ge road.
    /// </summary>
    [Header("GameObjects")]
    public GameObject GEroad;
    /// <summary>
    /// The  ge trophy.
    /// </summary>
    public GameObject GETrophy;
    /// <summary>
    /// The ge laurel.
    /// </summary>
    public GameObject GELaurel;
    /// <summary>
    /// The planets.
    /// </summary>
    public GameObject planets;
    /// <summary>
    /// The shine1.
    /// </summary>
    public GameObject Shine1;
    /// <summary>
    /// The shine2.
    /// </summary>
    public GameObject Shine2;
    /// <summary>
    /// The ge Candado.
    /// </summary>
    public GameObject Candado;
    /// <summary>
    /// The particulas nivel5.
    /// </summary>
    public GameObject ParticulasLevel5;
    /// <summary>
    /// The sprite trophy bronze.
    /// </summary>
    [Header("Sprites Trophies and Laurels")]
    public Sprite spriteTrophyBronze;
    /// <summary>
    /// The sprite trophy silver.
    /// </summary>
    public Sprite spriteTrophySilver;
    /// <summary>
    /// The sprite trophy gold.
    /// </summary>
    public Sprite spriteTrophyGold;
    /// <summary>
    /// The sprite laurel bronze.
    /// </summary>
    public Sprite spriteLaurelBronze;
    /// <summary>
    /// The sprite laurel silver.
    /// </summary>
    public Sprite spriteLaurelSilver;
    /// <summary>
    /// The sprite laurel gold.
    /// </summary>
    public Sprite spriteLaurelGold;
    /// <summary>
    /// The sprite b1.
    /// </summary>
    [Header("Sprites Brillos")]
    public Sprite spriteB1;
    /// <summary>
    /// The sprite b2.
    /// </summary>
    public Sprite spriteB2;
    /// <summary>
    /// The sprite s1.
    /// </summary>
    public Sprite spriteS1;
    /// <summary>
    /// The sprite s2.
    /// </summary>
    public Sprite spriteS2;
    /// <summary>
    /// The sprite g1.
    /// </summary>
    public Sprite spriteG1;
    /// <summary>
    /// The sprite g2.
    /// </summary>
    public Sprite spriteG2;

    /// <summary>
    /// The ps particle.
    /// </summary>
    private ParticleSystem.EmissionModule psParticle;

    /// <summary>
    /// The finish animation.
    /// </summary>
    public bool finishAnimation;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        // Developer mode treats the player as having reached level 5, which unlocks every button
        // including the final one.
        if (SystemConfig.getInstance().ModeDeveloperLevels)
        {
            PlayerController.getInstance().dataSystem._level = 5;
        }

        if (this.ParticulasLevel5 != null)
        {
            // The emission module is cached so the level 5 reveal can turn particles back on
            // later.
            this.psParticle = ParticulasLevel5.GetComponent<ParticleSystem>().emission;
        }

        // Only the final level's button plays the unlock reveal, and only once the player has
        // reached level 5. Its particles stay hidden until that reveal runs.
        if (this.startLevel == 5 && PlayerController.getInstance().dataSystem._level == 5)
        {
            if (this.ParticulasLevel5 != null)
            {
                this.psParticle.enabled = false;
                this.ParticulasLevel5.SetActive(false);
            }

            StartCoroutine(this.WaitForShowBonus5Level(3f));
        }

        this.GESoundManagerBackGround = GameObject.Find("SoundManagerBackGround");
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        if (this.GELaurel != null)
        {
            this.GELaurel.GetComponent<SpriteRenderer>().sprite = null;
        }

        if (this.GETrophy != null)
        {
            this.GETrophy.GetComponent<SpriteRenderer>().sprite = null;
        }

        // Trophies are shown only for subscribers and never on level 5. The star list is indexed
        // from zero, so level 1 reads entry 0.
        if (PlayerController.getInstance().dataSystem._enanoActual.Suscription && this.startLevel != 5)
        {
            // The count check prevents an out-of-range read when stars exist for fewer levels than
            // this button's level.
            if (this.startLevel > 0 && GamesManager.getInstance().myGameSelect.MyListTypeStars != null && GamesManager.getInstance().myGameSelect.MyListTypeStars.Count > this.startLevel - 1)
            {
                // Three or more stars counts as gold. Exactly 2 is silver and exactly 1 is bronze.
                // A negative value leaves the sprites cleared as Start set them.
                if (GamesManager.getInstance().myGameSelect.MyListTypeStars[this.startLevel - 1] >= 3)
                {
                    this.GELaurel.GetComponent<SpriteRenderer>().sprite = this.spriteLaurelGold;
                    this.GETrophy.GetComponent<SpriteRenderer>().sprite = this.spriteTrophyGold;
                    this.Shine1.GetComponent<SpriteRenderer>().sprite = this.spriteG1;
                    this.Shine2.GetComponent<SpriteRenderer>().sprite = this.spriteG2;
                    StartCoroutine(this.IniciarRotacionBrillos());
                }

                if (GamesManager.getInstance().myGameSelect.MyListTypeStars[this.startLevel - 1] == 2)
                {
                    this.GELaurel.GetComponent<SpriteRenderer>().sprite = this.spriteLaurelSilver;
                    this.GETrophy.GetComponent<SpriteRenderer>().sprite = this.spriteTrophySilver;
                    this.Shine1.GetComponent<SpriteRenderer>().sprite = this.spriteS1;
                    this.Shine2.GetComponent<SpriteRenderer>().sprite = this.spriteS2;
                    StartCoroutine(this.IniciarRotacionBrillos());
                }

                if (GamesManager.getInstance().myGameSelect.MyListTypeStars[this.startLevel - 1] == 1)
                {
                    this.GELaurel.GetComponent<SpriteRenderer>().sprite = this.spriteLaurelBronze;
                    this.GETrophy.GetComponent<SpriteRenderer>().sprite = this.spriteTrophyBronze;
                    this.Shine1.GetComponent<SpriteRenderer>().sprite = this.spriteB1;
                    this.Shine2.GetComponent<SpriteRenderer>().sprite = this.spriteB2;
                    StartCoroutine(this.IniciarRotacionBrillos());
                }

                if (GamesManager.getInstance().myGameSelect.MyListTypeStars[this.startLevel - 1] == 0)
                {
                    this.GELaurel.GetComponent<SpriteRenderer>().sprite = null;
                    this.GETrophy.GetComponent<SpriteRenderer>().sprite = null;
                }
            }
        }
    }
    /// <summary>
    /// Iniciars the rotacion brillos.
    /// </summary>
    /// <returns>The rotacion brillos.</returns>

    private IEnumerator IniciarRotacionBrillos()
    {
        // Rotation starts half a second later than the sprite assignment.
        yield return new WaitForSeconds(0.5f);
        if (this.Shine1 != null && this.Shine2 != null)
        {
            // The two shines turn in opposite directions over different periods, 15 and 18
            // seconds, and loop without end.
            LeanTween.rotateAround(Shine1, Vector3.forward, 360, 15).setLoopClamp();
            LeanTween.rotateAround(Shine2, Vector3.forward, -360, 18).setLoopClamp();
        }
    }

    /// <summary>
    /// Waits for show bonus5 level.
    /// </summary>
    /// <returns>The for show bonus5 level.</returns>
    /// <param name="sec">Sec.</param>
    private IEnumerator WaitForShowBonus5Level(float sec)
    {
        yield return new WaitForSeconds(sec);

        this.GEroad.SetActive(true);
        this.GEroad.GetComponent<Animation>().Play("CaminoNivelFinal");

        // The z scale is 0, which is harmless for a flat sprite. The pop-in begins 1 second after
        // the road animation starts.
        LeanTween.scale(this.gameObject, new Vector3(1, 1, 0), 0.5f).setEase(LeanTweenType.easeOutBack).setDelay(1f);

        this.changeAlpha = true;
        this.movePlanets = true;

        // Particles appear half a second after the road and the flags start.
        yield return new WaitForSeconds(0.5f);

        if (this.ParticulasLevel5 != null)
        {
            this.ParticulasLevel5.SetActive(true);
            this.psParticle.enabled = true;
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        if (this.changeAlpha)
        {
            // This forms an endless pulse: fade to half over 0.5 s, back to full over 0.5 s, then
            // WaitForAlpha sets the flag again after 1 s.
            this.changeAlpha = false;

            LeanTween.alpha(this.gameObject, 0.5f, 0.5f);

            LeanTween.alpha(this.gameObject, 1f, 0.5f).setDelay(0.5f);

            StartCoroutine(this.WaitForAlpha(1f));
        }

        if (this.movePlanets)
        {
            // The flag is cleared right away, so the ping-pong bob of 0.08 units is started only
            // once.
            this.movePlanets = false;
            LeanTween
                .move(planets, new Vector3(planets.transform.position.x, planets.transform.position.y + 0.08f, planets.transform.position.z), 2f)
                .setLoopPingPong();
        }
    }
    /// <summary>
    /// Waits for alpha.
    /// </summary>
    /// <returns>The for alpha.</returns>
    /// <param name="sec">Sec.</param>
    private IEnumerator WaitForAlpha(float sec)
    {
        yield return new WaitForSeconds(sec);
        this.changeAlpha = true;
    }

    /// <summary>
    /// Plays a sound when the button is pressed.
    /// </summary>
    private void OnMouseDown()
    {
        // The sound is skipped while the game mode panel is open.
        if (!this.canvasSceneLevels.gePanelModeGame.activeSelf && this.GESoundManagerBackGround != null)
        {
            this.GESoundManagerBackGround.GetComponent<AudioManager>().PlayFX("Anterior");
        }

    }

    /// <summary>
    /// Replaces the On Mouse Up As Button method Clicked
    /// </summary>
    public void Clicked()
    {
        OnMouseUpAsButton();
    }

    /// <summary>
    /// Raises the mouse up as button event.
    /// </summary>
    private void OnMouseUpAsButton()
    {
        if ((!this.blockButton && (this.finishAnimation || this.startLevel == 5) && SystemConfig.getInstance().modeCompile != SystemConfig.ModeCompile.GamesPPD) || !this.blockButton)
        {
            // A click goes through only when the camera has no marker yet, the level number is
            // valid, and the player has reached this level.
            if (this.cameraControllerGamesSelectLevel._otherMarker == null && this.startLevel >= 0 && PlayerController.getInstance().dataSystem._level >= this.startLevel)
            {
                // play sound
                if (GESoundManagerBackGround != null)
                {
                    this.GESoundManagerBackGround.GetComponent<AudioManager>().PlayFX("Siguiente");
                }

                if (FeaturesController.Instance != null && !FeaturesController.Instance.UnlockedAllLevels && !SystemConfig.getInstance().ModeDeveloperLevels)
                {
                    // In the GamesPPD build, and in the GameCenter build for non-subscribers,
                    // levels above 1 are locked behind the shop. Level 1 is always playable.
                    if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GamesPPD || (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter && PlayerController.getInstance().dataSystem._enanoActual.Suscription == false))
                    {
                        if (this.startLevel > 1)
                        {
                            if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter)
                            {
                                this.buttonShopControllerSceneLevel.ShowAlertShop();
                            }
                            else if (!StoreController.getInstance().CheckIsPurchasePPD(true) && !StoreController.getInstance().CheckIsPurchasePPD(false))
                            {
                                    if (StoreController.getInstance().IsCanPurchase())
                                    {
                                        this.buttonShopControllerSceneLevel.ShowAlertShop();
                                    }
                                    else
                                    {
                                        MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("alertDisableShop"));
                                    }
                            }
                            else
                            {
                                PlayerController.getInstance().dataSystem._levelActualPlay = this.startLevel;
                                this.canvasSceneLevels.OnClickPlayGame(this);
                            }
                        }
                        else
                        {
                            PlayerController.getInstance().dataSystem._levelActualPlay = this.startLevel;
                            this.canvasSceneLevels.OnClickPlayGame(this);
                        }
                    }
                    else
                    {
                        PlayerController.getInstance().dataSystem._levelActualPlay = this.startLevel;
                        this.canvasSceneLevels.OnClickPlayGame(this);
                    }
                }
                else
                {
                    PlayerController.getInstance().dataSystem._levelActualPlay = this.startLevel;
                    this.canvasSceneLevels.OnClickPlayGame(this);
                }
            }
        }
    }

    /// <summary>
    /// Play the game.
    /// </summary>
    public void PlayGame()
    {
        if (this.GESoundManagerBackGround != null)
        {
            this.GESoundManagerBackGround.GetComponent<AudioManager>().FadeOutMusica(2f);
        }

        // The camera is given its target and speed before it is told to move, so it travels to
        // this button's position.
        this.cameraControllerGamesSelectLevel.SetOtherMarker(this.thisPosition);
        this.cameraControllerGamesSelectLevel.SetSpeed(this.speed);
        this.cameraControllerGamesSelectLevel.moveToMarker(toScreen);
    }
}
