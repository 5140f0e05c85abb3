/*
 * Data component with two flags and a LevelControllerMatematicas2b reference.
 */
using UnityEngine;

public class SnakeBodyMatematicas2b : MonoBehaviour
{
    public bool tail=false;
    public bool Intocable = false;

    public LevelControllerMatematicas2b levelControllerMatematicas2b;

}
