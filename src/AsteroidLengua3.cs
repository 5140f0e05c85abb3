/*
 * Pushes an asteroid with a random impulse each time a countdown runs out. The countdown then
 * restarts from the level's current difficulty value.
 */
using UnityEngine;

public class AsteroidLengua3 : MonoBehaviour
{
    public int AsteroidNumber;
    public int isCorrect;
    public int asteroidindex;
    public GameObject level;
    public float mixedTime;
    public float forceMax;
    public float forceMin;

    void Start()
    {
        TimeToMix();
    }

    void Update()
    {
        mixedTime -= Time.deltaTime;
        if (mixedTime <= 0)
        {
            Mix();
        }
    }

    private void Mix()
    {
        // Both direction parts lie in -1..1 and share one random magnitude, so the push varies in
        // both angle and strength.
        float x = Random.Range(-1.0f, 1.0f);
        float y = Random.Range(-1.0f, 1.0f);
        float rand = Random.Range(forceMin, forceMax);
        GetComponent<Rigidbody2D>().AddForce(new Vector2(x * rand, y * rand), ForceMode2D.Impulse);
        TimeToMix();
    }

    private void TimeToMix()
    {
        // Without a Level1Lengua3, mixedTime is never reset, so once it reaches zero Mix runs
        // every frame.
        if (level.GetComponent<Level1Lengua3>() != null)
        {
            mixedTime = level.GetComponent<Level1Lengua3>().getActualDifficulty();            
        }
    }
}
