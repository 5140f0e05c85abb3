using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cells of an Ingles5 map where the character can stand, its children in order: a cell's
/// IndexGameObjectPosition indexes this list.
/// </summary>
public class GroupListPositionsMapIngles5 : MonoBehaviour
{
	public List<GameObject> myGroupListPositionsMaps;

	void Awake()
	{
		myGroupListPositionsMaps = UtilsCustom.getInstance().GetGameObjectChilds(gameObject);
	}
}
