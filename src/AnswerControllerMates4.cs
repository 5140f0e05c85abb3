/*
 * Data read by BoardCablesControllerMates4: the answer's index and a size flag.
 */
using UnityEngine;

public class AnswerControllerMates4 : MonoBehaviour
{
    public int answerindex;
    public bool big;
}
