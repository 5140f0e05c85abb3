using UnityEngine;

/// <summary>
/// Earth: turns about CentroTierra at velRotate degrees per second.
/// </summary>
public class TierraScience1c : MonoBehaviour
{
    public int velRotate;
    public Transform CentroTierra;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // If CentroTierra is this object, the Earth spins in place rather than orbiting.
        transform.RotateAround(CentroTierra.position, Vector3.up, velRotate * Time.deltaTime);
    }
}
