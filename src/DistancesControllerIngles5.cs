using UnityEngine;

/// <summary>
/// Holds the start cells of the Ingles5 maps, with their distances to the buildings: those of the map
/// of levels 1 and 2, those of the map of levels 3 and 4, and those where the helper robot waits
/// (map of levels 3 and 4).
/// </summary>
public class DistancesControllerIngles5 : MonoBehaviour
{
	public RespawnPoint[] respawnsMap12;
	public RespawnPoint[] respawnsMap34;
	public RespawnPoint[] respawnsRobot;

	/// <summary>
	/// A random start cell of the map the level plays on.
	/// </summary>
	public RespawnPoint GetRespawn(int level)
	{
		RespawnPoint[] respawns = level < 3 ? respawnsMap12 : respawnsMap34;
		return respawns[Random.Range(0, respawns.Length)];
	}

	public RespawnPoint GetRobotRespawn()
	{
		return respawnsRobot[Random.Range(0, respawnsRobot.Length)];
	}
}
