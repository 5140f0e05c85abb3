using UnityEngine;

/// <summary>
/// Holds the side walls of Lengua1; an enemy that touches a wall is removed.
/// </summary>
public class WallControllerLengua1 : MonoBehaviour
{
	public void SelfDestroy()
	{
		Destroy(gameObject);
	}
}
