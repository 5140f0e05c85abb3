using UnityEngine;

public class AlfaHolesMates4 : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
        // Fades the alpha to 0.5 and back forever.
        LeanTween.alpha(gameObject, 0.5f, 0.5f).setLoopPingPong().setRepeat(-1); // SET INFINITE LOOP
    }
	
}
