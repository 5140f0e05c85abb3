using UnityEngine;

/// <summary>
/// Asteroid velocity controller.
/// </summary>
public class AsteroidVelocityController : MonoBehaviour {
    /// <summary>
    /// The velocity.
    /// </summary>
    public Vector2 velocity;

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        // Forces a constant velocity every frame, so gravity and collisions cannot change the
        // meteor's speed or direction.
        this.gameObject.GetComponent<Rigidbody2D>().velocity = this.velocity;
    } 
}
