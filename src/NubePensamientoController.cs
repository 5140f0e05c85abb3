/*
 * Shows one of two thought bubbles, left or right, with a text and a sound. Abrir first closes the
 * open bubble, then switches ActualGO and sets its text. After 0.6 s it plays the opening
 * animation and marks the bubble open, and 0.75 s later it starts the idle loop. Cerrar acts only
 * on an open bubble, closing it either at once or after a random delay of up to one second.
 */
using UnityEngine;
using System.Collections;

public class NubePensamientoController : MonoBehaviour
{
    public bool isAbierto;

    public AudioManager audioManager;

    public GameObject GOIzq;
    public TextMesh TextIzq;

    public GameObject GODer;
    public TextMesh TextDer;

    GameObject ActualGO;

    // Use this for initialization
    void Start()
    {
        audioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
    }

    public void Cerrar(bool instantaneo = false)
    {
        // isAbierto becomes true only when the opening animation starts, so a Cerrar during the
        // 0.6 s delay does nothing.
        if (isAbierto)
        {
            isAbierto = false;

            if (instantaneo)
            {
                ActualGO.GetComponent<Animation>().Stop();
                ActualGO.GetComponent<Animation>().Play("CerrarGloboDespiece");
            }
            else
            {
                StartCoroutine(CerrarDentroDe(Random.value));
            }
        }
    }

    IEnumerator CerrarDentroDe(float sec)
    {
        // The bubble is captured before the wait, so an Abrir that switches ActualGO meanwhile
        // does not close the new bubble.
        GameObject go = ActualGO;
        yield return new WaitForSeconds(sec);

        go.GetComponent<Animation>().Stop();
        go.GetComponent<Animation>().Play("CerrarGloboDespiece");

        audioManager.PlayFX("DesaparicionNube");
    }

    public void Abrir(Vector2 Position, string Text, LadoPantalla Lado)
    {
        if (Lado == LadoPantalla.Derecha)
        {
            // Cerrar runs before ActualGO is reassigned, so it closes the previous bubble.
            Cerrar();
            ActualGO = GODer;
            TextDer.text = Text;
            AbrirGlobo();
        }
        else
        {
            Cerrar();
            ActualGO = GOIzq;
            TextIzq.text = Text;
            AbrirGlobo();
        }
    }

    void AbrirGlobo()
    {
        StartCoroutine(MostrarDentroDe(0.6f));
    }

    IEnumerator MostrarDentroDe(float sec)
    {
        yield return new WaitForSeconds(sec);

        ActualGO.GetComponent<Animation>().Play("AbrirGloboDespiece");

        audioManager.PlayFX("AparicionNube");

        isAbierto = true;

        StartCoroutine(AnimarIdle());
    }

    IEnumerator AnimarIdle()
    {
        yield return new WaitForSeconds(0.75f);
        ActualGO.GetComponent<Animation>().Play("GloboIdle");
    }
}
