/*
 * Holds an answer id that other scripts read from this GameObject.
 */
using UnityEngine;

public class AnswerLevelScience1a : MonoBehaviour {
	public int idAnswer;

}
