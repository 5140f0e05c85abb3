/*
 * Adds a pulsing glow to a draggable asteroid. Touching it starts an alpha ping-pong on the
 * Resplandor child and switches on the level's Atraccion sound toggle. Releasing it cancels both
 * and hides the glow.
 */
using UnityEngine;

public class DragableLengua3 : DragableController
{
    SpriteRenderer Resplandor;
    public Sprite ResplandorSprite;
    public Level1Lengua3 lvl1lengua3;

    protected override void Start()
    {
        base.Start();
        // A child named Resplandor with a SpriteRenderer is required. Level1Lengua3.creating sets
        // ResplandorSprite right after instantiation, before Start runs.
        Resplandor = transform.transform.Find("Resplandor").GetComponent<SpriteRenderer>();
        Resplandor.sprite = ResplandorSprite;
    }

    public override bool OnTouchStarted(Vector3 touchPosition)
	{
        ActivarResplandor();
        return true;
	}

	public override bool OnTouchEnded(Vector3 touchPosition)
	{
        DesactivarResplandor();
        return true;
	}

    void ActivarResplandor()
    {
        Resplandor.enabled = true;
        // Alpha starts at 0, so the glow fades in and then swings between 0 and 1 every 0.2
        // seconds.
        Resplandor.color = new Color(Resplandor.color.r, Resplandor.color.g, Resplandor.color.b, 0.0f);
        if (lvl1lengua3 != null)
        {
            lvl1lengua3.AudioManager.SetToggle("Atraccion", true);
        }
        LeanTween.alpha(Resplandor.gameObject, 1.0f, 0.2f).setLoopPingPong();
    }

    void DesactivarResplandor()
    {
        // Cancels tweens on this object and on the glow child that the alpha
        // tween runs on.
        LeanTween.cancel(gameObject);
        LeanTween.cancel(Resplandor.gameObject);
        if (lvl1lengua3 != null)
        {
            lvl1lengua3.AudioManager.SetToggle("Atraccion", false);
        }
        Resplandor.enabled = false;
    }

    public bool OnTouchDraggedEnded()
    {
        // ForceFieldTrigger calls this after each asteroid hit. Disabling the joint keeps the
        // trigger from judging the same asteroid again.
        gameObject.GetComponent<SpringJoint2D>().enabled = false;
        return true;
    }
}
