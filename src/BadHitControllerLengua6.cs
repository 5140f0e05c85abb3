using UnityEngine;

/// <summary>
/// Put on everything the tongue of Lengua6 can catch: a part of a bug chain (which also has an
/// AnswerControllerLengua6), a Picus, or a star (bonusType 1 to 3). A chain of the right move type
/// is right; any other chain or a Picus is wrong; a star slows the tongue for a while.
/// </summary>
public class BadHitControllerLengua6 : MonoBehaviour
{
	public Level1Lengua6 lvl1;
	public int jugadaCorrecta;
	public int bonusType;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (!other.name.StartsWith("Tongue") || !lvl1.SoltandoLengua || lvl1.good || lvl1.bad)
			return;

		if (bonusType != 0)
		{
			lvl1.AudioManager.PlayFX("CogerEstrella");
			lvl1.TongueVelocity = lvl1.TongueInitVelocity * (1 + bonusType);
			lvl1.RestoreStars();
			// The level removes the star itself when the round ends.
			GetComponent<Collider2D>().enabled = false;
			LeanTween.cancel(gameObject);
			LeanTween.scale(gameObject, Vector3.zero, 0.3f);
			return;
		}

		// The caught bug, a whole chain or a Picus, stops and goes with the tongue.
		AnswerControllerLengua6 answer = GetComponent<AnswerControllerLengua6>();
		Transform caught = answer != null ? transform.parent : transform;
		iTween.Stop(answer != null ? caught.GetChild(0).gameObject : gameObject);
		caught.parent = other.transform;

		if (answer != null && answer.answerindex == jugadaCorrecta)
		{
			lvl1.good = true;
			lvl1.Correct(transform.position);
		}
		else
		{
			lvl1.bad = true;
			lvl1.Fail(transform.position);
		}
	}
}
