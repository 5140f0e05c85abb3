using UnityEngine;

public class PlayerControllerIngles5 : MonoBehaviour {

    public Sprite spritepart1;
    public Sprite spritepart2;
    public Sprite spritepart3;
    public Sprite spritepart4;

    ///<summary>
    /// Update the ship's image depending on the direction.
    ///</summary>
    ///<param name="orientationMove">
    /// This parameter refers to the image to be assigned to the ship.
    ///</param>
    public void RotateBit(int orientationMove) {

        // The orientation codes are offset from the field names: 0 picks spritepart2 and 3 picks
        // spritepart1. Any value outside 0 to 3 leaves the current sprite unchanged.
        switch (orientationMove) {
            case 0:
                this.GetComponent<SpriteRenderer>().sprite = this.spritepart2;
                break;
            case 1:
                this.GetComponent<SpriteRenderer>().sprite = this.spritepart3;
                break;
            case 2:
                this.GetComponent<SpriteRenderer>().sprite = this.spritepart4;
                break;
            case 3:
                this.GetComponent<SpriteRenderer>().sprite = this.spritepart1;
                break;
            default:
                break;
        }
        
    }
}
