using UnityEngine;

/// <summary>
/// A start cell of the Ingles5 map: its place in the grid (1-based x and y), the way the character
/// faces there (0 right, 1 up, 2 left, 3 down) and the fewest moves from it to each building
/// (distances[n - 1] for building n).
/// </summary>
[System.Serializable]
public class RespawnPoint
{
	public Vector2 indexPosition;
	public float initRotation;
	public int[] distances;
}
