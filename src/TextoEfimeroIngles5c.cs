/*
 * Shows a short-lived text bubble. Inicializar sets the text, flips the background at random and
 * pops the object from zero to 0.35 scale over a quarter of the given time, rewrapping the text to
 * limitsText on each tween frame. When the pop ends, ContinueInit fades background and text,
 * drifts them 0.5 up over the full time while pulsing the scale, and the object removes itself
 * after that same time.
 */
using UnityEngine;
using System.Collections;

public class TextoEfimeroIngles5c : MonoBehaviour {
	public GameObject		TextGO;
    public GameObject		Fondo;
    public GameObject		limitsText;

    private LeanTweenType 	selectedEasing ;

    public float			TiempoDesaparicion;

	// Use this for initialization
	void Start () {
	}
	
    public void Inicializar(string Texto, float tiempo,LeanTweenType easing = LeanTweenType.linear){
        transform.localScale = Vector3.zero;
        selectedEasing       = easing;
        TiempoDesaparicion   = tiempo;

        // A coin flip: above 0.5 gives 0 degrees, otherwise 180.
        float Angle = Random.Range (0.0f, 1.0f) > 0.5f ? 0 : 180;
        Fondo.transform.eulerAngles = new Vector3 (0, 0, Angle);

        TextGO.GetComponent<TextMesh>().text = Texto;

        LeanTween.scale(this.gameObject,new Vector3(0.35f,0.35f,0.35f),TiempoDesaparicion/4).setEase(LeanTweenType.easeOutElastic).setOnComplete( ContinueInit ).setOnUpdate(WrappingText);
    }

    void WrappingText(float sec){
        UtilsCustom.getInstance().WrapTextToRenderer(TextGO.GetComponent<TextMesh>(),limitsText.GetComponent<Renderer>(),0);
    }

    void ContinueInit(){
        LeanTween.alpha(Fondo,0,TiempoDesaparicion).setEase(selectedEasing);
        LeanTween.alpha(TextGO,0,TiempoDesaparicion).setEase(selectedEasing);    
        LeanTween.scale(this.gameObject,0.9f*transform.localScale,TiempoDesaparicion/4).setLoopPingPong();     
        LeanTween.moveY(this.gameObject,transform.position.y + 0.5f,TiempoDesaparicion).setEase(selectedEasing);

        // With tiempo 2, the pop takes 0.5 s and the object is gone 2 s later, 2.5 s in all.
        StartCoroutine(WaitToDestroy());
    }

    IEnumerator WaitToDestroy(){
        yield return new WaitForSeconds(TiempoDesaparicion);
        Destroy(this.gameObject);
    }
}
