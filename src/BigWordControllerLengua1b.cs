using UnityEngine;

/// <summary>
/// The big word shown over its parent while it is caught; the same as BigWordControllerLengua2a.
/// </summary>
public class BigWordControllerLengua1b : BigWordControllerLengua2a
{
}
