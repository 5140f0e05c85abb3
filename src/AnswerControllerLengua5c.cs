using UnityEngine;
using System.Collections;

/// <summary>
/// An answer box of Lengua5c hanging from a parachute. Once dropped it drifts left and falls (or,
/// flying, only drifts left); a box that passes the bottom or left border comes in again from a
/// new spawn point. A shot on the parachute answers with it.
/// </summary>
public class AnswerControllerLengua5c : MonoBehaviour
{
	//**********
	// ATTRIBUTES
	//**********

	public LevelControllerLengua5c lvlController;
	public TextMesh textMesh;
	public GameObject geParachute;
	public GameObject geBox;
	public string textAnswer;
	public int answerIndex;
	bool moving;
	bool horizontal;

	public void CreateParachute()
	{
		textMesh.text = textAnswer;
		horizontal = lvlController.directionAnswers == LevelControllerLengua5c.Directions.HORIZONTAL
			|| (lvlController.directionAnswers == LevelControllerLengua5c.Directions.BOTH && Random.value < 0.5f);
		transform.position = lvlController.GetPosition(horizontal);
		moving = true;
	}

	void Update()
	{
		if (moving)
			transform.position += new Vector3(-lvlController.speedAnswers.x, horizontal ? 0f : -lvlController.speedAnswers.y, 0f) * Time.deltaTime;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (moving && (other.name.Equals("GEDownBorder") || other.name.Equals("GELeftBorder")))
			transform.position = lvlController.GetPosition(horizontal);
	}

	public void CollisionWithBullet(GameObject bullet)
	{
		Destroy(bullet);
		lvlController.OnGetAnswer(gameObject, answerIndex);
	}

	public void RightParachute()
	{
		moving = false;
		lvlController.audioManager.PlayFX("BubbleExplossionSound");
		Instantiate(lvlController.geEffectRightAnswer, transform.position, Quaternion.identity);
		Instantiator.getInstance().DestroyGameObject(gameObject, 0);
	}

	/// <summary>
	/// The parachute bursts and the box drops off the screen.
	/// </summary>
	public void FailParachute()
	{
		moving = false;
		lvlController.audioManager.PlayFX("ExplosionParachute");
		Instantiate(lvlController.geEffectFailAnswer, geParachute.transform.position, Quaternion.identity);
		geParachute.SetActive(false);
		LeanTween.moveY(gameObject, transform.position.y - 10f, 1f).setEase(LeanTweenType.easeInQuad);
		Instantiator.getInstance().DestroyGameObject(gameObject, 1f);
	}

	public void AutoDestroyParachute(float sec, bool explosion)
	{
		StartCoroutine(WaitForDestroy(sec, explosion));
	}

	IEnumerator WaitForDestroy(float sec, bool explosion)
	{
		yield return new WaitForSeconds(sec);
		if (explosion)
		{
			lvlController.audioManager.PlayFX("ExplosionParachute");
			Instantiate(lvlController.geEffectFailAnswer, transform.position, Quaternion.identity);
		}
		Instantiator.getInstance().DestroyGameObject(gameObject, 0);
	}
}
