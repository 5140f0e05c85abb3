/*
 * Stores one public answer index on a Unity component.
 */
using UnityEngine;

public class AnswerControllerLengua4a : MonoBehaviour {

    public int answerindex;
}
