/*
 * Runs one ball in a shooting minigame: the player aims with an arrow, releases to shoot, and the
 * ball is reset after every attempt. Arrow (on press, or right after each reset when PCController
 * is set) creates the aim arrow. OnMouseDragCustom then turns the pointer or controller into a
 * strength (changey) and a direction (mod). OnMouseUpCustom picks either a forward shot
 * (PreparingShoot, then NormalShoot) or a side or back shot (ShootToTheSide). Trigger handlers and
 * Update then count misses in failCont, play crowd effects and end in FinishAnimation, which
 * restores the shared flags shoot, stillBall and goalPost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallControllerLengua2b : MonoBehaviour
{

    /// <summary>
    /// Offset from the main camera to the "fondo_level" object; only its z is used, as the depth
    /// when converting the pointer to world space.
    /// </summary>
    private Vector3 levelpos;

    /// <summary>
    /// World-space pointer position from the latest drag.
    /// </summary>
    private Vector2 touchPos;

    public LevelAnswersControllerLengua2b levelAnswersControllerLengua2b;

    /// <summary>
    /// True while the ball touches the object named GECenterInstantiateBall; aiming and shooting
    /// both require it.
    /// </summary>
    public bool onFloor;

    //saque de angulo máximo ya que las linea a veces se apuntaban atrás
    public float limitAngleL = 235f;
    /// <summary>
    /// The arrow angle is -newAngle + 180, so a pointer straight above the ball gives 180; this
    /// range allows 45 degrees toward the right and 55 toward the left.
    /// </summary>
    public float limitAngleR = 135f;

    public GameObject geArrow;
    /// <summary>
    /// Aim arrow created by Arrow, parented to the ball, and destroyed on release.
    /// </summary>
    GameObject geInstantiatedArrow;
    /// <summary>
    /// Shot strength, kept between 0 and 2.5; it sets the arrow's Y scale (times 1.5), the impulse,
    /// the shrink time and the spin.
    /// </summary>
    public float changey;
    /// <summary>
    /// Normalized shot direction used by NormalShoot.
    /// </summary>
    Vector2 mod;
    public GameObject Brillo;
    public TrailRenderer Estela;
    public GameObject geEffectExplosion;
    /// <summary>
    /// True while the ball is waiting to be shot; a release only fires when it is set.
    /// </summary>
    public bool stillBall;
    Vector3 originalPositionAll;
    public GameObject GEShadow;
    GameObject GEFloor;
    GameObject geInstantiatedGEShadow;
    /// <summary>
    /// Arrow rotation stored before the angle limits are applied, so a release can tell side and
    /// back aims apart from forward ones.
    /// </summary>
    Vector3 realArrowPosition;
    bool shoot;
    /// <summary>
    /// Set once a miss has been counted for the current shot, so later triggers and Update do not
    /// count it again.
    /// </summary>
    public bool goalPost;
    /// <summary>
    /// Set when the keeper stops the ball; Update then leaves the reset to the RestoreBall
    /// coroutine.
    /// </summary>
    bool goalKeeper;
    Vector3 lastPos;

    /// <summary>
    /// All StepsController objects in the scene: each one animates the crowd, and element 0 also
    /// plays the sounds, so at least one must exist.
    /// </summary>
    StepsController[] listGradasController;
    /// <summary>
    /// True during a back shot toward the camera; it suspends trigger handling and Update's
    /// end-of-shot checks.
    /// </summary>
    bool cameraShoot;
    GameObject brokenCamera;
    bool PCController;
    CustomController customController;
    public GameObject TopArrow;
    public GameObject BottomArrow;
    /// <summary>
    /// Mouse position from the previous drag call, used to tell whether the mouse moved this frame.
    /// </summary>
    Vector3 oldMousePosition;
    /// <summary>
    /// Degrees per second for turning the arrow; a tenth of it scales the strength change.
    /// </summary>
    float arrowSpeed = 50f;

    private void Awake(){
    }

    // Use this for initialization
    void Start()
    {
        GameObject fondo = GameObject.Find("fondo_level");
        levelpos = fondo.transform.position - Camera.main.transform.position;
        // Makes the glow blink by looping its alpha between 0 and full in 0.2 seconds.
        LeanTween.alpha(Brillo, 0f, 0.2f).setLoopPingPong();

        // The trail stays hidden until NormalShoot turns it on for a shot.
        Estela.sortingOrder = 15;
        Estela.enabled = false;
        originalPositionAll = gameObject.transform.position;
        // The shadow starts as a child of the ball so it follows it while the ball is aimed.
        geInstantiatedGEShadow = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(GEShadow, gameObject, transform.position);
        GEFloor = GameObject.Find("GEFloor");
        brokenCamera = GameObject.Find("BrokenCamera");

        listGradasController = GameObject.FindObjectsOfType<StepsController>();

        if(PCController) {
            customController = GameObject.Find("GECustomController").GetComponent<CustomController>();
            customController.canClick = false;
            Arrow();
        }
    }


    /*enter al los collider de choque entre el boton y el floor*/
    private void OnCollisionEnter2D(Collision2D other)
    {
        // A solid collision with the keeper clone plays an explosion and the bounce sound, and
        // passes -2 to the answers controller for this ball.
        if(other.transform.name == "GECenterInstantiateBall")
        {
            onFloor=true;

        }else if(other.transform.name == "GEGoalKeeperLengua2b(Clone)"){
            Instantiator.getInstance().InstantiateObjectAtPosition(geEffectExplosion, other.transform.position);
            levelAnswersControllerLengua2b.AudioManager.PlayFX("Rebote");
            levelAnswersControllerLengua2b.OnClickButton(this.gameObject, -2);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // During a back shot every trigger is ignored.
        if(!cameraShoot) {
            if(other.transform.name == "GECenterInstantiateBall") {
                onFloor = true;
            }else if (other.name.IsEqual("Left")) {
                // The ball shrinks to 0.15 in flight, so a scale under 0.151 means it has reached
                // the goal line. The ball is then pushed away from the post's side: a ball left of
                // the post's centre goes further left.
                if(transform.localScale.x < 0.151f && !goalPost) {
                    goalPost = true;
                    levelAnswersControllerLengua2b.failCont++;
                    if(transform.position.x < other.transform.position.x) {
                        GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 500f);
                        GetComponent<Rigidbody2D>().AddTorque(changey * 500f);
                        listGradasController[0].GoalPostSound();
                    }else {
                        GetComponent<Rigidbody2D>().AddForce(Vector2.right * 500f);
                        GetComponent<Rigidbody2D>().AddTorque(-1f * changey * 500f);
                        listGradasController[0].GoalPostSound();
                    }
                }
                // Scales between 0.151 and 0.17 are a near-post hit that always pushes the ball
                // left.
                if(transform.localScale.x > 0.151f) {
                    if(transform.localScale.x < 0.17f && !goalPost) {
                        goalPost = true;
                        levelAnswersControllerLengua2b.failCont++;
                        MoveAngryPeople();
                        GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 500f);
                        GetComponent<Rigidbody2D>().AddTorque(changey * 500f);
                        listGradasController[0].GoalPostSound();
                    }
                }
                // These two calls run on every entry into this trigger, even when the scale checks
                // failed and no miss was counted.
                listGradasController[0].FailSound();
                MoveAngryPeople();
            }else if (other.name.IsEqual("Right")) {
                if(transform.localScale.x < 0.151f) {
                    if(!goalPost) {
                        goalPost = true;
                        levelAnswersControllerLengua2b.failCont++;
                        if(transform.position.x > other.transform.position.x) {
                            GetComponent<Rigidbody2D>().AddForce(Vector2.right * 500f);
                            GetComponent<Rigidbody2D>().AddTorque(-1f * changey * 500f);
                            listGradasController[0].GoalPostSound();
                        }else {
                            GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 500f);
                            GetComponent<Rigidbody2D>().AddTorque(changey * 500f);
                            listGradasController[0].GoalPostSound();
                        }
                    }
                }else if(transform.localScale.x > 0.151f) {
                    if(transform.localScale.x < 0.17f && !goalPost) {
                        goalPost = true;
                        levelAnswersControllerLengua2b.failCont++;
                        MoveAngryPeople();
                        GetComponent<Rigidbody2D>().AddForce(Vector2.right * 500f);
                        GetComponent<Rigidbody2D>().AddTorque(-1f * changey * 500f);
                        listGradasController[0].GoalPostSound();
                    }
                }
                listGradasController[0].FailSound();
                MoveAngryPeople();
            }else if (other.name.IsEqual("Up")) {
                // The crossbar pushes the ball upward when it is at goal-line size.
                if(transform.localScale.x < 0.151f && !goalPost) {
                    goalPost = true;
                    GetComponent<Rigidbody2D>().AddForce(Vector2.up * 500f);
                    GetComponent<Rigidbody2D>().AddTorque(changey * 500f);
                    listGradasController[0].GoalPostSound();
                    levelAnswersControllerLengua2b.failCont++;
                    MoveAngryPeople();
                }
                listGradasController[0].FailSound();
                MoveAngryPeople();
            }else if (other.name.StartsWith("GEGoalKeeper")) {
                // The keeper reacts while the ball is still under 0.2, earlier than the posts.
                // Disabling the collider stops further triggers, and cancelling the tweens freezes
                // the ball's and shadow's shrinking. The reset is left to RestoreBall after one
                // second.
                if(transform.localScale.x < 0.2f && !goalPost) {
                    GetComponent<Collider2D>().enabled = false;
                    goalKeeper = true;
                    levelAnswersControllerLengua2b.failCont++;
                    MoveAngryPeople();
                    goalPost = true;
                    GetComponent<Rigidbody2D>().AddForce(Vector2.up * 500f);
                    GetComponent<Rigidbody2D>().AddTorque(changey * 500f);
                    other.GetComponent<Animator>().SetTrigger("Goal");
                    LeanTween.cancel(geInstantiatedGEShadow);
                    LeanTween.cancel(gameObject);
                    listGradasController[0].ShootSound();
                    StartCoroutine(RestoreBall(1f));
                    listGradasController[0].FailSound();
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Leaving the spawn area blocks aiming and shooting until the ball is back on it.
        if(other.transform.name == "GECenterInstantiateBall")
        {
            onFloor = false;
        }
    }

    /*METODOS PARA TOUCHS*/

    void Update()
    {
        if(shoot && !cameraShoot) {
            // A shot ends when the ball passes the left, right or top bounds that ScreenPositionVP
            // gives for the level background. It also ends when the ball stops rising while above
            // the middle height, or when its horizontal speed is under 0.2 with vertical velocity
            // under 0.2.
            if(transform.position.x < UtilsCustom.getInstance().ScreenPositionVP(-0.4f, 1.4f, "fondo_level").x ||
                transform.position.x > UtilsCustom.getInstance().ScreenPositionVP(1.4f, 1.4f, "fondo_level").x ||
                transform.position.y > UtilsCustom.getInstance().ScreenPositionVP(0.5f, 1.4f, "fondo_level").y ||
                (GetComponent<Rigidbody2D>().velocity.y < 0.1f && transform.position.y >
                    UtilsCustom.getInstance().ScreenPositionVP(0.5f, 0.5f, "fondo_level").y) ||
                (GetComponent<Rigidbody2D>().velocity.x < 0.2f && GetComponent<Rigidbody2D>().velocity.x > -0.2f
                    && GetComponent<Rigidbody2D>().velocity.y < 0.2f)) {
                // A miss is counted only if no post, side shot or keeper already counted it.
                if(!goalPost && !goalKeeper) {
                    levelAnswersControllerLengua2b.failCont++;
                    MoveAngryPeople();
                }
                if(!goalKeeper) {
                    FinishAnimation();
                }
            }
        }
        if (PCController) {
            //desde el ponter empieza
            OnMouseDragCustom(new Vector3(0f, 0f, 0f));
            // Either the controller's take input or a left click releases the shot when the ball
            // is not already in flight.
            if (customController.playerInput.Take && !shoot) {
                OnMouseUpCustom(Input.mousePosition);
            }
            if (Input.GetMouseButtonDown(0) && !shoot) {
                OnMouseUpCustom(Input.mousePosition);
            }
        }
    }

    /// <summary>
    /// Raises the mouse down custom event.
    /// </summary>
    /// <param name="position">Position.</param>
    public void OnMouseDownCustom(Vector3 position)
    {
        // The arrow is only created when the level is not finishing and the game is not paused.
        if (!levelAnswersControllerLengua2b.waitToFinish && !levelAnswersControllerLengua2b.menuGames.touchPause)
        {
            Arrow();
        }
    }

    /// <summary>
    /// Raises the mouse drag custom event.
    /// </summary>
    /// <param name="position">Position.</param>
    public void OnMouseDragCustom(Vector3 position)
    {
        if (!levelAnswersControllerLengua2b.waitToFinish && geInstantiatedArrow != null && onFloor && !levelAnswersControllerLengua2b.menuGames.touchPause)
        {
            // Pointer converted to world space at the background's depth.
            var v3 = UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, levelpos.z));
            touchPos = new Vector2(v3.x, v3.y);
            // Angle measured from straight up, positive toward the right: a pointer one unit right
            // and one unit up gives 45 degrees, so the arrow gets z = 135.
            float angle = Mathf.Atan2(touchPos.x - gameObject.transform.position.x, touchPos.y - gameObject.transform.position.y);

            float newAngle = angle * Mathf.Rad2Deg;

            Vector2 newMouse = (Input.mousePosition - oldMousePosition);
            oldMousePosition = Input.mousePosition;
            // Controller aiming applies only when the mouse has not moved since the last call. The
            // direction comes from the previous frame's Top and Bottom points, before this frame's
            // rotation.
            if(PCController && newMouse == Vector2.zero) {
                mod = (Vector2)TopArrow.transform.position - (Vector2)BottomArrow.transform.position;
                float axisY = customController.playerInput.Move.Y;
                if (customController.playerInput.Up) {
                    // Strength changes by Move.Y × 5 per second: at full axis it goes from 0 to
                    // 2.5 in half a second.
                    changey += axisY / 10f * Time.deltaTime * arrowSpeed;
                }
                if (customController.playerInput.Down) {
                    changey += axisY / 10f * Time.deltaTime * arrowSpeed;
                }
                float angleArrow = geInstantiatedArrow.gameObject.transform.eulerAngles.z;
                // Right turns the arrow clockwise and left turns it counterclockwise, at 50
                // degrees per second.
                if (customController.playerInput.Right) {
                    angleArrow -= Time.deltaTime * arrowSpeed;
                }
                if (customController.playerInput.Left) {
                    angleArrow += Time.deltaTime * arrowSpeed;
                }
                if (changey < 0f) {
                    changey = 0f;
                }
                if (changey > 2.5f) {
                    changey = 2.5f;
                }
                geInstantiatedArrow.transform.localScale = new Vector3(1, changey * 1.5f, 1);
                geInstantiatedArrow.gameObject.transform.eulerAngles = new Vector3(0, 0, angleArrow);
                mod.Normalize();
            } else {
                // With touch or mouse, strength is the pointer's distance from the ball: one unit
                // away gives changey 1 and an arrow Y scale of 1.5.
                mod = touchPos - (Vector2)gameObject.transform.position;
                changey = mod.magnitude;
                mod.Normalize();

                if (changey < 0f)
                {
                    changey = 0f;
                }
                if (changey > 2.5f)
                {
                    changey = 2.5f;
                }
                geInstantiatedArrow.transform.localScale = new Vector3(1, changey * 1.5f, 1);
                geInstantiatedArrow.gameObject.transform.eulerAngles = new Vector3(0f, 0f, -newAngle + 180f);
            }
            realArrowPosition = geInstantiatedArrow.gameObject.transform.eulerAngles;
            // Unity reports z in the 0–360 range, so angles outside 135–235 snap to the nearer
            // limit. A pointer straight below the ball gives z = 0, which shows as 135, while
            // realArrowPosition still holds 0.
            if (geInstantiatedArrow.gameObject.transform.eulerAngles.z > limitAngleL)
            {
                geInstantiatedArrow.gameObject.transform.eulerAngles = new Vector3(0f, 0f, limitAngleL);

            }
            else if (geInstantiatedArrow.gameObject.transform.eulerAngles.z < limitAngleR)
            {
                geInstantiatedArrow.gameObject.transform.eulerAngles = new Vector3(0f, 0f, limitAngleR);
            }
        }
    }

    /// <summary>
    /// Raises the mouse up custom event.
    /// </summary>
    /// <param name="position">Position.</param>
    public void OnMouseUpCustom(Vector3 position)
    {
        if(levelAnswersControllerLengua2b.menuGames.touchPause)
            return;

        if (geInstantiatedArrow != null && !levelAnswersControllerLengua2b.waitToFinish && stillBall && onFloor)
        {

            // The && checks bind before ||: touch needs strength above 0.23, the controller needs
            // at least 0.5. Weaker releases shoot nothing here.
            if (!PCController && changey > 0.23f || PCController && changey >= 0.5f) {
                float downOrUp = position.y - gameObject.transform.position.y;
                /*se dispara la pelota en la dirección adecuada de la flecha
                 * la pelota en esta condición se lanza
                 */
                if (downOrUp > 0 && !PCController
                    && geInstantiatedArrow.gameObject.transform.eulerAngles.z < limitAngleL
                    && geInstantiatedArrow.gameObject.transform.eulerAngles.z > limitAngleR)
                {
                    PreparingShoot();
                }
                else if (!PCController && (realArrowPosition.z < 80f || realArrowPosition.z > 280f))
                {
                    ShootToTheSide(false, true);
                }
                else if (!PCController && realArrowPosition.z > limitAngleL)
                {
                    ShootToTheSide(true);
                }
                else if (!PCController && realArrowPosition.z < limitAngleR)
                {
                    ShootToTheSide();
                }
                else if (PCController)
                {
                    // Controller shots skip the angle cases because the arrow angle is always
                    // within limits after clamping.
                    PreparingShoot();
                }
                
            }

            // The arrow is removed on every valid release, even when nothing was shot; a new press
            // creates a fresh one.
            DisableLight();
            if (geInstantiatedArrow != null)
            {
                Instantiator.getInstance().DestroyGameObjectByID(geInstantiatedArrow.GetInstanceID());
            }

            if(changey < 0.5f && PCController) {
                // The integer Range overload gives 1 or 2, so a weak controller release misses
                // left or right with even odds.
                float a = Random.Range(1, 3);
                if(a == 1f) {
                    ShootToTheSide(true);
                } else {
                    ShootToTheSide();
                }
            }

        }
    }

    void StopBall()
    {
        // Called when the back-shot zoom ends, so the ball stops spinning once it fills the
        // screen.
        GetComponent<Rigidbody2D>().angularVelocity = 0f;
    }

    IEnumerator RestoreBall(float sec, bool lateral = false, bool breakingCamera = false)
    {
        yield return new WaitForSeconds(sec);
        if (lateral)
        {
            // After a side miss the ball and floor become triggers with no gravity, so the ball
            // falls through the floor before the reset.
            GetComponent<Collider2D>().isTrigger = true;
            GetComponent<Rigidbody2D>().gravityScale = 0f;
            GEFloor.GetComponent<Collider2D>().isTrigger = true;
        }

        if (!breakingCamera)
        {
            FinishAnimation();
        }
        else
        {
            // Back shot: the broken-camera image fades out after 1.5 seconds and then the ball
            // resets, while the ball slides along Y over five seconds.
            LeanTween.alpha(brokenCamera, 0f, 0.2f).setDelay(1.5f).setOnComplete(FinishAnimation);
            LeanTween.moveLocalY(gameObject, gameObject.transform.position.y + UtilsCustom.getInstance().ScreenPositionVP(0.5f, -5f, "fondo_level").y, 5f);
        }

    }

    public void FinishAnimation()
    {
        // Resets every per-shot flag and the physics, so the next shot starts from the spawn
        // point.
        goalKeeper = false;
        transform.parent = null;
        Estela.enabled = false;
        LeanTween.cancel(gameObject);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<Collider2D>().enabled = true;
        // The particle is placed where the ball ended up, before it is moved back to the start.
        lastPos = transform.position;
        // Restores the starting size that NormalShoot shrinks to 0.15 and a back shot grows to 6.
        gameObject.transform.localScale = new Vector3(0.2552424f, 0.2552424f, 0.2552424f);
        gameObject.transform.position = originalPositionAll;
        Instantiator.getInstance().InstantiateObjectAtPosition(levelAnswersControllerLengua2b.failParticle, lastPos);
        // The shadow is recreated as a child because PreparingShoot detached it from the ball.
        Instantiator.getInstance().DestroyGameObject(geInstantiatedGEShadow, 0f);
        geInstantiatedGEShadow = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(GEShadow, gameObject, transform.position);
        stillBall = true;
        shoot = false;
        goalPost = false;
        // After more than three misses the crowd sound plays on every reset.
        if (levelAnswersControllerLengua2b.failCont > 3)
        {
            listGradasController[0].AngryPeopleSound();
        }
        cameraShoot = false;
        if (PCController) {
            Arrow();
        }
    }

    void Arrow()
    {
        // No arrow appears during a shot or while the broken-camera image is fading.
        if (!shoot && !LeanTween.isTweening(brokenCamera))
        {
            stillBall = true;
            geInstantiatedArrow = Instantiator.getInstance().InstantiateObject(geArrow);
            geInstantiatedArrow.transform.position = transform.position;
            // The arrow starts invisible at zero scale until the first drag sets its length.
            geInstantiatedArrow.transform.localScale = Vector3.zero;
            geInstantiatedArrow.transform.parent = gameObject.transform;
            EnableLight();
            // Found by name for the controller's aim direction.
            TopArrow = GameObject.Find("Top");
            BottomArrow = GameObject.Find("Bottom");
        }
    }

    void MoveAngryPeople()
    {
        foreach (StepsController step in listGradasController)
        {
            step.AnimationAngryPeople();
        }
        // Every call schedules its own stop 1.5 seconds later.
        Invoke("StopAnimationAngry", 1.5f);
    }

    void StopAnimationAngry()
    {
        foreach (StepsController step in listGradasController)
        {
            step.AnimationCancel();
        }
    }

    void EnableLight()
    {
        Brillo.SetActive(true);
        levelAnswersControllerLengua2b.AudioManager.PlayFX("Coger");
    }

    void DisableLight()
    {
        Brillo.SetActive(false);
        levelAnswersControllerLengua2b.AudioManager.PlayFX("Soltar");
    }

    void ShootToTheSide(bool left = false, bool back = false)
    {
        stillBall = false;
        // Marks the shot as already counted, so Update adds no second miss.
        goalPost = true;
        shoot = true;
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Collider2D>().isTrigger = false;
        GetComponent<Rigidbody2D>().gravityScale = 1f;
        GEFloor.GetComponent<Collider2D>().isTrigger = false;
        if (!back)
        {
            // Side miss: a diagonal push of magnitude 300·√2 with a matching spin, then a lateral
            // reset after two seconds.
            GetComponent<Rigidbody2D>().AddForce(new Vector2( left? -1 : 1,1) * 300f);
            GetComponent<Rigidbody2D>().AddTorque(left ? -15f : 15f);
            StartCoroutine(RestoreBall(2f, true));
        }
        else
        {
            cameraShoot = true;
            // Back shot: the ball grows from about 0.26 to 6 in 0.3 seconds, as if flying at the
            // camera, and the broken-camera image appears at 0.25 seconds.
            LeanTween.scale(gameObject, new Vector2(6f, 6f), 0.3f).setEase(LeanTweenType.easeInQuad).setOnComplete(StopBall);
            LeanTween.alpha(brokenCamera, 1f, 0.0001f).setDelay(0.25f);
            GetComponent<Rigidbody2D>().AddTorque(500f);
            StartCoroutine(RestoreBall(0.5f, false, true));
        }

        listGradasController[0].AngryPeopleSound();
        levelAnswersControllerLengua2b.failCont++;
        MoveAngryPeople();
    }

    void PreparingShoot()
    {

        GetComponent<Rigidbody2D>().isKinematic = false;
        // Detached so the shadow can shrink and move on its own instead of following the ball's
        // flight.
        geInstantiatedGEShadow.transform.parent = null;
        // Strength above 0.75 and below 2 gives type 1. Strength up to 0.75 reaches the second
        // case, type 2, since the band 0.75–1 is already taken. Strength of 2 or more gives type
        // 3. For example, 0.5 gives type 2, 1.2 type 1 and 2.3 type 3.
        if (changey > 0.75 && changey < 2)
        {
            NormalShoot(1);
        }
        else if (changey <= 1)
        {
            NormalShoot(2);
        }
        else
        {
            NormalShoot(3);
        }
    }

    void NormalShoot(int ShootType)
    {
        float Force;
        float Time;
        switch (ShootType)
        {
            case 1:
                Force = 5f;
                Time = 0.5f;
                break;
            case 2:
                Force = 5.5f;
                Time = 0.3f;
                break;
            default:
                Force = 3.5f;
                Time = 1.5f;
                break;
        }

        // The impulse is the direction × changey × Force: type 1 at changey 1.2 gives 6, type 3 at
        // 2.5 gives 8.75. Shrinking takes Time / changey, 0.5 / 1.2 ≈ 0.42 s in the first case. A
        // faster shrink crosses the post thresholds of 0.17 and 0.151 sooner.
        GetComponent<Rigidbody2D>().AddForce(mod * changey * Force, ForceMode2D.Impulse);
        LeanTween.scale(gameObject, new Vector2(0.15f, 0.15f), Time / changey);
        // The spin direction depends on the stored arrow rotation's x component; its size is 50 ×
        // changey.
        if (realArrowPosition.x > 181f)
        {
            GetComponent<Rigidbody2D>().AddTorque(-1f * changey * 50f);
        }
        else
        {
            GetComponent<Rigidbody2D>().AddTorque(changey * 50f);
        }
        LeanTween.scale(geInstantiatedGEShadow, new Vector2(0.15f, 0.15f), Time / changey);

        shoot = true;
        stillBall = false;
        // Lets the shadow's own script move it during the shot.
        geInstantiatedGEShadow.GetComponent<ShadowMovementLengua2b>().move = true;
        Estela.enabled = true;
        listGradasController[0].ShootSound();
    }
}
