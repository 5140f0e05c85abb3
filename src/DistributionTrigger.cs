using UnityEngine;

public class DistributionTrigger : MonoBehaviour
{

    public Throw thr;

    //Evento de detección de colisión para detectar cuando la fruta entra en el área
    void OnTriggerEnter2D(Collider2D col)
    {
        // Only an object named exactly "fruit" ends the level.
        if (col.transform.name == "fruit")
        {
            thr.levelout = true;
        }
    }
}
