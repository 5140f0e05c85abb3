/*
 * Judges an asteroid that enters the force field while its SpringJoint2D is enabled. A match with
 * the current question calls DestroyWord and blanks that question. A miss records a fail and
 * pushes the asteroid upward. Either way the joint is then disabled.
 */
using UnityEngine;

public class ForceFieldTrigger : MonoBehaviour
{
    public Level1Lengua3 l1l3;
    public int i;

	void OnTriggerEnter2D(Collider2D col)
	{
        if (col.gameObject.GetComponent<AsteroidLengua3>() && col.gameObject.GetComponent<SpringJoint2D>().enabled)
        {
            // A match is either an asteroid whose AsteroidNumber equals the current move's id on a
            // non-type-3 move, or any asteroid when the moves at this trigger's i and at the
            // level's i are both type 3.
            if (((col.GetComponent<AsteroidLengua3>().AsteroidNumber == l1l3.actualJugadaRespuestas[l1l3.i].id) && (l1l3.actualJugadaRespuestas[l1l3.i].tipo != 3))
                || ((l1l3.actualJugadaRespuestas[i].tipo == 3) && l1l3.actualJugadaRespuestas[l1l3.i].tipo == 3))
            {
                l1l3.actualJugadaRespuestas[i].pregunta = string.Empty;
                l1l3.DestroyWord(col);
                
            }
            else
            {
                if (col.gameObject.GetComponent<SpringJoint2D>().enabled)
                {
                    l1l3.Fail();
                    // Range(1, 8) yields 1 to 7. The even values 2, 4 and 6 push up-right, and the
                    // other four push up-left.
                    int rng = Random.Range(1, 8);
                    if (rng % 2 == 0)
                    {
                        Vector3 repulsion = new Vector3(1.0f, 1.0f, 0.0f);
                        col.transform.GetComponent<Rigidbody2D>().AddForce(repulsion * 2000);
                    }
                    else
                    {
                        Vector3 repulsion = new Vector3(-1.0f, 1.0f, 0.0f);
                        col.transform.GetComponent<Rigidbody2D>().AddForce(repulsion * 2000);
                    }                    
                }
            }
            col.transform.GetComponent<DragableLengua3>().OnTouchDraggedEnded();
        }
	}

}
