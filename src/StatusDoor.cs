/*
 * Holds a door's closed flag, which door detectors read before accepting a robot.
 */
using UnityEngine;

public class StatusDoor : MonoBehaviour {
public bool ClosedDoor = true;
}
