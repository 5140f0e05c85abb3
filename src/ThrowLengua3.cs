/*
 * Holds drag state for the asteroid game: picked transform, touch positions, level and force-field
 * links, and status flags; it declares no methods.
 */
using UnityEngine;

public class ThrowLengua3 : MonoBehaviour
{
	public Transform pickobj;
    RaycastHit2D hit;
    Vector2 touchPos;
    Vector2 initialpos;
    public Vector2 prevpos;
    public Level1Lengua3 lvl1lengua3;
    public GameObject cdf;
    public bool grabbing;
    public bool AsteroidOut;
    public bool levelout;
    public bool fail;

    SpriteRenderer Resplandor;
    public Sprite ResplandorSprite;


    public int asteroidindex;
}
