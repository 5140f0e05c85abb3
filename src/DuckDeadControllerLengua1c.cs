using UnityEngine;

public class DuckDeadControllerLengua1c : MonoBehaviour
{
    // Efecto del pato cayendo
    public GameObject DuckFallEffect;

    // Controller del nivel
    public LevelControllerLengua1c lvlcontroller;

    // Si colisiona con algo y es la primera parte del pato y la obstackulo, esto quiere decir que el pato chocó
    private void OnCollisionEnter2D(Collision2D col)
    {

        // Only the part named DuckMom reacts to obstacles, so a crash is handled once rather than
        // once per part.
        if (col.gameObject.name.StartsWith("Obs") && name.StartsWith("DuckMom"))
        {
            // Colision con el obstaculo
            LeanTween.cancel(col.gameObject);
            LeanTween.scale(col.gameObject, Vector3.zero, 1);
            // Efecto de splash
            StartCoroutine(lvlcontroller.InstantiateSplashEffect(0.25f, col.gameObject, Vector3.zero));

            // Pausar juego y eliminar partes del pato y reproducir sonido
            lvlcontroller.PauseGameT();
            // The parent moves the whole creature, so cancelling its tween stops the walk before
            // the parts are destroyed 1.2 s later.
            LeanTween.cancel(transform.parent.gameObject);
            Instantiator.getInstance().DestroyGameObject(transform.parent.gameObject, 1.2f);
            lvlcontroller.AudioManager.PlayFX("WoodHit");
            lvlcontroller.canTouch = false;

            // Efecto de splash en las partes del pato
            foreach (Transform item in transform.parent.transform)
            {
                LeanTween.cancel(item.gameObject);
                LeanTween.scale(item.gameObject, Vector3.zero, 1);
                // Random.Range with ints excludes the upper bound, so this always returns 0 and
                // every splash starts with no delay.
                StartCoroutine(lvlcontroller.InstantiateSplashEffect(0.05f * UnityEngine.Random.Range(0, 1), item.gameObject, Vector3.zero));

            }
            lvlcontroller.FailExercise(null);

        }

        // Colisiona con la imagen de la cascada (Falso)
        if(StringCompare.IsEqual(col.gameObject.name,"WaterFall"))
        {
            // Solo si la parte es la primera
            if (name.StartsWith("DuckMom"))
            {
                lvlcontroller.PauseGameT();
                lvlcontroller.canTouch = false;
                lvlcontroller.HidePortals();
            }
            // La última parte destruye las otras partes con animación
            if (name.StartsWith("LastDuck"))
            {
                // Only the part named LastDuck schedules the failure, so FailExercise runs once;
                // the 0.7 s wait lets the 0.6 s shrink finish first.
                Invoke("DestroyDucks", 0.7f);
            }
            // The collider is turned off so the same part cannot trigger the waterfall again while
            // it shrinks.
            GetComponent<Collider2D>().enabled = false;
            LeanTween.scale(gameObject, new Vector3(0.07f,0.07f,0.07f), 0.6f).setOnComplete(DuckEffect);
        }
    }

    // Efecto del pato cayendo
    void DuckEffect()
    {
        Instantiator.getInstance().InstantiateAndDestroyAtPosition(DuckFallEffect, transform.position, 1.2f);
        // The part is shifted 5 units left after the fall effect spawns at its old position.
        transform.position = transform.position + new Vector3(-5, 0, 0);
        lvlcontroller.AudioManager.PlayFX("WaterFall");
    }

    // Acción de destruir patos
    void DestroyDucks()
    {
        Instantiator.getInstance().DestroyGameObject(transform.parent.gameObject, 0.1f);
        lvlcontroller.FailExercise(null);
    }
}
