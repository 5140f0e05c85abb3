using UnityEngine;
using System.Collections;

/// <summary>
/// The bulgo of Lengua6: a press launches its tongue from where the swing is. If the tongue
/// catches nothing it comes back and the swing goes on.
/// </summary>
public class BulgoControllerLengua6 : MonoBehaviour
{
	public Level1Lengua6 lvl1;
	public float timeTongue = 0.5f;

	public void LanzarLengua()
	{
		if (lvl1.SoltandoLengua)
			return;
		lvl1.firstTouch = true;
		lvl1.PresionandoBulgo = true;
		lvl1.NoHaSidoPresionadoBulgo = false;
		// touch stops the swing in the level; the tongue goes out from where it is.
		lvl1.touch = true;
		lvl1.SoltandoLengua = true;
		lvl1.NoHaSidoSoltadaLengua = false;
		LeanTween.cancel(lvl1.bulgoTongue);
		lvl1.AnimacionLengua.SetTrigger("lanzar");
		lvl1.AudioManager.PlayFX("Lenguetazo");
		StartCoroutine(WaitForTongueBack(timeTongue));
	}

	IEnumerator WaitForTongueBack(float sec)
	{
		yield return new WaitForSeconds(sec);
		// A hit (good or bad) ends the round in the level instead.
		if (!lvl1.good && !lvl1.bad)
		{
			lvl1.AnimacionLengua.SetTrigger("stop");
			lvl1.touch = false;
			lvl1.SoltandoLengua = false;
			lvl1.NoHaSidoSoltadaLengua = true;
			lvl1.moveTongue = true;
		}
	}

	/// <summary>
	/// No finger is on the screen any more.
	/// </summary>
	public void NoButton()
	{
		lvl1.firstTouch = false;
		lvl1.PresionandoBulgo = false;
		lvl1.NoHaSidoPresionadoBulgo = true;
	}
}
