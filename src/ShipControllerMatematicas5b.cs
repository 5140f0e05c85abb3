/*
 * Controls the player's ship. On start it spawns the on-screen move controls near the bottom-left
 * and the shoot button near the bottom-right, wiring each back to this ship. While the game screen
 * is active, holding a move control pushes the ship sideways with growing acceleration up to a
 * speed cap and shows the opposite motor's flame. The shoot button calls PressButtonShoot, which
 * allows one bullet per half second, and enemy bullets that touch the ship are reported to the
 * level and destroyed.
 */
using UnityEngine;
public class ShipControllerMatematicas5b : DragableController {
    public enum starEffect { SLOW, FAST, LIFE, NumberOfTypes };
    #region Public vars
    public GameObject geShoot, geMotorLeft, geMotorRight;
    public LevelControllerMatematicas5b level;
    public GameObject geCenterShip;    
    public float MaxVelocity;
    public float Aceleration;
    /// <summary>
    /// Acceleration value restored on every release of a move control.
    /// </summary>
    private float startAceleration;
    #endregion

    #region Private vars
    private GameObject geInstantiateShotControllerShip;
    /// <summary>
    /// Distance from the camera, used as the z of ViewportToWorldPoint when placing the controls.
    /// </summary>
    public float distance;

    public GameObject geMoveControllerShip;
    private GameObject geInstantiateMoveControllerShip;

    private bool pressControlLeft;
    private bool pressAnyButton;
    public bool canShoot = true;
    
    #region Shotting
    public GameObject geBullet;
    public GameObject geEffectDanger;
    public Vector2 speedBullet;
    #endregion

    #endregion

    private void Awake() { }

    protected override void Start() {
        base.Start();
        // Dragging is turned off, and the inherited spring2d gets distance 0.2 with zero damping
        // and zero frequency.
        DisabledDragable();

        spring2d.distance = 0.2f;
        spring2d.dampingRatio = 0;
        spring2d.frequency = 0;

        //Left control part
        geInstantiateMoveControllerShip = Instantiator.getInstance().InstantiateObject(geMoveControllerShip);
        geInstantiateMoveControllerShip.name = "geMoveControllerShip";
        // Viewport point (0.1, 0.07) lies near the bottom-left of the screen; the shoot button
        // below uses (0.95, 0.07), near the bottom-right.
        geInstantiateMoveControllerShip.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.1f, 0.07f, distance));
        // Both the left and right control children get this ship, so their presses reach
        // PressButtonMove.
        if (geInstantiateMoveControllerShip.transform.childCount > 0) {
            foreach (Transform child in geInstantiateMoveControllerShip.transform) {
                if (child.gameObject.name.Equals("GEShipControlLeftMatematicas5b")) {
                    child.gameObject.GetComponent<ShipMoveControllerMatematicas5b>().shipControllerMatematicas5b = this;
                }
                if (child.gameObject.name.Equals("GEShipControlRightMatematicas5b")) {
                    child.gameObject.GetComponent<ShipMoveControllerMatematicas5b>().shipControllerMatematicas5b = this;
                }
            }
        }

        //Shot Part
        geInstantiateShotControllerShip = Instantiator.getInstance().InstantiateObject(geShoot);
        geInstantiateShotControllerShip.name = "ShootButton";
        geInstantiateShotControllerShip.GetComponent<ShipShootControllerMatematicas5b>().geShip = this.gameObject;
        geInstantiateShotControllerShip.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.95f, 0.07f, distance));
        geInstantiateShotControllerShip.GetComponent<ShipShootControllerMatematicas5b>().shipControllerMatematicas5b = this;

        // Saved after the inspector value is in place, so ReleaseButtonMove can reset to it.
        startAceleration = Aceleration;
    }

    public void Danger(Vector3 positionAux) {
        Instantiator.getInstance().InstantiateAndDestroyAtPosition(geEffectDanger, positionAux, 1.5f);
    }

    protected override void Update() {
        //Verificamos si estamos en Game
        if (level.menuGames.GetComponent<MenuGames>().actualScreen == StatusMenuGames.Game) {
            base.Update();
            UpdateSinPause();
        }
    }

    private void UpdateSinPause() {
        if (level != null) {
            if (!level.waitToFinish && pressAnyButton) {
                // Acceleration grows by 1 per second while a control is held; a start of 5 reaches
                // about 7 after 2 seconds. Force is added only while the horizontal speed is below
                // MaxVelocity, so no extra push is applied at the cap.
                Aceleration += Time.deltaTime * 1;
                //Left
                if (pressControlLeft) {
                    if (Mathf.Abs(this.GetComponent<Rigidbody2D>().velocity.x) < MaxVelocity) {
                        this.GetComponent<Rigidbody2D>().AddForce(new Vector2(-Aceleration, 0));
                        EnableMotors(true);
                    }                    
                }
                else { //Right
                    if (Mathf.Abs(this.GetComponent<Rigidbody2D>().velocity.x) < MaxVelocity) {
                        this.GetComponent<Rigidbody2D>().AddForce(new Vector2(Aceleration, 0));
                        EnableMotors(false);
                    }
                }
            }
            else {
                // Motors turn off when no control is held or when the level is waiting to finish.
                DisableMotors();
            }
        }
    }

    public void PressButtonMove(bool controlLeft) {
        pressAnyButton = true;
        pressControlLeft = controlLeft;
    }
    /// <summary>
    /// controlLeft is not read: releasing either control resets the acceleration and stops all
    /// pushing.
    /// </summary>
    public void ReleaseButtonMove(bool controlLeft) {
        Aceleration = startAceleration;
        pressAnyButton = false;
    }
    /// <summary>
    /// canShoot stays false until ReloadBullet runs 0.5 seconds later through Invoke, which finds
    /// the method by its name string. So at most one bullet leaves per half second, however often
    /// this is called.
    /// </summary>
    public void PressButtonShoot() {
        if (canShoot) {
            canShoot = false;
            GameObject newBullet = Instantiator.getInstance().InstantiateObjectAtPosition(geBullet, geCenterShip.transform.position);
            newBullet.GetComponent<ShipBulletControllerMatematicas5b>().force = speedBullet;
            newBullet.GetComponent<ShipBulletControllerMatematicas5b>().shipControllerMatematicas5b = this;
            LeanTweenController.getInstance().ShootingAnimation(gameObject, new Vector3(0.3282f, 0.3277f, 0f), 0.03f, 0.1f);
            level.audioManager.PlayFX("bulletShoot");
            Invoke("ReloadBullet", 0.5f);
        }
    }
    void ReloadBullet() {
        canShoot = true;
    }

    #region Motors
    void EnableMotors(bool Left) {
        // Moving left lights the right motor and darkens the left one, and moving right does the
        // reverse, so the flame shows on the side opposite the direction of travel.
        if (Left) {
            geMotorLeft.GetComponent<ShipMotorControllerMatematicas5b>().DisableMotors(); geMotorRight.GetComponent<ShipMotorControllerMatematicas5b>().EnableMotors();
        }
        else {
            geMotorRight.GetComponent<ShipMotorControllerMatematicas5b>().DisableMotors(); geMotorLeft.GetComponent<ShipMotorControllerMatematicas5b>().EnableMotors();
        }
    }
    void DisableMotors() {
        geMotorRight.GetComponent<ShipMotorControllerMatematicas5b>().DisableMotors(); geMotorLeft.GetComponent<ShipMotorControllerMatematicas5b>().DisableMotors();
    }
    #endregion

    private void OnTriggerEnter2D(Collider2D collision) {
        if (StringCompare.IsEqual(collision.gameObject.name, "GEMiniEnemyBulletMatematicas5b(Clone)")) {
            // The level handles the hit before the enemy bullet is removed.
            level.DangerShip(collision.gameObject);
            //destroy
            Instantiator.getInstance().DestroyGameObject(collision.gameObject, 0);
        }
    }
}
