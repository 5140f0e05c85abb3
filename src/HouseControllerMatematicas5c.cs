/*
 * Sets separate SpriteRenderer sorting orders on a house's front and back parts, and gives both
 * parts the same tint color.
 */
using UnityEngine;
public class HouseControllerMatematicas5c : MonoBehaviour {
    public GameObject front, back;

    public void SetSortingOrders(int frontValue, int backValue) {
        front.GetComponent<SpriteRenderer>().sortingOrder = frontValue;
        back.GetComponent<SpriteRenderer>().sortingOrder = backValue;
    }

    public void SetSpriteColor(Color newColor) {
        front.GetComponent<SpriteRenderer>().color = newColor;
        back.GetComponent<SpriteRenderer>().color = newColor;
    }
}
