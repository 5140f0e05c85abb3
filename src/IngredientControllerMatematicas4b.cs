/*
 * Moves one ingredient on the manufacture belt and shows its weight. On Start it reads the level's
 * ingredient speed and slides right by a tween whose length is 200 divided by that speed.
 * MoveToFridge and FallToHole cancel the running tween before starting their own, so two motions
 * do not overlap. DestroyIngredient spawns the level's effect and takes the object out of the
 * pizzomatic's list before destroying it.
 */
using UnityEngine;

public class IngredientControllerMatematicas4b : MonoBehaviour
{
    public int type, actualCarousel;
    public float value;
    public float velocity = 1f;
    Transform fridgePosition;
    LevelControllerMatematicas4b lvlController;

    void Start()
    {
        fridgePosition = GameObject.Find("FridgeMarker").transform;
        lvlController = GameObject.Find("Level").GetComponent<LevelControllerMatematicas4b>();
        // The inspector value is replaced, so a level speed of 2 gives a 100-second slide of 100
        // units.
        velocity = lvlController.actualSpeedIngredient;
        GetComponentInChildren<TextMesh>().text = value.ToString().Replace('.',',') + " kg";

        LeanTween.moveLocalX(gameObject , transform.position.x + 100 , (200 / velocity));
    }

    public void MoveToFridge (bool reactivate = true) {

        if (SystemConfig.getInstance().ModeDebug) Debug.Log("MoveToFridge " + gameObject.name);
        GetComponent<Collider2D>().enabled = false;
        // With reactivate false the collider stays off and the label is hidden.
        if (reactivate) Invoke ("ReactivateCollider", 1f);

        if(transform.childCount > 0 && GetComponentInChildren<TextMesh>()) {
            GetComponentInChildren<TextMesh>().gameObject.SetActive(reactivate);
        }

        LeanTween.cancel(gameObject);
        // X is clamped so an ingredient right of the fridge lines up with it, while one left of it
        // keeps its x.
        LeanTweenController.getInstance().MoveObjects(gameObject, transform.position.x > fridgePosition.position.x ?  fridgePosition.position.x : transform.position.x , fridgePosition.position.y, 1f);
        // After a delay of 0.2 s in the bonus level (1 s otherwise), the belt slide resumes 0.2
        // below the fridge.
        LeanTweenController.getInstance().MoveObjectsDelay(gameObject, transform.position.x + 100f, fridgePosition.position.y -0.2f, 200/velocity, lvlController.level5Bonus ? 0.2f : 1f, LeanTweenType.linear);
    }

    public void FallToHole () {
        LeanTween.cancel(gameObject);
        GetComponent<Collider2D>().enabled = false;
        LeanTweenController.getInstance().MoveObjects(gameObject, transform.position.x + 0.5f , transform.position.y, 1f);
        LeanTweenController.getInstance().Scale(gameObject, Vector3.zero, 1f, LeanTweenType.linear);
    }

    void ReactivateCollider () {
        GetComponent<Collider2D>().enabled = true;
    }

    public void DestroyIngredient()
    {
        Instantiate(lvlController.destroyIngredientFX, transform.position , transform.rotation);
        lvlController.pizzomaticController.RemoveIngredient(gameObject);
        Destroy(gameObject);
    }
}
