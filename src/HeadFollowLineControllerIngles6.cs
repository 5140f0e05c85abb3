/*
 * Moves a game object each frame along its local right axis and turns it toward a heading that
 * depends on the input mode. In touch mode the heading points at the last pressed screen point,
 * projected into the world. In PC mode it follows either the mouse cursor angle or left/right
 * input added onto the last angle. Holding input raises the speed. Trigger contacts, matched by
 * object name, are reported to the level controller as answers, bonuses or deaths. The onCube flag
 * holds back further death reports until WaitForRestoreTriggers clears it.
 */
using System;
using UnityEngine;
using System.Collections;

public class HeadFollowLineControllerIngles6 : MonoBehaviour {
    private bool movetoPoint;
    /// <summary>
    /// Overwritten by input handling, so the idle value is 0.5 times factorspeedSnake.
    /// </summary>
    private float speed = 0.5f;
    public float factorspeedSnake = 0.5f;
    public float FactorRotacion = 2f;
   
    /// <summary>
    /// Target coordinates rounded to two decimals, compared against the rounded position to detect
    /// arrival.
    /// </summary>
    private float positionTargetX;
    private float positionTargetY;
    private Vector3 target;
    public LevelControllerIngles6 levelControllerIngles6;
    private bool touchScreen;
    /// <summary>
    /// Stays true while nothing is pressed, which freezes the heading at LastRotation.
    /// </summary>
    private bool NoSeEstaTocandoPantalla = true;
    private Quaternion LastRotation = Quaternion.identity;
    private Vector3 levelpos;
    public bool onCube;
    public bool PCController = false;
    private CustomController customController;
    private float lastTargetAngle;

    void Start()
    {
        GameObject fondo_level = GameObject.Find("fondo_level");
        // Only the z of this offset is used, as the depth for ScreenToWorldPoint, so presses map
        // onto the background's plane.
        levelpos = fondo_level.transform.position - Camera.main.transform.position;
        touchScreen = true;

        if (levelControllerIngles6 != null)
            levelControllerIngles6.GEHeadSnake = this.gameObject;

        // With 0.8, idle speed becomes 0.4 and boosted speed becomes 1.4.
        if (levelControllerIngles6 != null && levelControllerIngles6.level5Bonus)
            factorspeedSnake = 0.8f;

        PCController = false;
    }

    void Update()
    {
        // Movement and steering stop entirely during a bonus or while waiting to finish.
        if (levelControllerIngles6 != null && !levelControllerIngles6.bonusactive && !levelControllerIngles6.waitToFinish)
        {
            if (!PCController)
            {
                if (Input.GetMouseButton(0))
                {
                    ButtonClick(true);
                }
                else
                {
                    // Releasing drops to idle speed, for example 0.25 with a factor of 0.5.
                    speed = 0.5f * factorspeedSnake;
                    NoSeEstaTocandoPantalla = true;
                }
            }
            else
            {
                if (customController.playerInput.Take || Input.GetMouseButton(0) ||
                  (customController.playerInput.Move.Up > 0 && CustomController.getInstance().playerInput.LastInputType != InControl.BindingSourceType.MouseBindingSource))
                {
                  // Boost is 1.75 times the factor, for example 0.875 with 0.5.
                  speed = factorspeedSnake + factorspeedSnake * 0.75f;
                }
                else
                {
                  speed = 0.5f * factorspeedSnake;
                }

                transform.Translate(Vector3.right * Time.deltaTime * speed);

                float dir;
                if (CustomController.getInstance().playerInput.LastInputType != InControl.BindingSourceType.MouseBindingSource)
                {
                  customController.ShowCustomCursor(false);
                  // Right input yields a negative value and left a positive one, so right turns
                  // clockwise.
                  float dirX = (customController.playerInput.Move.Right > 0) ? -customController.playerInput.Move.Right : customController.playerInput.Move.Left;
                  // Adds up to 2 degrees per frame at full deflection, not scaled by deltaTime.
                  dir = lastTargetAngle + 2*dirX;
                }
                else
                {
                  customController.ShowCustomCursor(true);
                  Vector3 targetpos = customController.LastMousePosition;
                  targetpos.z = transform.position.z;
                  // Angle to the cursor is taken in screen space; a cursor straight above the head
                  // gives 90 degrees.
                  Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
                  targetpos.x -= pos.x;
                  targetpos.y -= pos.y;
                  dir = Mathf.Atan2(targetpos.y, targetpos.x) * Mathf.Rad2Deg;
                }
                // Si no estoy pulsando el teclado, me quedo con la ultima direccion
                if (!customController.playerInput.Move.IsPressed)
                {
                  // This also applies with the mouse, so cursor steering only takes effect while
                  // Move reports pressed.
                  dir = lastTargetAngle;
                }
                // The turn rate scales with speed, so boosting also turns faster.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, dir), speed * 2 * FactorRotacion * Time.deltaTime);
                lastTargetAngle = dir;
            }

            if (!PCController)
            {
                // Start sets touchScreen, so target steering is armed on the first frame.
                if (touchScreen && !movetoPoint)
                {
                    movetoPoint = true;
                }

                // Reached only after arrival clears both flags; the head then moves along its
                // local forward axis until a new press.
                if (!touchScreen && !movetoPoint)
                {            
                    transform.Translate(Vector3.forward * Time.deltaTime * speed);
                }

                if (movetoPoint && touchScreen)
                {
                    Vector3 dir = target - transform.position;
                    dir.z = 0.0f;
                    dir.Normalize();

                    // A zero direction means the head sits exactly on the target.
                    if (dir != Vector3.zero && !NoSeEstaTocandoPantalla)
                    {
                        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, angle), speed * 3 * FactorRotacion * Time.deltaTime);

                        //Ultima posicion
                        LastRotation = transform.rotation;
                    }
                    else
                    {
                        transform.rotation = LastRotation;
                    }

                    transform.Translate(Vector3.right * Time.deltaTime * speed);

                    // Arrival needs both rounded coordinates to match exactly. For example, target
                    // 1.234 is stored as 1.23, and x 1.2349 also rounds to 1.23.
                    if (((float)Math.Round((double)transform.position.x, 2)) == positionTargetX)
                    {                    
                        if(((float)Math.Round((double)transform.position.y,2)) == positionTargetY)
                        {
                            movetoPoint = false;
                            touchScreen = false;
                        }
                    }
                }
            }  
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.EndsWith("answerIngles6"))
        {
            if (levelControllerIngles6 != null)
            {
                levelControllerIngles6.FinishAnswer(other.gameObject.transform.position, other.gameObject.GetComponent <SateliteControllerIngles6>().answerindex);
            }
            // Destroyed even when no level controller is assigned.
            Destroy(other.gameObject);
        }

        if (other.gameObject.name.Equals("starIngles6") && levelControllerIngles6 != null)
        {
            levelControllerIngles6.BonusStar(other.gameObject.GetComponent <SateliteControllerIngles6>().bonusType);
            Destroy(other.gameObject);
        }

        if (other.gameObject.name.Contains("Block") || other.gameObject.name.EndsWith("Wall"))
        {
            // Latch so a single crash reports one death even if several colliders are entered.
            if (!onCube)
            {
                onCube = true;

                if (levelControllerIngles6 != null)
                {
                    levelControllerIngles6.DieSnake(this.transform.position, true);
                }
            }
        }

        // Colliders named starting with cube, except cube[2], are expected to carry
        // SnakeBodyIngles6. Segments marked Intocable are ignored.
        if (other.gameObject.name.StartsWith("cube") && !other.gameObject.name.Equals("cube[2]") && !other.GetComponent<SnakeBodyIngles6>().Intocable && !onCube)
        {
            onCube = true;

            if (levelControllerIngles6 != null)
            {
                levelControllerIngles6.DieSnake(this.transform.position, true);
            }
        }
    }

    public void WaitForRestoreTriggers()
    {
        // Re-enables crash detection one second later.
        StartCoroutine(RestoreTriggers(1f));
    }

    private IEnumerator RestoreTriggers(float sec)
    {
        yield return new WaitForSeconds(sec);
        onCube = false;
    }

    /// <summary>
    /// Must run after Start, because Start resets PCController to false. A GECustomController
    /// object has to exist.
    /// </summary>
    public void SetPCController()
    {
        PCController = true;

        GameObject customControllerObject = GameObject.Find("GECustomController");
        customController = customControllerObject.GetComponent<CustomController>();
        customController.showCustomCursor = false;
    }

    private void ButtonClick(bool pulsado = false)
    {
        NoSeEstaTocandoPantalla = false;

        Vector3 direction = Vector3.zero;
        if (!PCController)
        {
            // Uses the background depth so the pressed point lands on the play plane.
            direction = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, levelpos.z)); // SCREEN 
        }

        // Only a changed point re-arms travel, so holding still does not restart arrival checks.
        if (!PCController && target != new Vector3(direction.x, direction.y, 0))
        {
            target = new Vector3(direction.x, direction.y, 0);

            positionTargetX = (float)Math.Round((double)target.x, 2);
            positionTargetY = (float)Math.Round((double)target.y, 2);

            touchScreen = true;
        }

        // Update always passes true here, so presses always boost.
        if (pulsado)
        {
            speed = factorspeedSnake + factorspeedSnake * 0.75f;
        }
        else
        {
            speed = 0.5f * factorspeedSnake;
        }
    }
}
