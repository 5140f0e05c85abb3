/*
 * Holds one public answer ID, preset to -99, for another component to read.
 */
using UnityEngine;

public class AnswerControllerLengua1c : MonoBehaviour {
    
    public int answerID = -99;

}
