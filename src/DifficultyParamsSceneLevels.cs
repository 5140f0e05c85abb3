/*
 * Holds a single difficulty value set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;


public class DifficultyParamsSceneLevels : MonoBehaviour {

	public float difficulty;
}
