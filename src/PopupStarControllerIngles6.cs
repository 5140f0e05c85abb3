/*
 * Shows a bonus message that, over Duracion seconds, fades the popup and its text out, grows it to
 * double scale while it rocks around z, then destroys it.
 */
using System.Collections;
using UnityEngine;

public class PopupStarControllerIngles6 : MonoBehaviour
{
    public TextMesh Text;

    public void Inicializar(string Nuevo, float Duracion)
    {
        Text.text = Nuevo;
        LeanTween.alpha(gameObject, 0f, Duracion);

        LeanTween.alpha(Text.gameObject, 0f, Duracion);

        LeanTween.scale(gameObject, new Vector3(2f, 2f, 2f), Duracion);
        LeanTween.rotate(gameObject, new Vector3(0, 0, 5), Duracion/4).setLoopPingPong();

        StartCoroutine(EsperaParaMorir(Duracion));
    }

    IEnumerator EsperaParaMorir(float Duracion)
    {
        yield return new WaitForSeconds(Duracion);
        Destroy(gameObject);
    }
}
