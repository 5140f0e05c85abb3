/*
 * Spawns the level's impact effect at the first contact point when two answer objects collide. The
 * played flag on both objects lets a touching pair fire only once. If the object named Level has
 * no Level1Lengua3, collisions only set the flag.
 */
using UnityEngine;

public class AnswerControllerLengua3 : MonoBehaviour
{
    public int answerindex;
    public GameObject GELevel;
    public bool played;
    private Level1Lengua3 Controller;

	void Start () 
	{
        played = false;
        Controller = GameObject.Find("Level").GetComponent<Level1Lengua3>();
	}

    void OnCollisionEnter2D(Collision2D col)
    {
        AnswerControllerLengua3 ans = col.gameObject.GetComponent<AnswerControllerLengua3>();
        if (ans != null && !ans.played && !played)
        {
            if (Controller != null)
            {
                Instantiate(Controller.EfectoImpacto, new Vector3(col.contacts[0].point.x, col.contacts[0].point.y, 0.0f), Quaternion.identity);
            }
            played = true;
        }
	}

    void OnCollisionExit2D(Collision2D col)
    {
        // Leaving any collision clears the flag, so the next contact can fire again.
        played = false;
    }
   
}
