/*
 * Judges an answer object dropped on a hole and either locks it into place or sends it back to its
 * start. SelectHole branches on the current move's tipo. For any tipo but 2, the hole accepts only
 * an answer whose answerindex equals CorrectAnswer. For tipo 2, the shared
 * jugada.indicerespuestacorrecta list holds the indices still to be placed, and each accepted one
 * is removed so it matches only once. Results go to lvl1, and for tipo 2 LuzEfecto and the Head
 * sprites also turn green or red. CallNext starts a timed chain that disables this hole and later
 * calls lvl1.Good2.
 */
using UnityEngine;
using System.Collections;

public class BoardCablesControllerMates4 : MonoBehaviour
{
    public JugadaRespuestasGeneral jugada;
    public Level1Mates4 lvl1;
    public int CorrectAnswer = 1;
    /// <summary>
    /// allgood records whether any list entry matched the current drop; goodaccess only gates the
    /// step from Next to MoreTime.
    /// </summary>
    bool goodaccess, allgood;
    public LuzParpadeanteMates4 LuzEfecto;

    public void SelectHole(GameObject other)
    {
        // Drops are ignored while an Animation is playing: the parent's for other types, the
        // grandparent's for tipo 2.
        if (lvl1.actualJugadaRespuestas[lvl1.actualAnswer].tipo != 2)
        {
            if (!transform.parent.GetComponent<Animation>().isPlaying)
            {
                if (other.gameObject.GetComponent<AnswerControllerMates4>().answerindex == CorrectAnswer)
                {
                    // Locking sequence: physics is frozen, the drag controller is turned off and
                    // the item snaps to the hole. Then its collider goes off, it is reparented to
                    // the hole's parent and its spring joint is destroyed, so nothing pulls it
                    // away. Sort order -3 draws it and its first child behind other sprites.
                    other.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                    other.gameObject.GetComponent<ItemControllerMates4>().enabled = false;
                    other.gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
                    other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    var temp = gameObject.transform.parent;
                    other.gameObject.transform.parent = temp.transform;
                    Destroy(other.gameObject.GetComponent<SpringJoint2D>());
                    other.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sortingOrder = -3;
                    other.gameObject.GetComponent<SpriteRenderer>().sortingOrder = -3;

                    if (lvl1 != null)
                    {
                        lvl1.EffectGood(gameObject);
                        lvl1.Good1();
                    }
                }
                else
                {
                    if (lvl1 != null)
                    {
                        lvl1.Fail(gameObject);
                    }
                    // The scale is set to zero before RestartPosition. Unlike the tipo 2 branches,
                    // nothing here tweens the scale back.
                    other.gameObject.transform.localScale = Vector3.zero;
                    other.gameObject.GetComponent<ItemControllerMates4>().RestartPosition();
                }
            }
        }
        else
        {
            if (!transform.parent.transform.parent.GetComponent<Animation>().isPlaying)
            {
                // Cleared for each drop; if the loop below finds no match, the drop is rejected.
                allgood = false;
                // The hole accepts drops only while CorrectAnswer minus one is still listed; for
                // example, CorrectAnswer 3 needs 2 in indicerespuestacorrecta. The dropped
                // answer's index is then compared with every remaining entry.
                if (jugada.indicerespuestacorrecta.Contains(CorrectAnswer - 1))
                {
                    for (int i = 0; i < jugada.indicerespuestacorrecta.Count; i++)
                    {
                        if (other.gameObject.GetComponent<AnswerControllerMates4>().answerindex == jugada.indicerespuestacorrecta[i])
                        {
                            LuzEfecto.CambiarLuz(LuzColorMates4.Verde);
                            other.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                            other.gameObject.GetComponent<ItemControllerMates4>().enabled = false;
                            Destroy(other.gameObject.GetComponent<SpringJoint2D>());
                            if (other.gameObject.GetComponent<AnswerControllerMates4>().big)
                            {
                                other.gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
                            }
                            else
                            {
                                other.gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
                            }
                            // A zero-size collider on the item and a disabled collider on this
                            // hole keep the placed pair from taking part in further drops.
                            other.gameObject.GetComponent<BoxCollider2D>().size = Vector2.zero;
                            GetComponent<BoxCollider2D>().enabled = false;
                            other.gameObject.transform.parent = gameObject.transform.parent;

                            // On a tipo 2 board with more than five children, placed items shrink
                            // to 0.9 so they fit.
                            if (lvl1.GetActualTipoJugada() == 2 && lvl1.Board.transform.childCount > 5)
                            {
                                other.gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                            }

                            allgood = true;
                            Painting(1);
                            // When NextCable returns false, the success effects run and this hole
                            // stays closed.
                            if (!lvl1.NextCable())
                            {
                                if (lvl1 != null)
                                {
                                    lvl1.EffectGood(gameObject);
                                    lvl1.Good1();
                                }
                                GetComponent<BoxCollider2D>().enabled = false;
                            }
                            // Removing the matched index keeps the same answer from being accepted
                            // again.
                            jugada.indicerespuestacorrecta.RemoveAt(i);
                        }
                    }
                    if (!allgood)
                    {
                        LuzEfecto.CambiarLuz(LuzColorMates4.Roja);
                        if (lvl1 != null)
                        {
                            lvl1.Fail(gameObject);
                        }
                        // The original scale is saved and zeroed while the item resets. It is then
                        // tweened back over one second, after 0.1 s, with an elastic ease, so the
                        // piece pops back in at its start.
                        var vec = other.gameObject.transform.localScale;
                        other.gameObject.transform.localScale = Vector3.zero;
                        other.gameObject.GetComponent<ItemControllerMates4>().RestartPosition();
                        LeanTween.scale(other.gameObject, vec, 1f).setDelay(0.1f).setEase(LeanTweenType.easeOutElastic);
                    }
                }
                else
                {
                    LuzEfecto.CambiarLuz(LuzColorMates4.Roja);
                    Painting(2);
                    if (lvl1 != null)
                    {
                        lvl1.Fail(gameObject);
                    }
                    var temp = other.gameObject.transform.localScale;
                    other.gameObject.transform.localScale = Vector3.zero;
                    if (other.gameObject.GetComponent<ItemControllerMates4>())
                        other.gameObject.GetComponent<ItemControllerMates4>().RestartPosition();
                    LeanTween.scale(other.gameObject, temp, 1f).setDelay(0.1f).setEase(LeanTweenType.easeOutElastic);
                }
            }
        }
    }

    public void CallNext()
    {
        StartCoroutine(Next(0.3f));
    }

    /// <summary>
    /// Disables this hole's collider after the delay and then starts MoreTime, so Good2 runs about
    /// 0.8 s after CallNext.
    /// </summary>
    IEnumerator Next(float sec)
    {
        yield return new WaitForSeconds(sec);
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        goodaccess = true;

        if (goodaccess)
        {
            goodaccess = false;
            StartCoroutine(MoreTime(0.5f));
        }
    }

    IEnumerator MoreTime(float sec)
    {
        yield return new WaitForSeconds(sec);
        if (lvl1 != null)
        {
            lvl1.Good2();
        }
    }

    /// <summary>
    /// Colors every sibling whose name begins with "Head" (this hole too, if it is named that way):
    /// green for state 1 and red for any other value.
    /// </summary>
    void Painting(int state)
    {
        if (transform.parent.transform.childCount > 0)
        {
            foreach (Transform child in transform.parent.transform)
            {
                if (child.gameObject.name.Substring(0, 4) == "Head")
                {
                    if (state == 1)
                    {
                        child.GetComponent<SpriteRenderer>().color = Color.green;
                    }
                    else
                    {
                        child.GetComponent<SpriteRenderer>().color = Color.red;
                    }
                }
            }
        }
    }
}
