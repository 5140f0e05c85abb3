/*
 * Turns holding the on-screen shoot button into repeated calls to the ship's PressButtonShoot. A
 * press on this object marks it held and records the finger. On every frame in the game screen
 * while held, the ship is asked to fire, and the ship's own reload limits the real rate. Releasing
 * the same finger clears the hold and restores the idle sprite.
 */
using UnityEngine;
public class ShipShootControllerMatematicas5b : MonoBehaviour {
    public GameObject geBullet,geShip;
    public float timeShoot;
    public Sprite spriteOn, spriteOff;
    private bool pulsed = false;
    public ShipControllerMatematicas5b shipControllerMatematicas5b;

    private GameObject menuGames;

    private int actualFinger = -1;

    private void OnEnable() {
        KeyListener.onMultiPressedWithGameObject += Shooting;
        KeyListener.onMultiReleasedWithGameObject += ReleaseShoot;
    }

    private void OnDisable() {
        KeyListener.onMultiPressedWithGameObject -= Shooting;
        KeyListener.onMultiReleasedWithGameObject -= ReleaseShoot;
    }

    void Start() {
        // Looked up once; Update relies on an object named _MenuGames being present.
        menuGames = GameObject.Find("_MenuGames");
    }

    void Update() {
        if (menuGames.GetComponent<MenuGames>().actualScreen == StatusMenuGames.Game && pulsed) {
            RealShooting();
        }
    }

    void Shooting(Vector3 position, GameObject geObjectPresed, int finger = -1) {
        if (geObjectPresed == null || !geObjectPresed.GetInstanceID().Equals(gameObject.GetInstanceID())) {
            return;
        }
        pulsed = true;
        actualFinger = finger;
    }

    /// <summary>
    /// While geShip is set, the button shows spriteOff during the hold; without a ship it shows
    /// spriteOn and nothing is fired.
    /// </summary>
    void RealShooting() {
        if (geShip != null) {
            gameObject.GetComponent<SpriteRenderer>().sprite = spriteOff;
            shipControllerMatematicas5b.PressButtonShoot();
        } else {
            gameObject.GetComponent<SpriteRenderer>().sprite = spriteOn;
        }
    }

    void ReleaseShoot(Vector3 position, GameObject geObjectPresed, int finger = -1) {
        if (actualFinger == finger && actualFinger != -1) {
            gameObject.GetComponent<SpriteRenderer>().sprite = spriteOn;
            pulsed = false;
            actualFinger = -1;
        }
    }
}
