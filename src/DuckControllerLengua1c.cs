using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DuckControllerLengua1c : MonoBehaviour
{

    //Prefabs de los patos
    public GameObject geHead;
    public GameObject geBody;
    public GameObject geTail;

    [HideInInspector] // No visible en el inspector
    public bool isMovingSpiral;

    // Controlador general del nivel
    LevelControllerLengua1c lvlController;

    // Posicion de los patos y caminos

    private Transform sourcePositionBot;
    private Transform targetPosition;
    //Lista con las partes del pato
    List<GameObject> duckParts = new List<GameObject>();

    // Distancia de separacion de los patos
    public float duckSeparation = 1;
    public float duckMoveY = 0.1f;

    // Velocidad del pato hacia el espiral
    public float velocity = 1.2f;

    // Iniciados los patos
    void Start()
    {
        // Se inicializa el controlador del nivel
        lvlController = GameObject.Find("Level").GetComponent<LevelControllerLengua1c>();
        // Se carga la velocidad de la dificultad actual
        velocity = lvlController.getActualDifficulty();
        // The parts are built before the start and target markers are looked up, so CreateBug must
        // not depend on those markers.
        CreateBug();
        sourcePositionBot = GameObject.Find("MarkerStartDucksBot").transform;
        targetPosition = GameObject.Find("MarkerFinalDucks").transform;
    }

    // Se crean las partes del pato
    void CreateBug()
    {
        isMovingSpiral = false;
        CreateHead();
        CreateBody();
        CreateTail();
    }
    // Se crea la cabeza del pato
    void CreateHead()
    {
        // The head keeps the spawn position and a -20 tilt; every later part is placed relative to
        // the last entry in duckParts, so the head must be added first.
        GameObject duckHead = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(geHead, gameObject, transform.position);
        duckHead.transform.localEulerAngles = new Vector3(0, 0, -20);
        duckHead.GetComponent<DuckDeadControllerLengua1c>().lvlcontroller = lvlController;
        duckParts.Add(duckHead);
    }
    // Se crea el cuerpo del pato
    void CreateBody()
    {
        //Numero aleatorio para la cantidad de cuerpos
        int random = Random.Range(2, 4);
        //Ciclo para crear cuerpos
        for (int i = 0; i < random; i++)
        {
            // Instanciar
            GameObject bodyPart = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(geBody, gameObject, transform.position);
            bodyPart.name = bodyPart.name + "-" + i;
            bodyPart.GetComponent<Reubicador>().ForceThisSortingOrder = true;
            bodyPart.GetComponent<DuckDeadControllerLengua1c>().lvlcontroller = lvlController;
            // Colocar como hijos
            // Sí es par, se rota hacia el lado contrario
            if (i % 2 == 0)
            {
                // Even segments sit at +duckMoveY and odd ones at -duckMoveY, each duckSeparation
                // to the right of the previous part; with separation 1 and head at x=0, segments
                // land at x=1, 2 and maybe 3.
                bodyPart.transform.position = new Vector3(duckParts[duckParts.Count - 1].transform.position.x + duckSeparation, duckMoveY, 0);
                bodyPart.transform.localEulerAngles = new Vector3(0, 0, 20);
            }
            else
            {
                bodyPart.transform.localEulerAngles = new Vector3(0, 0, -20);
                bodyPart.transform.position = new Vector3(duckParts[duckParts.Count - 1].transform.position.x + duckSeparation, -duckMoveY, 0);
            }
            //Agregar al pato a la lista
            duckParts.Add(bodyPart);
        }

    }

    // Se crea la cola del pato
    void CreateTail()
    {
        //Instanciar
        GameObject tailPart = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(geTail, gameObject, transform.position);
        tailPart.GetComponent<DuckDeadControllerLengua1c>().lvlcontroller = lvlController;
        // Colocar como hijos
        // Si lo pares es par
        if (duckParts.Count % 2 != 0)
        {
            tailPart.transform.localEulerAngles = new Vector3(0, 0, 20);
            tailPart.transform.position = new Vector3(duckParts[duckParts.Count - 1].transform.position.x + duckSeparation, duckMoveY, 0);
        }
        // Si es impar
        else
        {
            tailPart.transform.localEulerAngles = new Vector3(0, 0, -20);
            tailPart.transform.position = new Vector3(duckParts[duckParts.Count - 1].transform.position.x + duckSeparation, -duckMoveY, 0);
        }
        duckParts.Add(tailPart);
    }

    // Mover el pato derecha de la imagen
    void MoveDuck()
    {
        // Se mueven todas las partes
        for (int i = 0; i < duckParts.Count; i++)
        {
            //Si no es el primero
            if (i != 0)
            {
                // The head is skipped here so it never bobs vertically; each later part starts its
                // bob 0.1 s after the one before, making the wave run along the body.
                LeanTween.rotate(duckParts[i].gameObject, new Vector3(0, 0, duckParts[i].transform.localEulerAngles.z + 40f), 0.3f).setLoopPingPong();
                // Bobbing goes from the current local Y to its mirror, so a part placed at Y 0
                // would not move.
                LeanTween.moveLocalY(duckParts[i], duckParts[i].transform.localPosition.y * -1, 2f).setLoopPingPong().setEase(LeanTweenType.easeInOutQuad).setDelay(i * 0.1f);
            }

            // Sí es par, se rota hacia un lado; si no, hacia el contrario
            if (i % 2 == 0)
                LeanTween.rotate(duckParts[i].gameObject, new Vector3(0, 0, duckParts[i].transform.localEulerAngles.z + 40f), 0.3f).setLoopPingPong();
            else
                LeanTween.rotate(duckParts[i].gameObject, new Vector3(0, 0, duckParts[i].transform.localEulerAngles.z - 40f), 0.3f).setLoopPingPong();
        }
        // velocity is used as the tween duration in seconds, so a larger difficulty value makes
        // the creature slower.
        LeanTween.move(this.gameObject, targetPosition.position, velocity);

    }

    //Mover todos los patos al espiral
    public void MoveDuckToSpiral(GameObject destiny, bool correct)
    {
        isMovingSpiral = true;
        // Se mueven todas las partes
        for (int i = 0; i < duckParts.Count; i++)
        {
            // Running walk tweens are cancelled first so they do not fight the move and scale
            // toward the portal.
            LeanTween.cancel(duckParts[i]);
            UtilsCustom.getInstance().FacingSprite(duckParts[i], destiny, false);
            if (i == 0)
            {
                LeanTween.scale(duckParts[i], Vector3.zero, .5f).setDelay(.5f);
                // Only the head reports true to DuckSoundSpiral; every other part reports false,
                // each starting 0.05 s after the previous one.
                LeanTween.move(duckParts[i], destiny.transform.position, 1).setOnComplete(lvlController.DuckSoundSpiral).setOnCompleteParam(true);
            }
            else
            {
                LeanTween.scale(duckParts[i], Vector3.zero, .5f).setDelay(.5f + (i * 0.05f));
                LeanTween.move(duckParts[i], destiny.transform.position, 1).setDelay(i * 0.05f).setOnComplete(lvlController.DuckSoundSpiral).setOnCompleteParam(false);
            }
        }
        // The verdict comes at 0.9 s, before the 1 s move ends, and the whole creature is
        // destroyed right after it.
        StartCoroutine(CheckingIfCorrect(0.9f, correct));
    }

    IEnumerator CheckingIfCorrect(float sec, bool correct)
    {
        yield return new WaitForSeconds(sec);
        if (correct)
            lvlController.RightPosition(null);
        else
            lvlController.FailExercise(null);
        Instantiator.getInstance().DestroyGameObject(gameObject, 0);
    }


    /**
    * Reinicia la posicion de spawneo de los patos (se usa cuando reinicia el juego)
    */
    void RestartDuck()
    {
        if (!gameObject)
        {
            // El gameobject ha sido destruido
            return;
        }
        // X comes from the bottom start marker, Y from the vertical middle of the background.
        transform.localPosition = new Vector2(sourcePositionBot.localPosition.x, UtilsCustom.getInstance().ScreenPositionVP(0, 0.5f, "fondo_level").y);
    }

    // Inicia el movimiento del pato (Se usa en el botón)
    public void StartMovement()
    {
        RestartDuck();
        MoveDuck();
    }

    // Metodo para detener el pato en caso que sea necesario
    public void StopDuck()
    {
        // Only coroutines stop; running LeanTween tweens keep going.
        StopAllCoroutines();
    }

    public void DisableColliders()
    {
        // Only the first Collider2D found among the children is disabled; the other parts keep
        // theirs.
        GetComponentInChildren<Collider2D>().enabled = false;
    }
}
