using UnityEngine;


/// <summary>
/// Script para mostrar la palabra más grande en el area del juego el tiempo que dure el reproductor.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class BigWordControllerLengua2a : MonoBehaviour  {

	//Puntero a la palabra que se mostrara en este objeto
	public string text;
    //Puntero para ubicar la palabra grande
    public Transform parent;

	/// <summary>
	/// Inicializacion del objeto
	/// </summary>
	void Start (){
        

        //Se obtiene el texto y se landa la animación de escalado
        GetComponent<TextMesh>().text = text;
		LeanTween.scale(gameObject, Vector3.one, .3f).setEase (LeanTweenType.easeOutBack);
	}

	/// <summary>
	/// Para la ejecución del componente y lanza la animación para desaparecerlo 
	/// </summary>
	public void Stop(){

		// Disabling stops Update, so the word no longer follows the parent while shrinking.
		enabled = false;

		// Cancel the pop-in tween first so it cannot keep scaling up while the shrink runs.
		LeanTween.cancel (gameObject);
		LeanTween.scale (gameObject, Vector3.zero, .3f).setEase(LeanTweenType.easeInBack);

		// The delay matches the 0.3 s shrink, so the object is removed only after the animation
		// ends.
		Instantiator.getInstance ().DestroyGameObject (gameObject, .3f);
    }

    void Update()
    {
        // The followed object is gone, so the word goes with it before parent.position is read.
        if (parent==null) {
               DestroyImmediate(gameObject);
            return;
        }

        //Cada frame actualiza la posición del texto respecto a la posición de la camara y el parent

      transform.position= Camera.main.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(parent.position)+Vector3.up*.125f);
        transform.rotation = Quaternion.identity;
        
    }

}
