/*
 * Trigger area that sets flags on the level controller: a LetrisBodyLengua5 marked as tail sets
 * controlTouchLimit and shows that body's name through the current letris, while any "Headcube"
 * object entering clears the flag.
 */
using UnityEngine;

public class ControlLetrisLengua5 : MonoBehaviour {

    public LevelControllerLengua5 levelControllerLengua5;

    void OnTriggerEnter2D(Collider2D other){
        if (other.gameObject.GetComponent<LetrisBodyLengua5> () != null && other.gameObject.GetComponent<LetrisBodyLengua5> ().tail == true) {
            if(levelControllerLengua5 != null){
                levelControllerLengua5.controlTouchLimit = true;
                levelControllerLengua5.letrisInstantiate.GetComponent<fallingandcuttingLetrisLengua5>().ShowText(other.gameObject.name);
            }
        }
        if (other.gameObject.name.StartsWith("Headcube") && levelControllerLengua5 != null) {
            levelControllerLengua5.controlTouchLimit = false;
        }
    }
}
