/*
 * Data-only segment marker: tail and untouchable flags plus its level controller.
 */
using UnityEngine;

public class SnakeBodyIngles6 : MonoBehaviour {

	public bool tail;
	public bool Intocable;
	public LevelControllerIngles6 levelControllerIngles6;
}
