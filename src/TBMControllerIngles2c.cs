/*
 * Controls a machine made of four child parts: drill, body and two wheels. Start sets their draw
 * order. Hitting an object named "GEAntIngles2c(Clone)" while inmortal is false ends the drag,
 * disables DragableIngles2c, and spins and blinks the parts; dragging comes back one second later.
 * Contact with a RockControllerIngles2c object drives the sparks emitter.
 */
using UnityEngine;
using UnityEngine.UI;

public class TBMControllerIngles2c : MonoBehaviour
{

    public GameObject GEDrill;
    public GameObject GEBody;
    public GameObject GEWhellRight;
    public GameObject GEWhellLeft;
    public GameObject effectSparks;
    public bool inmortal = false;

    private Vector2 lastDirection;

	void Start ()
    {
        SetSortingOrder();
	}

    private void SetSortingOrder()
    {
        GEDrill.GetComponent<Reubicador>().SortingOrder     = 5;
        GEBody.GetComponent<Reubicador>().SortingOrder      = 6;
        GEWhellRight.GetComponent<Reubicador>().SortingOrder= 5;
        GEWhellLeft.GetComponent<Reubicador>().SortingOrder = 5;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // The name must match exactly, so only clones with that name count, and inmortal set to
        // true skips the whole reaction.
        if (coll.gameObject.name == "GEAntIngles2c(Clone)" && inmortal == false)
        {
            gameObject.GetComponent<DragableIngles2c>().OnTouchEnded(transform.position);
            gameObject.GetComponent<DragableIngles2c>().enabled = false;
            GetComponent<DragableIngles2c>().Reset();
            DamageAnimation();
            // The method is called by its string name, so renaming GetTBMControll breaks the call
            // without any warning.
            Invoke("GetTBMControll", 1);
        }
    }
    public void GetTBMControll(){
        DamageAnimationCancel();
        gameObject.GetComponent<DragableIngles2c>().enabled = true;
    }

    private void DamageAnimation(){// Ejecuta la animacion de rotar y aleta de parpadeo constante
        // This one-second spin on the root object matches the one-second Invoke delay, and
        // DamageAnimationCancel does not cancel it.
        LeanTween.rotateAround(gameObject, new Vector3(0, 0, 1), 360, 1);
        LeanTween.alpha(GEBody, 0, 0.25f).setLoopPingPong();
        LeanTween.alpha(GEDrill, 0, 0.25f).setLoopPingPong();
        LeanTween.alpha(GEWhellRight, 0, 0.25f).setLoopPingPong();
        LeanTween.alpha(GEWhellLeft, 0, 0.25f).setLoopPingPong();
    }

    private void DamageAnimationCancel(){//Cancela la animacion de rotar y de aleta de parpadeo constante
        LeanTween.cancel(GEBody);
        LeanTween.cancel(GEDrill);
        LeanTween.cancel(GEWhellRight);
        LeanTween.cancel(GEWhellLeft);
        // Cancelling can stop a blink halfway, so alpha is set back to 1 almost at once.
        LeanTween.alpha(GEBody, 1.0f, 0.01f);
        LeanTween.alpha(GEDrill, 1.0f, 0.01f);
        LeanTween.alpha(GEWhellRight, 1.0f, 0.01f);
        LeanTween.alpha(GEWhellLeft, 1.0f, 0.01f);
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.GetComponent<RockControllerIngles2c>())
        {
            if (effectSparks != null)
            {
                effectSparks.GetComponent<ParticleEmitter>().emit = true;
                // Every frame of contact sets emit back to true and queues another CancelEmit, so
                // sparks keep being switched on while the contact lasts.
                Invoke("CancelEmit", 0.45f);
                // The 270 is added to the drill's angle, so a drill at 90 degrees gives 360.
                effectSparks.transform.eulerAngles = new Vector3(0, 0, GEDrill.transform.eulerAngles.z + 270);
            }
            
        }
        else
        {
            if (effectSparks != null)
            {
                effectSparks.GetComponent<ParticleEmitter>().emit = false;
            }
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.GetComponent<RockControllerIngles2c>())
        {
          if (effectSparks != null)
            {
                effectSparks.GetComponent<ParticleEmitter>().emit = false;
            }
        }
    }
  

    private void CancelEmit()
    {
        // This has no null check, so it relies on being queued only after effectSparks was found
        // non-null.
        effectSparks.GetComponent<ParticleEmitter>().emit = false;
    }

   
}
