/*
 * Handles aiming and firing from the hen. A press creates an arrow gauge under the "Ass" object
 * whose length ping-pongs. Dragging with the mouse, touch or the custom controller turns the hen
 * within set angle limits. On release, a bullet flies along the arrow's axis with a force that
 * grows with the arrow's length. Time is frozen while aiming if pauseOnDrag is set. The level
 * controller supplies the answer index and the gauge speed, and receives the end-of-shot
 * callbacks. canShoot enforces a 0.5 s cooldown. A release aimed into a set down-and-right range
 * fires no bullet: it only plays a squash effect and ends the shot.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Collider2D))]
public class DragShotMoverIngles4 : MonoBehaviour {

	public enum SnapDir
	{
		toward = 0,
		away = 1
	}

    /// <summary>
    /// Recomputed on every drag frame and read on release to choose the branch that fires no
    /// bullet.
    /// </summary>
    private bool fart;

	/// <summary>
	/// magBase caps the arrow length used as drag distance, and magMultiplier turns that length
	/// into force, so the defaults give at most 2 × 5 = 10.
	/// </summary>
	public float magBase = 2f;
	public float magMultiplier = 5f;
	public Vector3 dragPlaneNormal = Vector3.up;
	public SnapDir snapDirection = SnapDir.away;
	public bool overrideVelocity = true;
	public bool pauseOnDrag = true;

	private Vector3 forceVector;
	private float dragDistance;

	/// <summary>
	/// Cleared on each shot and restored 0.5 s later by WaitForStartShoot. Until then no new arrow
	/// or bullet is made.
	/// </summary>
	private bool canShoot = true;

    public GameObject GEBullet;
    public GameObject GECanon;

	public LevelControllerIngles4 levelControllerIngles4;

    public GameObject GEPen;
	public GameObject GEArrow;
	public GameObject GEnewArrow;
	public GameObject Arrow;
	public GameObject TopArrow;
	public GameObject BottomArrow;
    Vector3 LastMousePosition = Vector3.zero;
    private bool canDrag = false;

    private GameObject ass;

    /// <summary>
    /// pulsado marks a press that began on this hen. shootingPC is set after each release that has
    /// a controller and blocks drag handling until CreateArrow clears it.
    /// </summary>
    private bool pulsado = false;
    private bool shootingPC = false;
    public float maxArrowYScalePC;
    public float maxZAnglePC;
    public float minZAnglePC;
    // Use this for initialization
    void Start () {
		if (levelControllerIngles4 != null) {
            // Gives the bullet prefab the controller, so every instantiated bullet can call
            // FinishedBullet; this hen is also registered with the controller.
            GEBullet.GetComponent<BulletIngles4>().levelControllerIngles4 = levelControllerIngles4;
			levelControllerIngles4.geHen = this.gameObject;
		}
        
        ass = GameObject.Find("Ass");
        GEArrow.SetActive(false);
	}

    // Update is called once per frame
    void Update()
    {
        if (levelControllerIngles4 != null)
        {
            // Holding the pointer or the Take button drives aiming each frame, but only after a
            // press on the hen and before the release.
            if (Input.touchCount > 0 || Input.GetMouseButton(0) || (levelControllerIngles4.customController != null && levelControllerIngles4.customController.playerInput.Take.IsPressed))
            {
                if (pulsado && !shootingPC)
                {
                    OnMouseDragPC();
                }

            }

            if (Input.GetMouseButtonUp(0) || (levelControllerIngles4.customController != null && levelControllerIngles4.customController.playerInput.Take.WasReleased))
            {
                // The first call on a release clears canDrag, so any second call for the same
                // release does nothing.
                OnMouseUp();
            }
        }
    }
    

    void OnMouseDown(){
		forceVector = Vector3.zero;
		// Presses are ignored while the controller's waitToFinish is set.
		if (levelControllerIngles4 != null && !levelControllerIngles4.waitToFinish) {
            RealOnMouseDown();
        } 
	}
    
	public void RealOnMouseDown(){
        pulsado = true;
        // Time freezes only when a shot can really be aimed: pauseOnDrag is on, the cooldown is
        // over and the answer index is not -1.
        if (pauseOnDrag && canShoot && levelControllerIngles4 != null && levelControllerIngles4.GetAnwerIndex() != -1) {
			Time.timeScale = 0;
		}
		if (levelControllerIngles4 != null) {
			if (levelControllerIngles4.GetAnwerIndex() != -1) {
                if (canShoot)
                {
                    CreateArrow();
                }
            } else {
				// With an index of -1 the controller is told through NoHayHuevos and no arrow is
				// made.
				levelControllerIngles4.NoHayHuevos(this.gameObject);
			}
		}
        transform.rotation = Quaternion.Euler(0, 0, 0);
	}
    
   
    void OnMouseDragPC(){
        if (canDrag)
        {
            Vector3 mousedif = Vector3.zero;
            if (levelControllerIngles4 != null)
            {
                if (Input.touchCount > 0)
                {
                    // Negated because n subtracts this y, so an upward touch or stick move
                    // increases the angle.
                    mousedif = Input.GetTouch(0).deltaPosition * -1;
                }
                else if (levelControllerIngles4.customController != null)
                {
                    mousedif = (Vector3)levelControllerIngles4.customController.playerInput.Move.Value * -1;
                }
            }

            Arrow.gameObject.transform.localEulerAngles = new Vector3(0, 0, 90);
            // Shifts the hen by 90° so n is in the same frame as the pointer angle below, which
            // also has 90° added; the −90 after clamping removes the offset.
            this.gameObject.transform.eulerAngles += new Vector3(0, 0, 90);
            float n = transform.eulerAngles.z - mousedif.y;

            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Input.touchCount > 0)
            {
                mousePosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            }


            // When the pointer has moved or a touch is active, the angle from the hen to the
            // pointer replaces the delta-based angle. A pointer straight above gives atan2 = 90°,
            // so n = 180°.
            if (LastMousePosition != mousePosition || Input.touchCount > 0)
            {
                float angleRad = Mathf.Atan2(mousePosition.y - transform.position.y, mousePosition.x - transform.position.x);
                n = 180.0f / Mathf.PI * angleRad + 90.0f;
            }

            LastMousePosition = mousePosition;

            // Clamped before the 90° offset is removed, so minZAnglePC and maxZAnglePC are
            // expressed in the offset frame.
            this.gameObject.transform.eulerAngles = new Vector3(0, 0, Mathf.Clamp(n, minZAnglePC, maxZAnglePC));
            this.gameObject.transform.eulerAngles += new Vector3(0, 0, -90);

            // Drag distance is the arrow's current Y scale capped at magBase, and a result under 1
            // unit of force is dropped to zero. For example, 0.1 × 5 = 0.5 gives no force.
            dragDistance = Mathf.Clamp(Arrow.transform.localScale.y, 0, magBase);
			if( dragDistance*magMultiplier < 1){dragDistance = 0;}
			

			Vector3 positions = Arrow.transform.GetChild(0).transform.position - Arrow.transform.GetChild(1).transform.position;

			// This reduces to the negated vector between the arrow's first two children, so the
			// preview force points from child 0 to child 1.
			forceVector = (this.transform.position - positions ) - this.transform.position;
			forceVector.Normalize();
			forceVector *= dragDistance * magMultiplier;

            // Flags forces with positive x, y below −8 and x under 40.
            if (forceVector.x > 0 && forceVector.y < -8.0f && forceVector.x < 40.0f && forceVector.y < -8.0f)
            {
                fart = true;
            }
            else fart = false;
        }
		
    }

	void OnMouseUp(){
        if (canDrag)
        {
            
            // Plays the squash pulse and closes the shot through FinishedBullet without spawning a
            // bullet or starting the cooldown.
            if (fart)
            {
                fart = false;
                if (pauseOnDrag)
                {
                    Time.timeScale = 1;
                }

                // Two ping-pong X-scale tweens, the second starting 0.05 s later, make a short
                // squash-and-stretch pulse.
                LeanTween.scaleX(gameObject, 0.1330011f, 0.05f).setLoopPingPong().setRepeat(1);
                LeanTween.scaleX(gameObject, 0.1569375f, 0.05f).setLoopPingPong().setDelay(0.05f).setRepeat(1);

                if (levelControllerIngles4 != null)
                {
                    levelControllerIngles4.FinishedBullet();
                }
            }
            else
            {
                if (overrideVelocity)
                {
                    // Pushes against the hen's current velocity.
                    GetComponent<Rigidbody2D>().AddForce(-GetComponent<Rigidbody2D>().velocity);
                }

                if (GEArrow != null)
                {
                    GEArrow.SetActive(false);
                }
                int force = 1;

                if (levelControllerIngles4 != null)
                {
                    if (levelControllerIngles4.GetAnwerIndex() != -1)
                    {
                        if (canShoot)
                        {
                            // Stops the gauge tween so the arrow length read below stays as it was
                            // at release.
                            LeanTween.cancel(Arrow);
                            canShoot = false;
                            levelControllerIngles4.AudioShootHen();

                            LeanTween.scaleX(gameObject, 0.1330011f, 0.05f).setLoopPingPong().setRepeat(1);
                            LeanTween.scaleX(gameObject, 0.1569375f, 0.05f).setLoopPingPong().setDelay(0.05f).setRepeat(1);




                            Instantiate(GEPen, GECanon.transform.position, Quaternion.identity);
                            GameObject PF = Instantiate(GEBullet, GECanon.transform.position, Quaternion.identity) as GameObject;
                            // The clone keeps the prefab name without the "(Clone)" suffix Unity
                            // adds.
                            PF.name = GEBullet.name;

                            PF.transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z);
                            // The bullet carries the answer index that was current at release.
                            PF.GetComponent<BulletIngles4>().answerindex = levelControllerIngles4.GetAnwerIndex();

                            dragDistance = Mathf.Clamp(Arrow.transform.localScale.y, 0, magBase);
                            if (dragDistance * magMultiplier < 1) { dragDistance = 0; }


                            Vector3 positions = Arrow.transform.GetChild(0).transform.position - Arrow.transform.GetChild(1).transform.position;

                            // This has the opposite sign to the drag preview, so the bullet is
                            // pushed from child 1 toward child 0.
                            forceVector = -1.0f * ((this.transform.position - positions) - this.transform.position);
                            forceVector.Normalize();
                            forceVector *= dragDistance * magMultiplier;


                            PF.GetComponent<Rigidbody2D>().AddForce(force * forceVector);
                            levelControllerIngles4.cogido = true;
                            StartCoroutine(WaitForStartShoot(0.5f));
                        }
                    }
                    else
                    {
                        levelControllerIngles4.NoHayHuevos(this.gameObject);
                    }

                    if (pauseOnDrag)
                    {
                        Time.timeScale = 1;
                    }

                    // AfterMouseUp runs on every release outside the no-bullet branch, whether or
                    // not a bullet was fired.
                    levelControllerIngles4.AfterMouseUp();
                }
            }

            // The arrow is destroyed on every release handled here; the next press builds a fresh
            // one in CreateArrow.
            Object.Destroy(Arrow);
            canDrag = false;
            pulsado = false;
            if (!fart && levelControllerIngles4 != null)
            {
                shootingPC = true;
            }
        }
	}

	IEnumerator WaitForStartShoot(float sec){
		yield return new WaitForSeconds (sec);
		canShoot = true;
	}


	/// <summary>
	/// Builds a new gauge on each press. It is parented to "Ass", starts at Y scale 0.1 and is
	/// turned 90°. LeanTween then loops its Y scale to 5 and back, using the difficulty value as
	/// the duration of each half cycle.
	/// </summary>
	void CreateArrow(){
        Arrow = GameObject.Instantiate<GameObject>(GEnewArrow);
        Arrow.transform.position = ass.transform.position;
        Arrow.transform.localScale = new Vector3(Arrow.transform.localScale.x, 0.1f, Arrow.transform.localScale.z);
        Arrow.transform.parent = ass.transform;
        Arrow.transform.localEulerAngles = new Vector3(0, 0, 90);
        Arrow.name = "Arrow";

        // Looked up by name in the scene after the new arrow exists.
        TopArrow = GameObject.Find("TopArrow");
        BottomArrow = GameObject.Find("BottomArrow");
        canDrag = true;
        // Clearing shootingPC lets Update pass drag input to OnMouseDragPC for this new arrow.
        shootingPC = false;
        LeanTween.scaleY(Arrow, 5f, levelControllerIngles4.getActualDifficulty()).setLoopPingPong();
    }
}
