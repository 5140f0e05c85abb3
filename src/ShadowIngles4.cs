/*
 * Fades the sprite's alpha toward 0.1 and back after a 0.2 second delay, then destroys the object
 * after 1.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShadowIngles4 : MonoBehaviour
{
    void Start()
    {
        LeanTween.alpha(gameObject, 0.1F,1f).setDelay(0.2f).setLoopPingPong();
        StartCoroutine(WaitForDestroyShadow(1.2f));
    }

	private IEnumerator WaitForDestroyShadow(float sec) {
		yield return new WaitForSeconds(sec);
		Destroy(gameObject);
	}
}
