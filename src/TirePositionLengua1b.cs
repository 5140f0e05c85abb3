/*
 * Acts as one slot on the car. It remembers which tire's inner collider is over it, and on mouse
 * release asks the level to attach that tire. An attached tire that is not finished before the
 * countdown runs out is discarded. On a failed exercise, the slot throws its tire off.
 */
using UnityEngine;

public class TirePositionLengua1b : MonoBehaviour
{
    public LevelControllerLengua1b lvlController;
    public int answerID;
    public GameObject GEAttachedTire;
    private GameObject GETire = null;
    private float tireLifeTime;
    public float baseTireLifeTime = 5.0f;

    void OnEnable()
    {
        KeyListener.onLeftReleased += OnLeaveTire;
    }

    void OnDisable()
    {
        KeyListener.onLeftReleased -= OnLeaveTire;
    }

    void Start()
    {
        this.lvlController = GameObject.Find("Level").GetComponent<LevelControllerLengua1b>();
        // The inspector value is overwritten with the level's difficulty value, which becomes the
        // countdown for each attach.
        this.baseTireLifeTime = lvlController.getActualDifficulty();
    }

    void Update()
    {
        if (GEAttachedTire != null)
        {
            tireLifeTime -= Time.deltaTime;
            // Fires once per attach: DiscardTire clears GEAttachedTire, so the countdown stops.
            if (tireLifeTime <= 0)
            {
                lvlController.DiscardTire(GEAttachedTire, gameObject);

            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name.Contains("innerTireCollider"))
            GETire = other.gameObject.transform.parent.gameObject;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Any collider leaving clears the candidate, not only the tire that entered.
        GETire = null;
    }

    void OnLeaveTire(Vector3 mousePosition)
    {
        if (GETire != null && GEAttachedTire == null)
        {
            bool r = lvlController.AttachTire(GETire, gameObject);
            // A rejected tire disables this slot, so it ignores further releases.
            if (!r) this.enabled = false;
            if (GEAttachedTire != null) { tireLifeTime = baseTireLifeTime; }
        }
    }

    void OnFailedExercise()
    {
        if (GEAttachedTire == null)
            return;

        LeanTweenController.getInstance().StopShake(GEAttachedTire);

        GEAttachedTire.transform.parent = null;
        GEAttachedTire.GetComponent<Rigidbody2D>().isKinematic = false;
        // The freed tire gets a random impulse of up to ±5 on each axis.
        GEAttachedTire.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-5.0f, 5.0f), Random.Range(-5.0f, 5.0f)), ForceMode2D.Impulse); 
    }
}
