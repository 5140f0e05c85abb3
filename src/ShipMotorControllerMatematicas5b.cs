/*
 * Switches a thruster's particle emission on or off; emission starts disabled, and the ship turns
 * it on while pushing.
 */
using UnityEngine;
public class ShipMotorControllerMatematicas5b : MonoBehaviour
{
    UnityEngine.ParticleSystem.EmissionModule peEffect;
	void Start () {
        peEffect = GetComponent<ParticleSystem>().emission;
        DisableMotors();
    }

    public void DisableMotors() {
        peEffect.enabled = false;
    }

    public void EnableMotors() {
        peEffect.enabled = true;
    }

}
