/*
 * Shows a short bonus label: it sets the text, fades sprite and text, grows to double size while
 * rocking 5 degrees, and destroys itself after Duracion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupStarControllerMatematicas2b : MonoBehaviour {
	public TextMesh Text;

	public void Inicializar(string Nuevo, float Duracion)
	{
		Text.text = Nuevo;
		LeanTween.alpha(gameObject, 0.0f, Duracion);
		LeanTween.alpha(Text.gameObject, 0.0f, Duracion);
		LeanTween.scale(gameObject, new Vector3(2.0f,2.0f,2.0f), Duracion);
		// The rotation ping-pongs four times faster than the fade, so the label rocks back and
		// forth while it vanishes.
		LeanTween.rotate(gameObject, new Vector3(0,0,5), Duracion/4).setLoopPingPong();
		StartCoroutine(EsperaParaMorir(Duracion));
	}

	IEnumerator EsperaParaMorir(float Duracion)
	{
		yield return new WaitForSeconds(Duracion);
		Destroy(gameObject);
	}
}
