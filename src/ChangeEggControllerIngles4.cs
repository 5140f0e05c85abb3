/*
 * Forwards a click on this object's collider to the level controller's ChangeEgg.
 */
using UnityEngine;

public class ChangeEggControllerIngles4 : MonoBehaviour {

    public LevelControllerIngles4 lvl;

    void OnMouseDown()
    {
        lvl.ChangeEgg();
    }
}
