/*
 * Makes menu lights flicker: every 0.25 to 0.5 seconds it toggles one randomly chosen light and
 * schedules itself again.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuLightsController : MonoBehaviour
{
    public List<GameObject> lightsList;

    void Start()
    {
        Invoke("ChangeSomeLight", Random.Range(0.25f, 0.5f));
    }

    void ChangeSomeLight()
    {
        // The integer Random.Range leaves out its upper bound, so the index is always valid while
        // the list has at least one entry.
        int light = Random.Range(0, lightsList.Count);

        lightsList[light].SetActive(!lightsList[light].activeSelf);

        Invoke("ChangeSomeLight", Random.Range(0.25f, 0.5f));
    }
}
