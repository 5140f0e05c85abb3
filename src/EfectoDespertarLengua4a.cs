/*
 * Stops the emission of up to three particle systems halfway through TiempoDestruccion, then
 * destroys the whole GameObject at the end, using two chained coroutines that each wait half the
 * time. Existing particles keep living after emission stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EfectoDespertarLengua4a : MonoBehaviour
{

    public ParticleSystem Particulas1;
    public ParticleSystem Particulas2;
    public ParticleSystem Particulas3;
    public float TiempoDestruccion;
    private ParticleSystem.EmissionModule peParticulas1;
    private ParticleSystem.EmissionModule peParticulas2;
    private ParticleSystem.EmissionModule peParticulas3;

    void Start()
    {
        peParticulas1 = Particulas1.emission;
        // An unassigned second or third system falls back to Particulas1's emission, so disabling
        // it later just turns Particulas1 off again.
        peParticulas2 = (Particulas2 != null ? Particulas2 : Particulas1).emission;
        peParticulas3 = (Particulas3 != null ? Particulas3 : Particulas1).emission;
        StartCoroutine(DesactivarParticulas());
    }

    IEnumerator DesactivarParticulas()
    {
        // With TiempoDestruccion of 4, emission stops at 2 seconds and the object is destroyed at
        // 4.
        yield return new WaitForSeconds(TiempoDestruccion / 2);
        peParticulas1.enabled = false;
        peParticulas2.enabled = false;
        peParticulas3.enabled = false;
        StartCoroutine(EliminarParticulas());
    }

    IEnumerator EliminarParticulas()
    {
        yield return new WaitForSeconds(TiempoDestruccion / 2);
        Destroy(gameObject);
    }
}
