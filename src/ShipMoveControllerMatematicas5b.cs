/*
 * Turns touches on a left or right move control into ship movement. A press counts only when it
 * lands on this object, and the finger is remembered. The matching release of that finger anywhere
 * on screen ends the move and restores the sprite.
 */
using UnityEngine;

public class ShipMoveControllerMatematicas5b : MonoBehaviour {
    public ShipControllerMatematicas5b shipControllerMatematicas5b;
    public bool conrolLeft;
    public Sprite sprtPress, sprtRelease;

    private int actualFinger = -1;

    /// <summary>
    /// Handlers are added on enable and removed on disable, so a disabled control gets no touch
    /// events.
    /// </summary>
    private void OnEnable() {
        KeyListener.onMultiReleasedWithGameObject += ReleaseButton;
        KeyListener.onMultiPressedWithGameObject += PressedButton;
    }

    private void OnDisable() {
        KeyListener.onMultiReleasedWithGameObject -= ReleaseButton;
        KeyListener.onMultiPressedWithGameObject -= PressedButton;
    }

    void PressedButton(Vector3 position, GameObject geObjectPresed, int finger = -1) {
        // The bool cast is false for a null or destroyed object, so an empty press is ignored.
        if ((bool)geObjectPresed && geObjectPresed.GetInstanceID().Equals(this.gameObject.GetInstanceID())) {
            if (sprtPress != null) {
                gameObject.GetComponent<SpriteRenderer>().sprite = sprtPress;
            }
            actualFinger = finger;
            shipControllerMatematicas5b.PressButtonMove(conrolLeft);
        }
    }
    void ReleaseButton(Vector3 position, GameObject geObjectPresed, int finger = -1) {
        
        // A release from any other finger, or one arriving when no press is active, is ignored.
        if (actualFinger == finger && actualFinger != -1) {
            shipControllerMatematicas5b.ReleaseButtonMove(conrolLeft);
            if (sprtRelease != null) {
                gameObject.GetComponent<SpriteRenderer>().sprite = sprtRelease;
            }
            actualFinger = -1;
        }
    }
}
