/*
 * Lets the player drag a pizza. A touch start flags the drag, cancels tweens and resets
 * elapsedTime, which then counts time while dragging. A touch end passes the drop to the level
 * controller's PizzaMoved.
 */
using UnityEngine;

public class PizzaDragableMatematicas4b : DragableController
{
    LevelControllerMatematicas4b lvlController;

    public float timeToFall = 3f;
    float elapsedTime;

    protected override void Start()
    {
        lvlController = GameObject.Find("Level").GetComponent<LevelControllerMatematicas4b>();

        base.Start();
    }

    protected override void Update ()
    {
        base.Update ();
        if(!isDragging) return;
        elapsedTime += Time.deltaTime;
    }

    public override bool OnTouchStarted(Vector3 touchPosition)
    {
        lvlController.isDraggingAPizza = true;
        LeanTween.cancel(gameObject);
        elapsedTime = 0;
        return true;
    }

    public override bool OnTouchEnded(Vector3 touchPosition)
    {
        // The body is made kinematic before the drop is resolved, so physics forces stop moving it
        // while the level tweens or reparents it.
        rigid2d.isKinematic = true;

        lvlController.PizzaMoved(gameObject);
        lvlController.isDraggingAPizza = false;

        return true;
    }
}
