/*
 * Holds an answer index on a Unity object, set in the Inspector.
 */
using UnityEngine;

public class AnswerControllerIngles2a : MonoBehaviour
{
    public int answerindex;
}
