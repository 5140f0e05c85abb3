/*
 * Moves one physics-driven satellite. An answerindex of -99 makes it a loose piece: it is made
 * dynamic, shrunk, pushed in a random direction and spun on every physics step. Any other
 * answerindex gets random nudges whenever it nearly stops, plus a repeating scale pulse every 2 to
 * 6 seconds. Collisions with objects whose name lacks "Head" spawn a spark and play a sound.
 */
using UnityEngine;
using System.Collections;

public class SateliteControllerMatematicas2b : MonoBehaviour
{
   public int answerindex; 
   public int bonusType;
   public GameObject Chispazo;
   public LevelControllerMatematicas2b lvl;

    void Start()
    {
        // The collider is added at runtime rather than configured on the object.
        gameObject.AddComponent<PolygonCollider2D>();
        if (answerindex == -99)
        {
            GetComponent<Rigidbody2D>().isKinematic = false;
            LeanTween.scale(gameObject, new Vector3(.15f, .15f, .15f), .5f);
            GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f)), ForceMode2D.Impulse);
        }
        else
        {
            // At difficulty 0 the body stays kinematic, so the nudges in FixedUpdate have no
            // effect.
            if (lvl.getActualDifficulty() != 0)
            {
                GetComponent<Rigidbody2D>().isKinematic = false;
            }
            // Random.Range with int arguments returns 2 to 6 inclusive, which becomes the wait in
            // seconds.
            StartCoroutine(WaitForStartScale(Random.Range(2, 7)));
        }
    }

    void FixedUpdate()
    {  
        if (answerindex == -99)
        {
            GetComponent<Rigidbody2D>().AddTorque(.15f);
        }
        else if (GetComponent<Rigidbody2D>().velocity.x < 0.1f)
        {
            if (GetComponent<Rigidbody2D>().velocity.y < 0.1f)
            {
                GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-lvl.getActualDifficulty(), lvl.getActualDifficulty()), Random.Range(-lvl.getActualDifficulty(), lvl.getActualDifficulty())), ForceMode2D.Impulse);
            }
        }

    }

    private void StartScale()
    {
        LeanTween.scale(gameObject, new Vector3(.2f, .2f, .2f), .5f);
        // The second tween waits until the first one ends and then springs back to the resting
        // scale; its completion starts the next wait, so the pulse repeats indefinitely.
        LTDescr descr = LeanTween.scale(gameObject, new Vector3(.2804852f, .2804852f, 1f), .5f).setDelay(0.5f).setEase(LeanTweenType.easeSpring);
        descr.setOnComplete(onCompleteScale);
    }

    private void onCompleteScale()
    {
        StartCoroutine(WaitForStartScale(Random.Range(2, 7)));
    }

    IEnumerator WaitForStartScale(float sec)
    {
        yield return new WaitForSeconds(sec);
       StartScale();
    }

    private void OnCollisionEnter2D(Collision2D Taponaso)
    {
        if (!Taponaso.gameObject.name.Contains("Head"))
            if (Chispazo != null)
            {
              Instantiate(Chispazo, Taponaso.contacts[0].point, Quaternion.identity);
              lvl.AudioManager.PlayFX("GolpeEstrella");
            }
    }


}
