using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OceanWavesController : MonoBehaviour {

    //Start is called before the first frame update
    private void Start() {
        StartAnimation();
    }

    ///<summary>
    /// This method is called from animation event at the end of wave animation clip
    ///</summary>
    public void FinishAnimationWave() {
        StartAnimation();
    }

    ///<summary>
    /// This method play the animation clip when the countdown exceeds a random value, between 0 and 5 seconds
    ///</summary>
    private void StartAnimation() {
        // The wait is a uniform random delay between 0 and 5 seconds, so several waves sharing
        // this script do not move in step.
        float secs = Random.Range(0f, 5f);  
        StartCoroutine(WaitForStartAnimation(secs));
    }

    private IEnumerator WaitForStartAnimation(float sec) {
        yield return new WaitForSeconds(sec);
        // Start plays the clip once, and the clip's animation event calls FinishAnimationWave to
        // schedule the next play. If the event is missing from the clip, the wave plays only once.
        this.GetComponent<Animation>().Play();
    }
}
