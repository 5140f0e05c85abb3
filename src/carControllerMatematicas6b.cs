using UnityEngine;
using System.Collections;
using UnityEngine.UI;
[RequireComponent(typeof(BoxCollider))]
public class CarControllerMatematicas6b : MonoBehaviour {
    public GameObject bodywork;

    private float moveVelocity;
    private float moveAcceleration;
    private float maxAcceleration = 0.005f;
    private float speed = 16f;
    private bool godMode;
    public int nBlinks = 5;


    private SpriteRenderer[] sprRenderer;
    private Animator animator;
    private LevelControllerMatematicas6b lvlController;

    public GameObject breakLights;
    public GameObject leftLight;
    public GameObject rightLight;

    private int movementDirection;
    private int currentBlinks;


    // Use this for initialization
    void Start () {
		this.animator = GetComponent<Animator> (); 
		this.sprRenderer = gameObject.GetComponentsInChildren<SpriteRenderer> ();
		lvlController = GameObject.Find ("Level").GetComponent<LevelControllerMatematicas6b> ();
		GetComponent<Collider> ().isTrigger = true;
        // Interruptores
        breakLights.SetActive(lvlController.level == 4);
        StartCoroutine(TurnOnLights());
    }

    //Son movimientos que los calculan el motor de físicas lo mas preciso posible
    void FixedUpdate () {
		//El deslizarse en la arena hace que el coche pierda velocidad
        speed = 20f;

        if (lvlController.IsInGravel(transform.position.x))
        {
            speed = 10f;
        }

        //Si el coche se sale de la carretera LA ACELERACIÓN QUEDA ANULADA
		if(lvlController.OutOfBounds(transform.position.x + moveAcceleration * speed))
		{
            //Palanca en el 0
            //No deceleramos la posicion porque hemos parado
			this.moveAcceleration = 0;
			this.moveVelocity = 0;
		}

        //La calcula el Sistema y se actualiza en la posicion
        transform.position = new Vector3(
		       transform.position.x + moveAcceleration * speed,
		       transform.position.y,
		       transform.position.z);
		       
    }
		    
   public void OnMove (Vector3 touchPosition) {
		//Guardo la variable en una entera de la direccion
		int direction = (int) MovementDirection (Camera.main.WorldToViewportPoint(touchPosition).x);
		//Dejo de reproducir las animaciones para que no hagan interferencias
		
		animator.enabled = false;
		//Se calcula la aceleracion 
		this.moveAcceleration = CalculateAcceleration(Camera.main.WorldToViewportPoint(touchPosition).x);
	    
		//Inclinación de la carrocería de 5 grados en sentido contrario a la dirección
		bodywork.transform.localEulerAngles = Vector3.forward * -5f * direction;
		movementDirection = direction;
    }

   public void OnRelease (Vector3 touchPosition) {
      movementDirection = 0;
      animator.enabled = true;

      moveAcceleration = 0;
      moveVelocity = 0;

      // Acceleration is already zero here, so the negation has no effect.
      moveAcceleration = moveAcceleration * -1.0f;

      bodywork.transform.localEulerAngles = Vector3.zero;;
   }

    float CalculateAcceleration(float screenPoint)
    {
        return maxAcceleration * MovementDirection(screenPoint);
    }

    public float MovementDirection(float screenPoint)
    {
		//Si esta por debajo de 114 o entre el 246 y 350 se realiza un movimiento y además es progresivo que aumenta
        if(lvlController.geInstantiatedSteeringWheel.transform.localEulerAngles.z < 350 && lvlController.geInstantiatedSteeringWheel.transform.localEulerAngles.z > 246 )
        {
			//Si esta entre 270 y 350 -> (350 – valor)*0.01
			if(lvlController.geInstantiatedSteeringWheel.transform.localEulerAngles.z > 270)
				return (350 - lvlController.geInstantiatedSteeringWheel.transform.localEulerAngles.z) * 0.01f;
			else
				return 1;

        }

        if (lvlController.geInstantiatedSteeringWheel.transform.localEulerAngles.z < 114)
        {
            //Si es menor que 90 -> (10 – valor)*0.01
            if (lvlController.geInstantiatedSteeringWheel.transform.localEulerAngles.z < 90)
                return (10 - lvlController.geInstantiatedSteeringWheel.transform.localEulerAngles.z) * 0.01f;
            else
                return -1;
        }

        return 0;
    }

    //PARPADEO
    public void StartBlinking(bool godMode = false) {
        currentBlinks = 0;
        this.godMode = godMode;
        // Without godMode the collider is off for the whole blink, so no crash is counted; with
        // godMode it stays on but OnTriggerEnter skips the penalty.
        GetComponent<Collider> ().enabled = godMode;

        InvokeRepeating ("Blink", 0, 0.1f);
    }

    private void Blink() {
        foreach(SpriteRenderer sr in sprRenderer) {
            sr.enabled = !sr.enabled;
        }
        // Each call toggles the sprites, so nBlinks * 2 + 1 calls at 0.1 s apart run before
        // stopping; 5 blinks last about 1.1 s.
        if (currentBlinks++ >= nBlinks * 2) {
            StopBlinking ();
        }
    }


    public void StopBlinking() {
        this.godMode = false;
        foreach(SpriteRenderer sr in sprRenderer) {
            sr.enabled = true;
        }
        GetComponent<Collider> ().enabled = true;
        CancelInvoke ("Blink");
    }

    void OnTriggerEnter(Collider other) {
		//No puedo mover el elemento
		lvlController.geInstantiatedSteeringWheel.GetComponent<SteeringWheelMatematicas6b>().EnableMove(false);
		animator.enabled = true;
		
		//Dejo un retardo para reactivar el movimiento 
		Invoke("ReactivateMove", 0.7f);

		// A goal returns early so it is never also counted as an accident.
		if (other.name.Equals ("Goal_RIGHT")) {
			lvlController.RightPosition(this.gameObject);
			GetComponent<Animator> ().SetTrigger("Right");
			return;
		}

		if (!godMode) {
			lvlController.Accident(other.name.Contains("FAIL"));
			GetComponent<Animator> ().SetTrigger("Bad");
		}

    }

	void ReactivateMove()
	{
		//Habilitar movimiento
		lvlController.geInstantiatedSteeringWheel.GetComponent<SteeringWheelMatematicas6b>().EnableMove(true);
	}

    IEnumerator TurnOnLights()
    {
        // Runs for the car's lifetime, flashing the indicator for the current direction on for 0.3
        // s and off for 0.3 s.
        while (true)
        {
            leftLight.SetActive(movementDirection == -1);
            rightLight.SetActive(movementDirection == 1);

            yield return new WaitForSeconds(0.3f);

            leftLight.SetActive(false);
            rightLight.SetActive(false);

            yield return new WaitForSeconds(0.3f);
        }
    }
}
