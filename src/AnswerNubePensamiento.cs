/*
 * Attaches a public integer answer index to a GameObject as a component.
 */
using UnityEngine;

public class AnswerNubePensamiento : MonoBehaviour
{
    public int answerindex;
}
