/*
 * Holds a robot's label object and the two sprites NuevoRobotMatematicas2 swaps between.
 */
using UnityEngine;

public class TextoMatematicas2 : MonoBehaviour {
	public GameObject Texto;
	public Sprite SpriteFeliz;
	public Sprite SpriteNormal;
}
