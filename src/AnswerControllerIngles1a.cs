using UnityEngine;

/// <summary>
/// An answer of Ingles1a (a person, a letter or a heart): the answer index of AnswerControllerIngles2a
/// plus the parts the level shows and moves.
/// </summary>
public class AnswerControllerIngles1a : AnswerControllerIngles2a
{
	// false once the person is picked or leaves, so it no longer wanders nor is re-sorted
	public bool isFreeMoving = true;
	// the answer label (TextMesh) and the picture of the answer
	public GameObject Texto;
	public GameObject Imagen;
}
