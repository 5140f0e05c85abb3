using UnityEngine;

/// <summary>
/// Drags a tyre with the spring; released, the tyre stays a physics body and falls where it is left.
/// </summary>
public class DragableLengua1B : DragableController
{
	public override bool OnTouchEnded(Vector3 touchPosition)
	{
		return true;
	}
}
