using UnityEngine;

/// <summary>
/// Moon: each frame it orbits CentroTierra about world up, then turns about its own position.
/// </summary>
public class LunaScience1c : MonoBehaviour
{
    public int velEarthRotate;
    public int velSelfRotate;
    public Transform CentroTierra;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Speeds are in degrees per second; Time.deltaTime keeps them independent of frame rate.
        transform.RotateAround(CentroTierra.position, Vector3.up, velEarthRotate * Time.deltaTime);
        transform.RotateAround(transform.position, Vector3.up, velSelfRotate * Time.deltaTime);
    }
}
