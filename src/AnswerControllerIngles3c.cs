/*
 * Holds the level controller and answer and animal indices for one answer object.
 */
using UnityEngine;

public class AnswerControllerIngles3c : MonoBehaviour 
{
	public LevelControllerIngles3c lvlController;
	public int answerIndex;
	public int animalIndex;
}
