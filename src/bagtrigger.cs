using UnityEngine;

/// <summary>
/// Marks the bag of Lengua2a game 2, where each fruit is put to be thrown; no line reads more
/// than its presence.
/// </summary>
public class bagtrigger : MonoBehaviour
{
}
