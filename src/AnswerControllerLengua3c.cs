/*
 * Runs one answer slot. OpenGate plays the gate animation, spawns a ship one sprite height below
 * the slot and tweens it up into the gate. When the tween ends, CanTakeOff enables the slot's
 * collider, shows the answer text, closes the gate and reports to the level controller. Clicks on
 * the slot or its ship go to the level controller with answerIndex. ThrowOff launches the ship
 * upward, and CollectShips pulls back a ship that was not launched and clears the text.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody2D))]
public class AnswerControllerLengua3c : MonoBehaviour {
    [Header("LEVEL CONTROLLER")]
    public LevelControllerLengua3c lvlController;

    [Header("ANSWER")]
    public int answerIndex;
    public TextMesh textMesh;
    public string answerText = System.String.Empty;

    /// <summary>
    /// Set true by ThrowOff and false by OpenGate; while true and the gate is closed, clicks are
    /// ignored.
    /// </summary>
    public bool flying;

    [Header("SHIP")]
    public GameObject geShip;
    /// <summary>
    /// Null until the first OpenGate, so OnClick ignores every click before a ship exists.
    /// </summary>
    GameObject geInstantiateShip;

    [Header("ANIMATION GATES")]
    public Animator animatorGates;
    /// <summary>
    /// Keeps OpenGate from firing the open animation and sound again while the gate is already
    /// open.
    /// </summary>
    bool openGateStatus;
    bool takeOffShip;

    /// <summary>
    /// Default launch duration in seconds, replaced by time3rdlvl on level 3 or time4thlvl on level
    /// 4.
    /// </summary>
    public float timeToThrowShip = 8.5f;

    public float time3rdlvl = 5.5f;
    public float time4thlvl = 4.5f;

	// Use this for initialization
	void Start () {
        KeyListener.onLeftPressedWithGameObject += OnClick;
        // The slot cannot be clicked until CanTakeOff turns this collider on after the ship has
        // docked.
        this.GetComponent<Collider2D>().enabled = false;
    }

    void OnDestroy()
    {
        KeyListener.onLeftPressedWithGameObject -= OnClick;
    }

    private void OnClick(Vector3 position, GameObject clickedObject)
    {
        if (clickedObject == null || geInstantiateShip == null)
        {
            return;
        }

        // Accepts a click on either the slot or its own ship, and rejects it while the ship is
        // flying with the gate closed.
        if ((!clickedObject.transform.Equals(this.transform) && !clickedObject.transform.Equals(geInstantiateShip.transform)) || (!openGateStatus && flying))
        {
            return;
        }

        lvlController.OnClickButtonAnswer(this.gameObject, answerIndex);
    }

    public void OpenGate()
    {
        if (!openGateStatus)
        {
            animatorGates.SetTrigger("OpenGate");
            lvlController.audioManager.PlayFX("AbrirCerrarPuertas");
        }

        openGateStatus = true;
        flying = false;
        takeOffShip = false;

        geInstantiateShip = Instantiator.getInstance().InstantiateObjectAtPosition(geShip, this.transform.position);
        geInstantiateShip.GetComponent<ShipControllerLengua3c>().lvlController = lvlController;

        geInstantiateShip.AddComponent<BoxCollider2D>();
        geInstantiateShip.GetComponent<Collider2D>().isTrigger = true;
        geInstantiateShip.name = "GEShipLengua3c";

        // Moves the spawned ship down by its own height so that it rises out of the gate.
        geInstantiateShip.transform.position = new Vector2(geInstantiateShip.transform.position.x, geInstantiateShip.transform.position.y - geInstantiateShip.GetComponent<Renderer>().bounds.size.y);

        // Target y is slot y plus ship height minus a quarter of slot height; e.g. slot y 0, ship
        // height 2, slot height 4 gives y 1, reached in 1.5 s after a 0.5 s delay.
        LTDescr aux = LeanTween.move(geInstantiateShip,new Vector2(geInstantiateShip.transform.position.x, this.gameObject.transform.position.y + geInstantiateShip.GetComponent<Renderer>().bounds.size.y - this.gameObject.GetComponent<Renderer>().bounds.size.y * 0.25f), 1.5f).setDelay(0.5f);
        aux.setOnComplete(CanTakeOff);
    }

    void CanTakeOff()
    {
        this.GetComponent<Collider2D>().enabled = true;
        SetText();
        animatorGates.SetTrigger("CloseGate");
        lvlController.audioManager.PlayFX("AbrirCerrarPuertas");
        openGateStatus = false;
        lvlController.FinishAnimationShipsOnGate();
    }

    public void CollectShips()
    {
        if (!openGateStatus)
        {
            this.GetComponent<Collider2D>().enabled = false;

            // Only a ship that has not taken off is pulled back; a launched ship is left where it
            // is.
            if(!takeOffShip)
            {
                openGateStatus = true;
                // Turning off the ship's collider stops it from being clicked or hitting enemies
                // while it sinks.
                geInstantiateShip.GetComponent<Collider2D>().enabled = false;
                animatorGates.SetTrigger("OpenGate");
                lvlController.audioManager.PlayFX("AbrirCerrarPuertas");

                LTDescr aux = LeanTween.move(geInstantiateShip, new Vector2(geInstantiateShip.transform.position.x, geInstantiateShip.transform.position.y - 2.5f), 1.5f).setDelay(0.5f);
                aux.setOnComplete(FinishCollectShips);
            }
        }
        // The text is cleared in every case, even when the gate was open.
        answerText = System.String.Empty;
        SetText();
    }

    void FinishCollectShips()
    {
        Instantiator.getInstance().DestroyGameObjectByID(geInstantiateShip.GetInstanceID(), 0f);
    }

    public void SetText()
    {
        textMesh.text = answerText;
    }

    public void ThrowOff()
    {
        takeOffShip = true;
        geInstantiateShip.GetComponent<ShipControllerLengua3c>().TakeOff();

        // On other levels timeToThrowShip keeps whatever value it last had.
        if (lvlController.level == 3)
        {
            timeToThrowShip = time3rdlvl;
        }

        if (lvlController.level == 4)
        {
            timeToThrowShip = time4thlvl;
        }

        // The ship climbs 8.5 units with exponential easing over the chosen duration.
        LeanTween.move(geInstantiateShip, new Vector2(geInstantiateShip.transform.position.x, geInstantiateShip.transform.position.y + 8.5f), timeToThrowShip).setEase(LeanTweenType.easeInOutExpo);
        flying = true;
    }

    public void EffectErrorShip()
    {
        geInstantiateShip.GetComponent<ShipControllerLengua3c>().EffectDanger();
    }
}
