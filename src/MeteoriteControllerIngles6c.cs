using UnityEngine;

/// <summary>
/// A meteorite of Ingles6c: it falls onto a free spot of the ground and lies there in the tank's way
/// until the player breaks it with taps; then its spot is free again.
/// </summary>
public class MeteoriteControllerIngles6c : MonoBehaviour
{
	// taps it takes to break
	public int hits = 3;
	public float fallTime = 2f;

	private int position;
	private LevelControllerIngles6c lvl;

	public void Fall(int position, Vector3 finalPosition)
	{
		this.position = position;
		lvl = FindObjectOfType<LevelControllerIngles6c>();
		lvl.AudioManager.PlayFX("caidaMeteoro");
		LeanTween.move(gameObject, finalPosition, fallTime).setEase(LeanTweenType.easeInQuad);
	}

	public void MeteoriteDamage(Vector3 touchPosition)
	{
		hits--;
		if (hits > 0)
		{
			lvl.AudioManager.PlayFX("quebrandoMeteorito");
			LeanTween.rotateZ(gameObject, 10f, 0.05f).setLoopPingPong().setRepeat(2);
		}
		else
		{
			lvl.AudioManager.PlayFX("roturaMeteorito");
			GetComponent<Collider2D>().enabled = false;
			lvl.ChangeStageMeteoritePosition(position, true);
			LeanTween.cancel(gameObject);
			LeanTween.scale(gameObject, Vector3.zero, 0.3f);
			Instantiator.getInstance().DestroyGameObject(gameObject, 0.3f);
		}
	}
}
