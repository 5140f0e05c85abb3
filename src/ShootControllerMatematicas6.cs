using UnityEngine;

public class ShootControllerMatematicas6 : MonoBehaviour {


	public GameObject bullet;
	public GameObject nave;
	public float	 timeShoot;
	public Sprite spriteOn,spriteOff;
	//Variable para indicar la altura del disparo, dependiendo de la altura de la nave
	public float AlturaYDisparo;

	//Variables para la posicion de los botones
	public float distance;
	public float DistanciaDeLaNave = 0.3f;

	// Use this for initialization
	void Start () {
		// Depth from the camera to the button, needed so ViewportToWorldPoint puts the button on
		// its current plane; viewport (0.95, 0.08) is the lower right corner.
		distance = (gameObject.transform.position - Camera.main.transform.position).z;
		//Posicion de los botones
		transform.position = 
			Camera.main.ViewportToWorldPoint(new Vector3(0.95f, 0.08f, distance));
	}

	public void SoltarBoton()
	{
		GetComponent<SpriteRenderer>().sprite = spriteOn;
	}

	public void Shooting()
	{	
		//Cambiar la apariencia del botón
		if(nave != null)
		{
			GetComponent<SpriteRenderer>().sprite = spriteOff;
			//Crear la bala con una altura mayor a la de la nave segun la altura seleccionada
			Vector3 spwPos = new Vector3(nave.transform.position.x + nave.transform.GetComponent<Renderer>().bounds.size.x/2 + DistanciaDeLaNave, 
			                             nave.transform.position.y + AlturaYDisparo,
			                             nave.transform.position.z);

			Instantiate(bullet, spwPos , nave.transform.rotation);
		}
		else
			GetComponent<SpriteRenderer>().sprite = spriteOn;
	}

	public void HideSpritePC()
	{
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
	}

	public void ShowSprite()
	{
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
	}
}
