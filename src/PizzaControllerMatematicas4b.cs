/*
 * Builds a pizza's slices from its "num/den" answer text and handles its crashed state. On Start
 * it places portion sprites around the centre, evenly rotated. After a floor crash, clicks on the
 * pizza fade it, and enough clicks ask the level controller for a cleaner bot.
 */
using UnityEngine;

public class PizzaControllerMatematicas4b : MonoBehaviour
{
    LevelControllerMatematicas4b lvlController;
    public string answerText;
    public int nClicksToClean = 5, answerID;
    int nClicksDone;
    bool crashed;

    public GameObject[] pizzaPortions;

	void Start ()
    {
        lvlController = GameObject.Find("Level").GetComponent<LevelControllerMatematicas4b>();

        // answerText must be two integers split by a slash, for example "3/4".
        int num = System.Convert.ToInt32(answerText.Split(new char[]{'/'})[0]);
        int den = System.Convert.ToInt32(answerText.Split(new char[]{'/'})[1]);

        int fixedNum = CalculateFixedNumerator(num, den);
        GameObject pizzaPortion;

        for(int i = 0 ; i < fixedNum ; i++)
        {
            // The sprite comes from element den - 1. For "3/4" element 3 is used, at 0°, 90° and
            // 180°.
            pizzaPortion = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(pizzaPortions[den - 1], gameObject, gameObject.transform.position);
            pizzaPortion.transform.localEulerAngles = Vector3.forward * (360f/den) * i;
            // The second half is mirrored around y rather than rotated 180° around z.
            if(den == 2 && i == 1) pizzaPortion.transform.localEulerAngles = new Vector3(0, 180 , 0);
        }
    }

    private void OnDisable() {
        KeyListener.onLeftPressedWithGameObject -= OnClickToClean;
    }

    public void ActivateClick() {
        KeyListener.onLeftPressedWithGameObject += OnClickToClean;
    }

    void OnClickToClean (Vector3 touchPosition , GameObject touchedObject)
    {
        // The click event fires for any object, so only clicks on this pizza count.
        if(!touchedObject ||  !touchedObject.GetInstanceID().Equals(gameObject.GetInstanceID())) return;
        FadeAnimation();

        nClicksDone ++;
        if(nClicksDone >= nClicksToClean)
        {
            lvlController.CallCleanerBot(gameObject, true);
            enabled = false;
        }
    }

    void FadeAnimation ()
    {
        Color newColor = GetComponent<SpriteRenderer>().color;
        // With 5 clicks each click removes 0.1 alpha, so cleaning fades the pizza by half.
        newColor.a -= 1/(nClicksToClean*2f);
        GetComponent<SpriteRenderer>().color = newColor;

        foreach(Transform child in transform) {
            newColor = child.GetComponent<SpriteRenderer>().color;
            newColor.a -= 1/(nClicksToClean*2f);
            child.GetComponent<SpriteRenderer>().color = newColor;
        }
    }

    public void CrashWithTheFloor() {
        GetComponent<PizzaDragableMatematicas4b>().enabled = false;

        nClicksDone = 0;

        CrashPizzaAnimation();

        crashed = true;
        // The click handler is attached 2 s after the crash. Setting enabled false at the
        // threshold runs OnDisable, which detaches it.
        Invoke("ActivateClick", 2f);
    }

    public bool ItCrashed() {
        return crashed;
    }

    public void CrashPizzaAnimation () {
        GetComponent<Reubicador>().SortingOrder = 1;
        LeanTween.cancel(gameObject);
        transform.rotation = Quaternion.identity;
    }

    public static int CalculateFixedNumerator (int num , int den) {
        // For example, 5/4 gives 1 slice and 4/4 gives 4, and 0/4 also gives 4.
        return num%den != 0 ? num%den : den;
    }
}
