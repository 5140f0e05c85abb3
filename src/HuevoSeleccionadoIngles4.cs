/*
 * Marks a selected egg. It grows from zero with an elastic ease while its background turns, then
 * loops pulsing alpha, rotation and scale. Desaparicion stops those loops, fades the background,
 * enlarges the egg 1.5× and then destroys it.
 */
using UnityEngine;

public class HuevoSeleccionadoIngles4 : MonoBehaviour {

	public GameObject Fondo;
	public float TiempoDesaparicion;
	private Vector3 InitialScale;

	private float Rotacion = 5f;

	// Use this for initialization
	void Start () {
		InitialScale = transform.localScale;
		transform.localScale = new Vector3 (0f, 0f, 0f);
		Aparicion ();
	}

	public void Aparicion(){
		LeanTween.scale (gameObject, InitialScale, 2f).setEase (LeanTweenType.easeOutElastic);
		LeanTween.rotateZ (Fondo, -Rotacion, 2f).setOnComplete (Inicializar);
	}

	void Inicializar(){
		// Overrides the inspector value with 2 s, so the loops run 0.33, 1 and 0.5 s per half
		// cycle, and a later Desaparicion takes 0.5 s.
		TiempoDesaparicion = 2f;
		LeanTween.alpha (Fondo, 0.6f, TiempoDesaparicion / 6).setLoopPingPong ();
		LeanTween.rotateZ (Fondo, Rotacion * 2f, TiempoDesaparicion / 2).setLoopPingPong ();
		LeanTween.scale (gameObject, 0.9f *transform.localScale, TiempoDesaparicion / 4).setLoopPingPong ();
	}

	public void Desaparicion(){
		LeanTween.cancel (gameObject);
		LeanTween.cancel (Fondo);
		LeanTween.alpha (Fondo, 0f, TiempoDesaparicion / 4);
		// The scale starts from the current size, which the pulse may have shrunk.
		LeanTween.scale (gameObject, 1.5f *transform.localScale, TiempoDesaparicion / 4).setOnComplete (DestroyEgg);
	}

	void DestroyEgg(){
		Destroy (gameObject);
	}
}
