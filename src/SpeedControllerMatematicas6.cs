using UnityEngine;

public class SpeedControllerMatematicas6 : MonoBehaviour {
	public LevelControllerMatematicas6 level;
	public GameObject block;
	public GameObject GEAsteroid;
	float originalSpeed;

	// Use this for initialization
	void Start () {
		SetVelocity();
	}
	
	public void SetVelocity()
	{
		//Cancelar las acciones de LeanTween Previa ya que se ha añadido un paquete y estar asi seguros de que todo va bien
		LeanTween.cancel(gameObject);
		//Velocidad de movimiento de los enemigos hacia la izquierda para resolver el ejercicio; fuera de la pantalla se destruye (una oleada sin responder vuelve)
		LeanTween.moveX(gameObject,-10f,level.getActualDifficulty()).setOnComplete(() => Instantiator.getInstance().DestroyGameObject(gameObject));
	}

	void OnDestroy()
	{
        // Keeps the level's SpaceObject list free of destroyed obstacles.
        level.SpaceObject.Remove(gameObject);
	}

}
