/*
 * Moves the head of a segmented creature along waypoints taken from GEGroupRoad and drags the body
 * segments in geGroupLetris behind it at a fixed spacing. Update runs RealUpdate only while the
 * level controller allows play and canMove is set; RealUpdate then walks from waypoint to waypoint
 * through GotoRoad, stands still while waitDraw is set, or, once lastPointExists and goToDraw are
 * set, launches a scaled jump toward lineFollowColliderLengua5.goToLastPosition. Presses arrive
 * through CabezaPresionada and CabezaSoltada and let the level controller judge the pick. Reaching
 * GEBurrowPosition mid-jump ends the flight, and hint texts appear on a random timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HeadFollowLineControllerLengua5 : MonoBehaviour {
	
	/// <summary>
	/// True while heading for the current target; cleared on arrival or by PararLetris and
	/// PararMovimiento.
	/// </summary>
	private bool movetoPoint = false;

	private bool destroy = false;

	/// <summary>
	/// Target x rounded to two decimals; the head's rounded x is compared against it to decide
	/// arrival.
	/// </summary>
	private float positionTargetX ;

	private float positionTarget ;

    private Vector3 target ;

    /// <summary>
    /// Body segments in chain order; each one is placed relative to the entry before it in
    /// RealUpdate.
    /// </summary>
    public GameObject[] geGroupLetris = new GameObject[0];
	
	public LevelControllerLengua5 levelControllerLengua5;

    public LineFollowColliderLengua5 lineFollowColliderLengua5;

	private float speedTopoint = 1;

	/// <summary>
	/// Step speed for road walking: Start takes it from the controller's difficulty, ErrorLetris
	/// sets 4 and a wrap past the last waypoint sets 5.
	/// </summary>
	public float speedToRoad = 1;

    GameObject[] geRoads;

    /// <summary>
    /// Index into geRoads of the waypoint being walked to.
    /// </summary>
    int roadActual = 0;

    public bool canMove = true;

    public bool waitDraw = false;

    public bool goToDraw = false;

    /// <summary>
    /// Set on entering the burrow during a jump; from then on RealUpdate only keeps the head moving
    /// in lastOrientation.
    /// </summary>
    private bool getLastPosition = false;

    private Vector3 lastOrientation = new Vector3(0,0,0);

    public int answerindex;

    public bool touchRight = false;

    bool animationStop = false;

    private GameObject GEDoor;

    /// <summary>
    /// Together with goToDraw, switches RealUpdate from road walking to the jump branch.
    /// </summary>
    public bool lastPointExists = false;

    public GameObject GEAlphaHeadLetris;

    private GameObject GEInstantiateAlphaHeadLetris;

    public bool ontouch = false;

    /// <summary>
    /// Head position from the previous jump-branch frame, used to turn the sprite along its actual
    /// motion.
    /// </summary>
    Vector3 lastPositionHead = new Vector3(0,0,0);

    public bool canTouch;

    public GameObject DetectorDedo;

    /// <summary>
    /// Set on the first accepted press; switches the hint texts from the go-home set to the
    /// jump-home set.
    /// </summary>
    private bool PreparadoParaSalto = false;

    private Vector3 TargetAleatorio;

    private GameObject TextoGO;

    /// <summary>
    /// Text keys, resolved through LTController.getText before display.
    /// </summary>
    private string[] TextosIrACasa = new string[] { "lengua5a_labelGoHome_1", "lengua5a_labelGoHome_2", "lengua5a_labelGoHome_3",
                                                    "lengua5a_labelGoHome_4", "lengua5a_labelGoHome_5"};

    private string[] TextosSaltarACasa = new string[] { "lengua5a_labelJumpHome_1", "lengua5a_labelJumpHome_2", "lengua5a_labelJumpHome_3",
                                                        "lengua5a_labelJumpHome_4", "lengua5a_labelJumpHome_5"};

    public bool                                         Saltando = false;

    public List<string>                                 textGroup = new List<string>();

    /// <summary>
    /// Cleared after a rejected pick, which ends the repeating hint loop at its next tick.
    /// </summary>
    private bool                                        MostrarTexto = true;

	// Use this for initialization
	void Start () {

		if (levelControllerLengua5 != null) {
			speedToRoad = levelControllerLengua5.getActualDifficulty ();
		}

        GameObject geroadTemp;

        geroadTemp = GameObject.Find("GEGroupRoad");

        // A child is stored only if its name equals GERoad plus the next expected index, so
        // waypoints must appear among the children in numeric order; the array is sized by child
        // count, so e.g. children GERoad0, Sign, GERoad1 fill slots 0 and 1 and leave slot 2 null.
        if (geroadTemp.transform.childCount != 0)
        {
            geRoads = new GameObject[geroadTemp.transform.childCount];
            int index = 0;
            foreach (Transform tempgo in geroadTemp.transform)
            {
                if (tempgo.gameObject.name.Equals("GERoad" + (index)))
                {
                    geRoads[index] = tempgo.gameObject;
                    index++;
                }
            }
        }

        StartAnimationLetris();

        // The BoxCollider2D stays off until AnimacionSaltoVerticalHastaCasa enables it for the
        // jump.
        GetComponent<BoxCollider2D>().enabled = false;

        // Integer Random.Range gives 0, 1 or 2, and the same value is waited twice (here and as
        // the first MostrarTextoEn delay); e.g. 2 shows the first hint after 4 s.
        StartCoroutine(DelayMostrarTextos(UnityEngine.Random.Range(0,3)));
	}

    /// <summary>
    /// Replaces any previous hint with a new floating text near the head, offset up to 0.5 left or
    /// right and 0.35 to 0.75 up, and tilted up to 5 degrees either way.
    /// </summary>
    public void NuevoTexto(string Texto,float tiempo = 2,int fontsizeAux = 50){
        
        float distX = 0.5f;
        float distY = 0.5f;

        if(levelControllerLengua5 != null){
            levelControllerLengua5.AudioManager.PlayFX("Interrogante");
        }

        // Only one hint exists at a time; the old one is destroyed before the new one spawns.
        if(TextoGO != null){
            Destroy(TextoGO);
        }

        if(levelControllerLengua5 != null){
            TextoGO = (GameObject) Instantiate(levelControllerLengua5.Prefab_TextoEfimero,transform.position + UnityEngine.Random.Range(-distX,distX)*Vector3.right + UnityEngine.Random.Range(distY*0.7f,distY*1.5f)*Vector3.up,Quaternion.Euler(0,0,UnityEngine.Random.Range(-10.0f*distX,10.0f*distX)));
        }

        if(TextoGO != null){
            TextoGO.GetComponent<TextoEfimero>().Inicializar(LTController.getInstance().getText(Texto),tiempo);
        }

        if(TextoGO != null){
            TextoGO.GetComponent<TextoEfimero>().TextGO.GetComponent<TextMesh>().fontSize = fontsizeAux;
        }
    }

    /// <summary>
    /// Self-rescheduling hint loop: each tick shows a random key from the set matching the current
    /// phase, then schedules the next tick 2 to 9 seconds later, since integer Random.Range
    /// excludes 10.
    /// </summary>
    IEnumerator MostrarTextoEn(float secs){
        yield return new WaitForSeconds(secs);

        if(MostrarTexto){
            if (PreparadoParaSalto) {
                // While jumping no text is shown, but the loop still reschedules.
                if(!Saltando){
                    NuevoTexto(TextosSaltarACasa[UnityEngine.Random.Range(0,TextosSaltarACasa.Length)],2,50);
                }
            } else {
                NuevoTexto(TextosIrACasa[UnityEngine.Random.Range(0,TextosIrACasa.Length)],2,50);
            }
            StartCoroutine(MostrarTextoEn(UnityEngine.Random.Range(2,10)));
        }
    }

    IEnumerator DelayMostrarTextos(float secs){
        yield return new WaitForSeconds(secs);

        StartCoroutine(MostrarTextoEn(secs));
    }

    /// <summary>
    /// Both branches replace the overlay child built from GEAlphaHeadLetris; levels 1 and 3 tint
    /// the head green and pulse both overlay and head alpha without end, other levels tint it
    /// magenta and only fade the overlay out.
    /// </summary>
    public void SetColorHead(){
        if (levelControllerLengua5 != null) {

            if (levelControllerLengua5.level == 1 || levelControllerLengua5.level == 3) {
                if (GEInstantiateAlphaHeadLetris != null)
                {
                    Destroy(GEInstantiateAlphaHeadLetris);
                }
                GEInstantiateAlphaHeadLetris = Instantiate(GEAlphaHeadLetris) as GameObject;
                GEInstantiateAlphaHeadLetris.transform.parent = this.gameObject.transform;
                GEInstantiateAlphaHeadLetris.transform.localScale = new Vector3(1, 1, 0);
                GEInstantiateAlphaHeadLetris.transform.localPosition = new Vector3(0, 0, 0);

                LeanTween.alpha(GEInstantiateAlphaHeadLetris, 0.0f, 0.5f).setLoopPingPong().setRepeat(-1);

                gameObject.GetComponent<SpriteRenderer>().color = new Color(0f, 1f, 0f, 1f);
                LeanTween.alpha(gameObject, 0.7f, 0.5f).setLoopPingPong().setRepeat(-1);
            }
            else {

                if (GEInstantiateAlphaHeadLetris != null)
                {
                    Destroy(GEInstantiateAlphaHeadLetris);
                }
                GEInstantiateAlphaHeadLetris = Instantiate(GEAlphaHeadLetris) as GameObject;
                GEInstantiateAlphaHeadLetris.transform.parent = this.gameObject.transform;
                GEInstantiateAlphaHeadLetris.transform.localScale = new Vector3(1, 1, 0);
                GEInstantiateAlphaHeadLetris.transform.localPosition = new Vector3(0, 0, 0);

                LeanTween.alpha(GEInstantiateAlphaHeadLetris, 0.0f, 0.1f);

                gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 1f, 1f);
            }
        }
    }

    /// <summary>
    /// Acts once per press through ontouch, and only if touching is allowed or the creature is
    /// already stopped. A stopped creature just restarts its pulse; otherwise, unless touchRight or
    /// the controller's rightLetris is set, it stops itself, calls StopAllLetris with its own name
    /// and asks OnSelectedLetris about answerindex, and a false result shows the determiner hint
    /// and ends the hint loop.
    /// </summary>
    public void CabezaPresionada(){
        if (levelControllerLengua5 != null && !levelControllerLengua5.waitToFinish) {
            if( !ontouch ) {
                if ( canTouch || waitDraw ){
                    ontouch = true;
                    if (waitDraw)
                    {
                        if (GEInstantiateAlphaHeadLetris != null)
                        {
                            LeanTween.alpha(GEInstantiateAlphaHeadLetris, 1f, 0.1f);
                            LeanTween.alpha(GEInstantiateAlphaHeadLetris, 0f, 0.5f).setLoopPingPong().setRepeat(-1).setDelay(0.2f);
                        }
                        LeanTween.alpha(gameObject, 0.7f, 0.5f).setLoopPingPong().setRepeat(-1).setDelay(0.2f);
                    }
                    else if (!touchRight && !waitDraw && !levelControllerLengua5.rightLetris) {
                        PararLetris();
                        levelControllerLengua5.StopAllLetris(gameObject.name);
                        if (!levelControllerLengua5.OnSelectedLetris(gameObject,answerindex)) {
                            NuevoTexto("lengua5a_labelNoDeterminante",3,40);
                            MostrarTexto = false;
                        }
                    }
                    // Runs for every accepted press, whichever branch above ran.
                    levelControllerLengua5.IniciarMarcarPuertas();
                    PreparadoParaSalto = true;
                }
            }
        }
    }

    /// <summary>
    /// Freezes the creature: waitDraw makes RealUpdate skip road movement, the head turns green and
    /// the leg animations stop.
    /// </summary>
    public void PararLetris(){
        waitDraw = true;
        gameObject.GetComponent<SpriteRenderer> ().color = new Color (0f, 1f, 0f, 1f);
        movetoPoint = false;
        getLastPosition = false;
        StopAnimationLetris ();
    }

    /// <summary>
    /// On release of a stopped head, fades the overlay out and the head back to opaque, then after
    /// 0.15 s, once those 0.1 s fades are done, cancels the overlay's tweens so its looping pulse
    /// ends.
    /// </summary>
    public void CabezaSoltada(){
        ontouch = false;
        if(waitDraw){
            LeanTween.alpha(GEInstantiateAlphaHeadLetris, 0f, 0.1f);
            LeanTween.alpha(gameObject,1f,0.1f);
            StartCoroutine(WaitForCancelAnimations(0.15f));
        }
    }

    IEnumerator WaitForCancelAnimations(float sec){
        yield return new WaitForSeconds (sec);
        if (GEInstantiateAlphaHeadLetris != null) {
            LeanTween.cancel (GEInstantiateAlphaHeadLetris);
        }
    }

    /// <summary>
    /// Flashes every segment black and sets the speed to 4; 0.25 s later the segments are
    /// recoloured, the head tint is re-applied, the legs restart and waitDraw is cleared so road
    /// walking resumes.
    /// </summary>
    public void ErrorLetris(){
        for(int index =0 ;index < geGroupLetris.Length ; index ++){
            geGroupLetris[index].GetComponent<SpriteRenderer>().color = new Color(0,0,0);   
        }
        speedToRoad = 4;
        StartCoroutine (WaitForContinueRoad (0.25f));
    }

    IEnumerator WaitForContinueRoad(float sec){
        yield return new WaitForSeconds (sec);
        for(int index =0 ;index < geGroupLetris.Length ; index ++){
            geGroupLetris[index].GetComponent<SpriteRenderer>().color = new Color(255,255,255);   
        }
        SetColorHead();
        StartAnimationLetris ();
        waitDraw= false;
    }

    IEnumerator MovimientoPatasPares(GameObject Objeto,float seconds){
        yield return new WaitForSeconds (seconds);
        if (Objeto != null) {
            // Stopping first makes Play begin the clip from its start.
            Objeto.GetComponent<Animation> ().Stop ();
            Objeto.GetComponent<Animation> ().Play ();
        }
    }

    /// <summary>
    /// Plays each "pins" child animation across the segments and then the head, alternating: every
    /// second one starts 0.2 s late through MovimientoPatasPares, so neighbouring legs move out of
    /// step. The alternation carries over from the last segment to the head.
    /// </summary>
    public void StartAnimationLetris(){
        animationStop = false;
        bool impar = false;
        if (geGroupLetris != null) {
            for (int index = 0; index < geGroupLetris.Length; index++) {
                if (geGroupLetris [index].transform.childCount != 0) {
                    foreach (Transform child in geGroupLetris[index].transform) {
                        if (child.gameObject.name.Equals ("pins")) {
                            if (impar) {
                                StartCoroutine (MovimientoPatasPares (child.gameObject, 0.2f));
                            } else {
                                child.gameObject.GetComponent<Animation> ().Play ();
                            }
                            impar = !impar;
                        }   
                    }
                }
            }
        }

        if (gameObject.transform.childCount != 0) {
            foreach (Transform child in gameObject.transform) {
                if (child.gameObject.name.Equals ("pins")) {
                    if (impar) {
                        StartCoroutine (MovimientoPatasPares (child.gameObject, 0.2f));
                    } else {
                        child.gameObject.GetComponent<Animation> ().Play ();
                    }
                    impar = !impar;
                }   
            }
        }
    }

    /// <summary>
    /// Stops every "pins" animation on segments and head and sets animationStop, which the jump
    /// branch of RealUpdate uses to restart them.
    /// </summary>
    public void StopAnimationLetris(){
        animationStop = true;
        for (int index =0; index < geGroupLetris.Length; index ++){
            if(geGroupLetris[index] != null && geGroupLetris[index].transform.childCount != 0){
                foreach (Transform child in geGroupLetris[index].transform) {
                    if(child.gameObject.name.Equals("pins")) {
                        child.gameObject.GetComponent<Animation>().Stop();
                    }   
                }
            }
        }

        if (gameObject.transform.childCount != 0) {
            foreach (Transform child in gameObject.transform) {
                if(child.gameObject.name.Equals("pins")) {
                    child.gameObject.GetComponent<Animation>().Stop();
                }   
            }
        }
    }

    /// <summary>
    /// Launches the jump to goToLastPosition. The head squashes to 0.8 scale, grows to 1.4 while
    /// moving to the midpoint, then shrinks to 0.8 while moving to the end; each phase lasts a base
    /// time plus 0.05 s per unit of distance. For distance 10: squash 0.55 s, each flight half 0.75
    /// s.
    /// </summary>
    void AnimacionSaltoVerticalHastaCasa(){
        // Clears running head tweens such as the alpha pulse before the jump tweens are added.
        LeanTween.cancel(this.gameObject);

        Vector3 scaleAnt    = transform.localScale;

        Vector3 posicionIni = transform.position;
        Vector3 posicionEnd = lineFollowColliderLengua5.goToLastPosition;
        Vector3 posicionMiddle = (posicionIni + posicionEnd)/2;

        transform.eulerAngles = new Vector3(0,0,Vector3.Angle(posicionIni,posicionEnd));

        // The circle collider goes off and the box collider on for the flight; the burrow trigger
        // in OnTriggerEnter2D acts only while Saltando is true.
        GetComponent<CircleCollider2D>().enabled = false;
        transform.localEulerAngles = new Vector3(0,0,180);
        Saltando = true;
        StopAnimationLetris();

        GetComponent<Reubicador>().SortingOrder = 500;
        GetComponent<BoxCollider2D>().enabled = true;

        float cte = 0.05f;

        float tiempoScaleIni = 0.05f + Vector3.Distance(posicionIni,posicionEnd)*cte;
        LeanTween.scale(this.gameObject,scaleAnt*0.8f,tiempoScaleIni);
        float tiempoInicial = tiempoScaleIni;

        StartCoroutine(IniciarSalto(tiempoInicial));

        float tiempo1 = 0.25f + Vector3.Distance(posicionIni,posicionEnd)*cte;
        LeanTween.scale(this.gameObject,scaleAnt*1.4f,tiempo1).setDelay(tiempoInicial).setEase(LeanTweenType.easeOutQuad);
        // Moves start half a squash after their matching scale; for distance 10 the first half
        // runs from 0.825 s to 1.575 s and the second starts at 1.575 s, so the halves join
        // without a gap.
        LeanTween.move(this.gameObject,posicionMiddle,tiempo1).setDelay(tiempoInicial + tiempoScaleIni/2);

        tiempoInicial += tiempo1;

        // Fires when the first flight half's scale ends, so a correct door opens before landing.
        StartCoroutine(EsperarParaAbrirPuerta(tiempoInicial));

        float tiempo2 = 0.25f + Vector3.Distance(posicionIni,posicionEnd)*cte;
        LeanTween.move(this.gameObject, posicionEnd,tiempo2).setDelay(tiempoInicial + tiempoScaleIni/2); 
        LeanTween.scale(this.gameObject, scaleAnt*0.8f ,tiempo2).setDelay(tiempoInicial).setEase(LeanTweenType.easeInQuad);

        tiempoInicial += tiempo2;

        GameObject letris = new GameObject();
        // Per-segment stagger step, one twentieth of the head's total jump time; for distance 10
        // that is 2.05 / 20 = 0.1025 s.
        float tiempoDelayCola = tiempoInicial/20;
        for(int i=0; i < geGroupLetris.Length; i++) {
            letris = geGroupLetris[i];

            letris.GetComponent<LetrisBodyLengua5>().Saltando = true;

            letris.transform.rotation = this.transform.rotation;
            letris.GetComponent<Reubicador>().SortingOrder = 500;

            // Counts from the tail end of the array: index 0 gets the largest delay, the last
            // index a single step.
            int d = geGroupLetris.Length - i;

            LeanTween.scale(letris,scaleAnt*0.8f,tiempoScaleIni).setDelay(d*tiempoDelayCola);
            LeanTween.scale(letris,scaleAnt*0.8f,tiempoScaleIni).setDelay(d*tiempoDelayCola);

            // Reset for each segment, so every segment uses the same base schedule shifted only by
            // its own delay, and ends at 0.5 scale.
            tiempoInicial = tiempoScaleIni;

            LeanTween.scale(letris,scaleAnt*1.4f,tiempo1).setDelay(tiempoInicial+d*tiempoDelayCola).setEase(LeanTweenType.easeOutQuad);

            tiempoInicial += tiempo1;

            LeanTween.scale(letris,scaleAnt*0.5f,tiempo2).setDelay(tiempoInicial+d*tiempoDelayCola).setEase(LeanTweenType.easeInQuad);  

            tiempoInicial += tiempo2;
        }
    }
        
    IEnumerator IniciarSalto(float Secs){
        yield return new WaitForSeconds(Secs);

        if(levelControllerLengua5 != null){
            levelControllerLengua5.AudioManager.PlayFX("Salto");
        }
    }

    IEnumerator EsperarParaAbrirPuerta(float Secs){
        yield return new WaitForSeconds(Secs);

        // The door opens only if the controller has a chosen door and IsPuertaCorrecta reports it
        // correct.
        if(levelControllerLengua5 != null && levelControllerLengua5.PuertaElegida != null && levelControllerLengua5.IsPuertaCorrecta()){
 
            levelControllerLengua5.AudioManager.PlayFX("AbrirPuerta");
            levelControllerLengua5.PuertaElegida.GetComponent<DoorControllerLengua5>().OpenDoor();
        }
    }

	// Update is called once per frame
	void Update () {
        // The hint follows the head horizontally only; it keeps its own y and z.
        if (TextoGO != null) {
            TextoGO.transform.position = new Vector3 (transform.position.x, TextoGO.transform.position.y,TextoGO.transform.position.z);
        }

		if (levelControllerLengua5 != null && !levelControllerLengua5.waitToFinish && canMove && levelControllerLengua5.menuGames.actualScreen == StatusMenuGames.Game) {
			RealUpdate ();
		}

	}

    void RealUpdate(){
        // Jump branch. With nothing moving and the burrow not yet entered, the first frame starts
        // the jump; Saltando keeps it from starting twice.
        if(lastPointExists && goToDraw){
            if(animationStop){
                StartAnimationLetris();
            }

            if(!movetoPoint && !destroy && !getLastPosition){

                if(!Saltando){
                    AnimacionSaltoVerticalHastaCasa();
                }
            } else {
                // After the burrow is entered the head keeps translating along lastOrientation at
                // speedTopoint.
                if(getLastPosition){
                    transform.localEulerAngles = lastOrientation;
                    transform.Translate(Vector3.forward * Time.deltaTime * speedTopoint);  
                } else if(movetoPoint && !destroy && !getLastPosition){
                    transform.LookAt(target);
                    transform.Translate(Vector3.forward * Time.deltaTime * speedTopoint);  
                    lastOrientation = transform.localEulerAngles;
                    transform.localEulerAngles = new Vector3(0,0,180);
                    positionTarget = (float) Math.Round(transform.position.x,2);
                    // Here arrival counts once rounded x is at or above the target x, the opposite
                    // test to road walking.
                    if(positionTarget >= positionTargetX && !destroy){
                        PararMovimiento();
                    }
                }

                Vector3 posActual = transform.position;

                // Turns the head along its real motion: Atan2(dx, dy) measures from +y, so moving
                // straight right gives 90 degrees and a Z angle of -90 + 90 = 0.
                if (posActual != lastPositionHead) {
                    float angle = Mathf.Atan2(posActual.x - lastPositionHead.x, posActual.y - lastPositionHead.y);
                    float angleGrados = angle * Mathf.Rad2Deg;
                    transform.eulerAngles = new Vector3(0, 0, (-angleGrados) + 90);
                }

                lastPositionHead = posActual;
            }
        } else if(!waitDraw) {
            if(!movetoPoint && !destroy){
                GotoRoad();
            } 
            
            if(movetoPoint && !destroy){
                // LookAt aims forward at the target only for this frame's Translate; the rotation
                // is then reset to 180 degrees about Z.
                transform.LookAt(target);
                transform.Translate(Vector3.forward * Time.deltaTime * speedToRoad); 

                transform.localEulerAngles = new Vector3(0,0,180);

                positionTarget = (float) Math.Round(transform.position.x,2);
                // Arrival counts once rounded x is at or below the target x, so a waypoint already
                // to the right counts as reached at once; the next frame calls GotoRoad for the
                // following one.
                if(positionTarget <= positionTargetX && !destroy){
                    roadActual ++;
                    movetoPoint = false;
                }
            }
        }

        // Holds each body segment without its own head controller at 1.2 times its y scale from
        // the previous entry, along their current direction; e.g. scale 0.5 keeps 0.6 spacing.
        // Entries are handled in order, so each follows an already placed one.
        for (int index = 0; index < geGroupLetris.Length; index++) {
            if (geGroupLetris [index] != null && geGroupLetris[index].GetComponent<HeadFollowLineControllerLengua5>() == null && geGroupLetris[index - 1] != null) {
                Vector3 offset = geGroupLetris [index].transform.position - geGroupLetris [index - 1].transform.position;
                // Set the desired distance
                offset = offset.normalized * geGroupLetris[index].transform.localScale.y*1.2f;
                geGroupLetris [index].transform.position = offset + geGroupLetris [index - 1].transform.position;
                geGroupLetris [index].transform.localEulerAngles = new Vector3(0,0,180);

            }  
        }
    }

    public void PararMovimiento(){
        movetoPoint = false;
    }

	/// <summary>
	/// Picks the next waypoint. Past the last one the head jumps back to GELetrisPosition and
	/// restarts at waypoint 0 at speed 5; after the target is set, a false
	/// CheckIfLetrisCorrecto(answerindex) stops the creature, otherwise the controller continues
	/// the exercise, or takes the bonus path when level5Bonus is set.
	/// </summary>
	private void GotoRoad(){
        bool  goToIni = false;
        if (roadActual > geRoads.Length - 1) {
            if (levelControllerLengua5 != null) {
                transform.position = levelControllerLengua5.GELetrisPosition.transform.position;
            }
            speedToRoad = 5;
            roadActual = 0;
            goToIni = true;
        }
        
        target = geRoads [roadActual].transform.position;

        // Waypoints with viewport x below -1, more than a view width off the left, are skipped by
        // recursing to the next index; e.g. -1.5 is skipped, -0.5 is used.
        if (Camera.main.WorldToViewportPoint(target).x < -1) {
            roadActual ++;
            GotoRoad();
        } else {
            // Both x values are rounded to two decimals, so arrival is judged at 0.01 resolution.
            positionTarget = (float) Math.Round(transform.position.x,2);
            positionTargetX = (float) Math.Round(target.x,2);
            movetoPoint = true;
        }

        if (goToIni && levelControllerLengua5 != null) {
            if (!levelControllerLengua5.CheckIfLetrisCorrecto (answerindex)) {
                PararLetris ();
            } else if(!levelControllerLengua5.level5Bonus){
                levelControllerLengua5.DestruirLetrisYContinuarEjercicio ();
            } else {
                levelControllerLengua5.NextExerciseBonus5Level (true, false);
            }
        }
    }



	void OnTriggerEnter2D(Collider2D other){

		if (other.gameObject.name.Equals ("GEPositionFollow")) {
			other.gameObject.GetComponent<Renderer> ().enabled = false;
		}

		if (other.gameObject.name.Equals ("GEDoorController")) {
			// Remembers the most recently touched door, which EnterHeadBurrow receives; it stays
			// null if none was touched.
			GEDoor = other.gameObject;
		}

		// Entering the burrow mid-jump turns off both colliders so this fires once, switches
		// RealUpdate to the lastOrientation drift, hides head and child renderers, shows OK or
		// WRONG from EnterHeadBurrow's result, and gives every segment the burrow position as
		// targetFinal.
		if (other.gameObject.name.Equals ("GEBurrowPosition")  && Saltando ) {

			GetComponent<BoxCollider2D> ().enabled = false;
            GetComponent<CircleCollider2D>().enabled = false;
            getLastPosition = true;
			gameObject.GetComponent<Renderer> ().enabled = false;

			if (transform.childCount != 0) {
				foreach (Transform child in transform) {
					if(child.gameObject.GetComponent<Renderer>() != null){
						child.gameObject.GetComponent<Renderer> ().enabled = false;
					}
				}
			}

			if (levelControllerLengua5 != null) {
				if(levelControllerLengua5.EnterHeadBurrow(GEDoor,answerindex)){
					NuevoTexto("lengua5a_labelOK",3,50);
				} else {
					NuevoTexto("lengua5a_labelWRONG",3,50);
				}
			}

 		
			for (int index = 0; index < geGroupLetris.Length; index++) {
				geGroupLetris [index].GetComponent<LetrisBodyLengua5>().targetFinal = other.gameObject.transform.position;
			}
		}
	}
}
