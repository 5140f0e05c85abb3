/*
 * Holds one answer's index, its level object and a row value defaulting to -1.
 */
using UnityEngine;

public class AnswerControllerMatematicas3b : MonoBehaviour
{
    public int answerindex;
    public GameObject GELevel;
    public int rowShow = -1;
}
